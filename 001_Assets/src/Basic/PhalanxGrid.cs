/*
 * Resizes a list of copies to count: extra items are destroyed from the end, missing ones are
 * cloned from the template, or created empty without one, and each new one is activated.
 */
using System.Collections.Generic;
using UnityEngine;

// Shared by the Phalanx widgets: keeps `count` active copies of the template under the parent.
public static class PhalanxGrid
{
    public static void Fill(List<GameObject> items, GameObject template, Transform parent, int count)
    {
        if (template != null)
        {
            // The template is hidden so only its copies show.
            template.SetActive(false);
        }
        while (items.Count > count)
        {
            Object.Destroy(items[items.Count - 1]);
            items.RemoveAt(items.Count - 1);
        }
        while (items.Count < count)
        {
            GameObject go = template != null ? Object.Instantiate<GameObject>(template, parent) : new GameObject("item");
            go.transform.parent = parent;
            // Named from the index before adding, so names run template0, template1, and so on.
            go.name = (template != null ? template.name : "item") + items.Count;
            go.SetActive(true);
            items.Add(go);
        }
    }
}
