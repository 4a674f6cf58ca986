/*
 * Add gives each tab a hidden outline child and records the tab's depth at that moment. Outline
 * sets every tab's depth from those recorded values, so calling it again moves the raise rather
 * than stacking it. Reset restores the recorded depths, destroys the outlines and empties the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

// Tabs of which one is chosen at a time: the chosen sprite is raised by a depth offset and shows its outline.
public class MutualDepthController
{
    private class Entry
    {
        public UISprite sprite;
        public UISprite outline;
        public int depth;
    }

    private readonly List<Entry> _entries = new List<Entry>();

    public void Add(UISprite sprite, string outlineSprite, int offsetWidth)
    {
        GameObject go = new GameObject("outline");
        go.transform.parent = sprite.transform;
        go.transform.localPosition = Vector3.zero;
        UISprite outline = go.AddComponent<UISprite>();
        outline.spriteName = outlineSprite;
        // offsetWidth is added to both sides: a 100x40 sprite with 6 gives a 106x46 outline.
        outline.width = sprite.width + offsetWidth;
        outline.height = sprite.height + offsetWidth;
        outline.depth = sprite.depth - 1;
        go.SetActive(false);
        _entries.Add(new Entry { sprite = sprite, outline = outline, depth = sprite.depth });
    }

    public void Outline(UISprite sprite, int offsetDepth, bool isOutline)
    {
        foreach (Entry entry in _entries)
        {
            // With isOutline false the roles flip, and every other tab is raised and outlined. For
            // example, a recorded depth of 10 with offsetDepth 5 gives the chosen tab 15 and its
            // outline 14.
            bool chosen = (entry.sprite == sprite) == isOutline;
            entry.sprite.depth = chosen ? entry.depth + offsetDepth : entry.depth;
            entry.outline.depth = entry.sprite.depth - 1;
            entry.outline.gameObject.SetActive(chosen);
        }
    }

    public void Reset()
    {
        foreach (Entry entry in _entries)
        {
            entry.sprite.depth = entry.depth;
            if (entry.outline != null)
            {
                Object.Destroy(entry.outline.gameObject);
            }
        }
        _entries.Clear();
    }
}
