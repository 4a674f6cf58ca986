/*
 * A closable popup that shows a medal sprite for a top-three rank. UpdateContent swaps the sprite
 * on the child named imgSp, and a click on the panel's own object closes it. The click handler is
 * hooked in _Init and unhooked in _Dispose, so the panel holds one subscription per lifetime.
 */
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using UnityEngine;

public class AllRankAlertTopThree : Panel
{
    UISprite _imgSp;

    protected override void _Init()
    {
        _InitReference();
    }
    void _InitReference()
    {
        _imgSp = UIUtil.GetChildByName<UISprite>(gameObject, "imgSp");
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClickBtnClose;
    }

    public void UpdateContent(int rank)
    {
        switch (rank)
        {
            case 1:
                _imgSp.spriteName = "gh02";
                break;
            case 2:
                _imgSp.spriteName = "gh03";
                break;
            case 3:
                _imgSp.spriteName = "gh04";
                break;
            // Ranks outside 1 to 3 leave whatever sprite was shown before.
            default:
                break;
        }
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnClickBtnClose;
    }

    void _OnClickBtnClose(GameObject go)
    {
        ToClosePanel();
    }
}
