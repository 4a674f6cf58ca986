using System.Collections.Generic;
using UnityEngine;

// A grid of copies of a template, `spacing` apart (x to the right, y downwards): Reset keeps the copies and the
// column count, ResetPosition lays them out again from the top left.
public class PhalanxTeam : MonoBehaviour
{
    public GameObject template;
    public Vector2 spacing = new Vector2(100f, 100f);

    private readonly List<GameObject> _items = new List<GameObject>();
    private int _columns = 1;

    public List<GameObject> items
    {
        get { return _items; }
    }

    public void Reset(int rows, int cols, int count)
    {
        PhalanxGrid.Fill(_items, template, transform, count);
        _columns = Mathf.Max(1, cols);
        ResetPosition();
    }

    public void ResetPosition()
    {
        for (int i = 0; i < _items.Count; i++)
        {
            _items[i].transform.localPosition = new Vector3(i % _columns * spacing.x, -(i / _columns) * spacing.y, 0f);
        }
    }
}
