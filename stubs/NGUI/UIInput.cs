// Stand-in for NGUI 3.x (the UI kit, which can't be had here): a text field showing its value, or its default text, on its label.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    private static UIInput _selection;

    public UILabel label;

    private bool _inited;
    private string _value = "";
    private string _defaultText = "";

    public string value
    {
        get { _Init(); return _value; }
        set
        {
            _Init();
            _value = value ?? "";
            _UpdateLabel();
        }
    }

    public string text
    {
        get { return value; }
        set { this.value = value; }
    }

    public string defaultText
    {
        get { _Init(); return _defaultText; }
        set
        {
            _Init();
            _defaultText = value ?? "";
            _UpdateLabel();
        }
    }

    public bool isSelected
    {
        get { return _selection == this; }
        set
        {
            if (value)
            {
                _selection = this;
            }
            else if (_selection == this)
            {
                _selection = null;
            }
            _UpdateLabel();
        }
    }

    // As in NGUI, the label's first text is the default text.
    private void _Init()
    {
        if (_inited || label == null)
        {
            return;
        }
        _inited = true;
        _defaultText = label.text;
    }

    private void _UpdateLabel()
    {
        if (label != null)
        {
            label.text = string.IsNullOrEmpty(_value) && !isSelected ? _defaultText : _value;
        }
    }
}
