/*
 * A popup that edits a UILabel's text. Show takes the panel from the pool, remembers the target
 * label and fills the input with the label's current text; pressing OK writes the input back to
 * that label and closes the panel.
 */
using UnityEngine;

// A popup text field: what is typed and confirmed goes into the label it was opened for.
public class InputPanel : Panel
{
    private UILabel _target;
    private UIInput _input;
    private UIButton _btnOk;

    public static void Show(UILabel target)
    {
        InputPanel panel = Pool.GetUI<InputPanel>("GUI_InputPanel", true);
        panel._target = target;
        panel._input.value = target.text;
    }

    protected override void _Init()
    {
        _input = UIUtil.GetChildByName<UIInput>(gameObject, "input");
        _btnOk = UIUtil.GetChildByName<UIButton>(gameObject, "btnOk");
        Pool.GetComponent<UIEventListener>(_btnOk).onClick += _OnClickOk;
    }

    protected override void _Dispose()
    {
        // Removes the handler added in _Init, so a disposed panel leaves no click handler on its
        // OK button.
        Pool.GetComponent<UIEventListener>(_btnOk).onClick -= _OnClickOk;
    }

    private void _OnClickOk(GameObject go)
    {
        _target.text = _input.value;
        ToClosePanel();
    }
}
