using System.Collections.Generic;
using UnityEngine;

// A grid of copies of a template: Reset(rows, cols, count) keeps count items, laid out row by row, spacing apart.
public class Phalanx : MonoBehaviour
{
    public GameObject template;
    public float spacing = 100f;
    public int maxColumns = 5;

    private readonly List<GameObject> _items = new List<GameObject>();
    public List<GameObject> items { get { return _items; } }

    public void Reset(int rows, int cols, int count)
    {
        PhalanxGrid.Fill(_items, template, transform, count);
        int columns = cols > 0 ? cols : 1;
        for (int i = 0; i < _items.Count; i++)
        {
            _items[i].transform.localPosition = new Vector3((i % columns) * spacing, -(i / columns) * spacing, 0f);
        }
    }

    public GameObject Get(int index)
    {
        return _items[index];
    }

    public T Get<T>(int index) where T : Component
    {
        return Pool.GetComponent<T>(_items[index]);
    }
}
