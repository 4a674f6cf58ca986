/*
 * Popup with a mask that shows a title and a text list of rules; the close button returns the
 * panel to Pool.
 */
using UnityEngine;


public class RulesPanel : Panel
{
    private UILabel _txtTitle;
    private UITextList _txtContent;
    private UIButton _btnClose;

    protected override void _PreStart()
    {
        isPopup = true;

        hasMask = true;
    }

    protected override void _Init()
    {
        _InitReference();
        _InitListener();
    }

    public void UpdateContent(string title, string content)
    {
        _txtTitle.text = title;
        // UITextList.Add appends, so each call on the same instance adds another block after the
        // existing text.
        _txtContent.Add(content);
    }

    private void _InitReference()
    {
        _txtTitle = UIUtil.GetChildByName<UILabel>(gameObject, "txtTitle");
        _txtContent = UIUtil.GetChildByName<UITextList>(gameObject, "txtContent");
        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose");
    }

    private void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;
    }

    private void _OnClickBtnClose(GameObject go)
    {
        // Closing hands the object back to Pool instead of destroying it.
        Pool.Recycle(gameObject);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
    }
}
