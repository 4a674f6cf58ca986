using System.Collections.Generic;
using UnityEngine;

// A grid of copies of a template child: Reset makes `count` copies but no more than its `rows` rows of
// `cols` hold (Reset(1, star, 5): the hero's stars of five), in rows of `cols`, `spacing` apart.
public class Phalanx : MonoBehaviour
{
    public GameObject template;
    public int maxColumns = 1;
    public int maxItemCount;
    public float spacing = 100f;

    private List<GameObject> _items = new List<GameObject>();

    public List<GameObject> items
    {
        get { return _items; }
    }

    public GameObject Get(int index)
    {
        return _items[index];
    }

    public void Reset(int rows, int cols, int count)
    {
        PhalanxGrid.Fill(_items, template, transform, Mathf.Min(count, rows * cols));
        cols = Mathf.Max(1, cols);
        for (int i = 0; i < _items.Count; i++)
        {
            _items[i].transform.localPosition = new Vector3(i % cols * spacing, -(i / cols) * spacing, 0f);
        }
    }

    public T Get<T>(int index) where T : Component
    {
        return Pool.GetComponent<T>(_items[index]);
    }

    // One row centred on the given position.
    public void SpecialArrange(Vector3 center)
    {
        float left = center.x - spacing * (_items.Count - 1) / 2f;
        for (int i = 0; i < _items.Count; i++)
        {
            _items[i].transform.localPosition = new Vector3(left + i * spacing, center.y, center.z);
        }
    }
}
