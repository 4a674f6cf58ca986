/*
 * Keeps count copies of the template through PhalanxGrid.Fill and places them row by row, _cols to
 * a row, from a start point; ResetPosition also stores the spacing it is given, so later Resets
 * reuse it.
 */
using System.Collections.Generic;
using UnityEngine;

// A grid of template copies laid out from a start position with a two-way spacing.
public class PhalanxBox : MonoBehaviour
{
    public GameObject template;
    public Vector2 m_Spacing = new Vector2(100f, -100f);

    private List<GameObject> _items = new List<GameObject>();
    private int _cols = 1;

    public List<GameObject> items
    {
        get { return _items; }
    }

    public GameObject Get(int index)
    {
        return _items[index];
    }

    public void Reset(int row, int column, int count)
    {
        PhalanxGrid.Fill(_items, template, transform, count);
        _cols = Mathf.Max(1, column);
        ResetPosition(Vector2.zero, m_Spacing);
    }

    public void ResetPosition(Vector2 begin, Vector2 spacing)
    {
        m_Spacing = spacing;
        for (int i = 0; i < _items.Count; i++)
        {
            // With _cols 3, begin (0,0) and spacing (100,-100), item 4 lands in column 1, row 1,
            // at (100,-100).
            _items[i].transform.localPosition = new Vector3(begin.x + i % _cols * spacing.x, begin.y + i / _cols * spacing.y, 0f);
        }
    }
}
