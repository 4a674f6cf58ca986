using System.Collections.Generic;
using UnityEngine;

// A grid of items cloned from a template child: rows by columns, laid out by spacing.
public class Phalanx : MonoBehaviour
{
    public GameObject template;
    public Vector2 spacing = new Vector2(100f, 100f);
    public int maxColumns = 5;
    public List<GameObject> items = new List<GameObject>();

    protected int _columns = 1;

    public int maxItemCount { get { return items.Count; } }

    // Shows min(row * column, count) items, reusing the ones made before.
    public void Reset(int row, int column, int count)
    {
        int n = Mathf.Min(row * column, count);
        _columns = column > 0 ? column : 1;
        if (template != null)
        {
            template.SetActive(false);
        }
        while (items.Count < n)
        {
            GameObject item = (GameObject)Object.Instantiate(template, transform);
            item.name = "item" + items.Count;
            items.Add(item);
        }
        while (items.Count > n)
        {
            Object.Destroy(items[items.Count - 1]);
            items.RemoveAt(items.Count - 1);
        }
        for (int i = 0; i < items.Count; i++)
        {
            items[i].SetActive(true);
        }
        _Arrange(Vector2.zero, spacing);
    }

    public GameObject Get(int index)
    {
        return items[index];
    }

    public T Get<T>(int index) where T : Component
    {
        return Pool.GetComponent<T>(items[index]);
    }

    // Centres one row of items on the given home position.
    public void SpecialArrange(Vector3 homePos)
    {
        int columns = Mathf.Min(_columns, items.Count);
        transform.localPosition = new Vector3(homePos.x - (columns - 1) * spacing.x / 2f, homePos.y, homePos.z);
    }

    protected void _Arrange(Vector2 begin, Vector2 step)
    {
        for (int i = 0; i < items.Count; i++)
        {
            items[i].transform.localPosition = new Vector3(begin.x + (i % _columns) * step.x, begin.y - (i / _columns) * step.y, 0f);
        }
    }
}
