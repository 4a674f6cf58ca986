using System.Collections.Generic;
using UnityEngine;

// Shared by the Phalanx widgets: keeps exactly count active copies of the (hidden) template under parent.
public static class PhalanxGrid
{
    public static void Fill(List<GameObject> items, GameObject template, Transform parent, int count)
    {
        if (template != null)
        {
            template.SetActive(false);
        }
        while (items.Count > count)
        {
            GameObject last = items[items.Count - 1];
            items.RemoveAt(items.Count - 1);
            last.SetActive(false);
            Object.Destroy(last);
        }
        while (items.Count < count)
        {
            GameObject go = template != null ? Object.Instantiate<GameObject>(template, parent) : new GameObject();
            go.transform.parent = parent;
            go.name = "item" + items.Count;
            go.SetActive(true);
            items.Add(go);
        }
    }
}
