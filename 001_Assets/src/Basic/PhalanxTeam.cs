using System.Collections.Generic;
using UnityEngine;

// A grid of template copies, `spacing` apart, that ResetPosition lays out again.
public class PhalanxTeam : MonoBehaviour
{
    public GameObject template;
    public Vector2 spacing = new Vector2(100f, 100f);

    private List<GameObject> _items = new List<GameObject>();
    private int _cols = 1;

    public List<GameObject> items
    {
        get { return _items; }
    }

    public void Reset(int rows, int cols, int count)
    {
        PhalanxGrid.Fill(_items, template, transform, count);
        _cols = Mathf.Max(1, cols);
        ResetPosition();
    }

    public void ResetPosition()
    {
        for (int i = 0; i < _items.Count; i++)
        {
            _items[i].transform.localPosition = new Vector3(i % _cols * spacing.x, -(i / _cols) * spacing.y, 0f);
        }
    }
}
