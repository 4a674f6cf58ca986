using System.Collections.Generic;
using UnityEngine;

// A grid of template copies, each given one element of the data: Build<TItem, TData>(rows, cols, datas).
public class AsynPhalanx : MonoBehaviour
{
    public GameObject template;
    public Vector2 spacing = new Vector2(100f, 100f);

    private List<GameObject> _items = new List<GameObject>();

    public List<GameObject> items
    {
        get { return _items; }
    }

    public void Build<TItem, TData>(int rows, int cols, TData[] datas) where TItem : Component, IAsynPhalanxItem<TData>
    {
        int count = datas == null ? 0 : datas.Length;
        PhalanxGrid.Fill(_items, template, transform, count);
        cols = Mathf.Max(1, cols);
        for (int i = 0; i < count; i++)
        {
            _items[i].transform.localPosition = new Vector3(i % cols * spacing.x, -(i / cols) * spacing.y, 0f);
            Pool.GetComponent<TItem>(_items[i]).data = datas[i];
        }
    }

    // Moves the items so that the row is centred on this object.
    public void AlignMiddle()
    {
        if (_items.Count == 0)
        {
            return;
        }
        float offset = (_items[0].transform.localPosition.x + _items[_items.Count - 1].transform.localPosition.x) / 2f;
        foreach (GameObject go in _items)
        {
            go.transform.localPosition -= new Vector3(offset, 0f, 0f);
        }
    }
}
