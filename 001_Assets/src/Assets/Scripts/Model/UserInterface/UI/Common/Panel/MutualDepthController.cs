using System.Collections.Generic;

// Tab buttons of which one is raised: Outline lifts the chosen sprite above the others and shows its outline.
public class MutualDepthController
{
    private class Entry
    {
        public UISprite sprite;
        public int depth;
        public string spriteName;
        public string outlineName;
        public int width;
        public int outlineWidth;
    }

    private readonly List<Entry> _entries = new List<Entry>();

    public void Add(UISprite sprite, string outlineSpriteName, int outlineWidth)
    {
        _entries.Add(new Entry { sprite = sprite, depth = sprite.depth, spriteName = sprite.spriteName, width = sprite.width,
            outlineName = outlineSpriteName, outlineWidth = outlineWidth });
    }

    // exclusive: the others go back to their own depth and look.
    public void Outline(UISprite sprite, int offsetDepth, bool exclusive)
    {
        foreach (Entry e in _entries)
        {
            if (e.sprite == sprite)
            {
                e.sprite.depth = e.depth + offsetDepth;
                if (!string.IsNullOrEmpty(e.outlineName))
                {
                    e.sprite.spriteName = e.outlineName;
                }
                e.sprite.width = e.width + e.outlineWidth;
            }
            else if (exclusive)
            {
                _Restore(e);
            }
        }
    }

    public void Reset()
    {
        foreach (Entry e in _entries)
        {
            _Restore(e);
        }
    }

    private static void _Restore(Entry e)
    {
        e.sprite.depth = e.depth;
        e.sprite.spriteName = e.spriteName;
        e.sprite.width = e.width;
    }
}
