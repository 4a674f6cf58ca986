using System.Collections.Generic;
using UnityEngine;

// A grid of copies of a (hidden) template: Reset(rows, cols, count) keeps count items; ResetPosition lays them
// out row by row, cols to a row, spacing apart.
public class PhalanxTeam : MonoBehaviour
{
    public GameObject template;
    public Vector2 spacing = new Vector2(100f, 100f);

    private int _columns = 1;
    private readonly List<GameObject> _items = new List<GameObject>();
    public List<GameObject> items { get { return _items; } }

    public void Reset(int rows, int cols, int count)
    {
        _columns = cols > 0 ? cols : 1;
        PhalanxGrid.Fill(_items, template, transform, count);
        ResetPosition();
    }

    public void ResetPosition()
    {
        for (int i = 0; i < _items.Count; i++)
        {
            _items[i].transform.localPosition = new Vector3((i % _columns) * spacing.x, -(i / _columns) * spacing.y, 0f);
        }
    }
}
