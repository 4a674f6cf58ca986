// Stand-in for NGUI 3.x (the UI kit, which can't be had here): a list of paragraphs shown on one label.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
    public UILabel textLabel;
    public int paragraphHistory = 100;

    private readonly List<string> _paragraphs = new List<string>();
    private float _scroll;

    public float scrollValue
    {
        get { return _scroll; }
        set { _scroll = Mathf.Clamp01(value); }
    }

    public void Add(string text)
    {
        _paragraphs.Add(text);
        if (_paragraphs.Count > paragraphHistory)
        {
            _paragraphs.RemoveAt(0);
        }
        _Rebuild();
    }

    public void Clear()
    {
        _paragraphs.Clear();
        _scroll = 0f;
        _Rebuild();
    }

    private void _Rebuild()
    {
        if (textLabel != null)
        {
            textLabel.text = string.Join("\n", _paragraphs);
        }
    }
}
