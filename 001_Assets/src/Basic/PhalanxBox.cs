using System.Collections.Generic;
using UnityEngine;

// A box of copies of a template, row by row, m_Spacing apart (x to the right, y downwards when negative).
public class PhalanxBox : MonoBehaviour
{
    public GameObject m_Template;
    public Vector2 m_Spacing = new Vector2(100f, -100f);

    private readonly List<GameObject> _items = new List<GameObject>();
    private int _column = 1;
    public List<GameObject> items { get { return _items; } }

    public void Reset(int row, int column, int count)
    {
        PhalanxGrid.Fill(_items, m_Template, transform, count);
        _column = column > 0 ? column : 1;
        ResetPosition(Vector2.zero, m_Spacing);
    }

    public void ResetPosition(Vector2 beginPosition, Vector2 spacing)
    {
        m_Spacing = spacing;
        for (int i = 0; i < _items.Count; i++)
        {
            _items[i].transform.localPosition = new Vector3(beginPosition.x + (i % _column) * spacing.x,
                beginPosition.y + (i / _column) * spacing.y, 0f);
        }
    }
}
