using System.Collections.Generic;
using UnityEngine;

// A grid whose items show data: Build gives each copy of the template its TItem component and one datum.
public class AsynPhalanx : MonoBehaviour
{
    public GameObject template;
    public Vector2 spacing = new Vector2(100f, 100f);

    private readonly List<GameObject> _items = new List<GameObject>();
    public List<GameObject> items { get { return _items; } }

    public void Build<TItem, TData>(int rows, int cols, TData[] datas) where TItem : Component, IAsynPhalanxItem<TData>
    {
        int count = datas == null ? 0 : datas.Length;
        PhalanxGrid.Fill(_items, template, transform, count);
        int columns = cols > 0 ? cols : 1;
        for (int i = 0; i < count; i++)
        {
            _items[i].transform.localPosition = new Vector3((i % columns) * spacing.x, -(i / columns) * spacing.y, 0f);
            Pool.GetComponent<TItem>(_items[i]).data = datas[i];
        }
    }
}
