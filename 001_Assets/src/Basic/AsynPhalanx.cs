using UnityEngine;

// A Phalanx whose items show data: one item for each element, the item component given its element.
public class AsynPhalanx : Phalanx
{
    // columns 0: all items in one row.
    public void Build<TItem, TData>(int rows, int columns, TData[] datas) where TItem : Component, IAsynPhalanxItem<TData>
    {
        int count = datas.Length;
        int cols = columns > 0 ? columns : Mathf.Max(count, 1);
        Reset((count - 1) / cols + 1, cols, count);
        for (int i = 0; i < count; i++)
        {
            Pool.GetComponent<TItem>(items[i]).data = datas[i];
        }
    }

    // Centres the items around the phalanx's origin.
    public void AlignMiddle()
    {
        int columns = Mathf.Min(_columns, items.Count);
        int rows = items.Count == 0 ? 0 : (items.Count - 1) / _columns + 1;
        _Arrange(new Vector2(-(columns - 1) * spacing.x / 2f, (rows - 1) * spacing.y / 2f), spacing);
    }
}
