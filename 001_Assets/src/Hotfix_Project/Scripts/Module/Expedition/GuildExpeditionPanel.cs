/*
 * Shows every chapter of the Prediction book type as a strip of GuildExpeditionItem cards, rebuilt
 * whenever BookManager raises BOOK_GUILD_EXPEDITION_UPDATE. A UICenterOnChild keeps one card
 * centered, and _centerIndex is held between 1 and the second-to-last index, so the first and last
 * cards are never the centered one. Drag finishes and the left and right buttons all bring the
 * index back into that range and show or hide the arrow buttons at its ends.
 */
using Basic.Managers;
using Config;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;


public class GuildExpeditionPanel : Panel
{
    private UIButton _btnHelp;
    private UIButton _btnClose;
    private UIButton _btnLeft;
    private UIButton _btnRight;
    private AsynPhalanx _asynPhalanx;
    private UICenterOnChild _uiCenterOnChild;

    private BookChapters _bookChapters;
    private int _prophesyCount = 0;
    /// <summary>
    /// Index of the centered card. It starts at 1, the lowest value the panel allows.
    /// </summary>
    private int _centerIndex = 1;

    /// <summary>
    /// Last valid card index, clamped to 0 when there are no chapters. For example, 5 chapters
    /// gives 4, so the centered range is 1 to 3.
    /// </summary>
    private int _prophesyLastIndex { get { return Mathf.Max(0, _prophesyCount - 1); } }

    protected override void _PreStart()
    {
        isPopup = false;
        hasMask = true;
    }

    protected override void _Init()
    {
        _btnHelp = UIUtil.GetChildByName<UIButton>(gameObject, "btnHelp");
        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose");
        _btnLeft = UIUtil.GetChildByName<UIButton>(gameObject, "btnLeft");
        _btnRight = UIUtil.GetChildByName<UIButton>(gameObject, "btnRight");
        _asynPhalanx = UIUtil.GetChildByName<AsynPhalanx>(gameObject, "phxContent");
        _uiCenterOnChild = _asynPhalanx.GetComponent<UICenterOnChild>();
        _uiCenterOnChild.onMoveFinished += onMoveFinished;

        Pool.GetComponent<UIEventListener>(_btnHelp).onClick += _OnClickBtnHelp;
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(_btnLeft).onClick += _OnClickBtnLeft;
        Pool.GetComponent<UIEventListener>(_btnRight).onClick += _OnClickBtnRight;

        EventManager.AddListener(BookManager.instance, "BOOK_GUILD_EXPEDITION_UPDATE", _UpdateGuildExpeditionPanel);
        _btnLeft.gameObject.SetActive(false);
        // The left arrow starts hidden because the initial centered index is the lowest one
        // allowed.
        _centerIndex = 1;
    }

    private void onMoveFinished()
    {
        // FindIndex returns -1 when the centered object is not a card, and the next check raises
        // that to 1.
        _centerIndex = _asynPhalanx.items.FindIndex((GameObject item) =>
        {
            return item == _uiCenterOnChild.centeredObject;
        });

        if (_centerIndex < 1)
        {
            _centerIndex = 1;
            _uiCenterOnChild.CenterOn(_asynPhalanx.items[_centerIndex].transform);
        }

        // Dragging past either end snaps back. For example, with 5 cards, centering card 4 resets
        // the index to 3 and re-centers on that card.
        if (_centerIndex > _prophesyLastIndex - 1)
        {
            _centerIndex = _prophesyLastIndex - 1;
            _uiCenterOnChild.CenterOn(_asynPhalanx.items[_centerIndex].transform);
        }

        // Arrow visibility follows the index: left is hidden at 1, right is hidden at the upper
        // bound, and both are shown in between.
        if (_centerIndex == 1)
        {
            _btnLeft.gameObject.SetActive(false);
            _btnRight.gameObject.SetActive(true);
        }
        else if (_centerIndex == _prophesyLastIndex - 1)
        {
            _btnLeft.gameObject.SetActive(true);
            _btnRight.gameObject.SetActive(false);
        }
        else if (_centerIndex < _prophesyLastIndex - 1 && _centerIndex > 1)
        {
            _btnLeft.gameObject.SetActive(true);
            _btnRight.gameObject.SetActive(true);
        }
    }

    private void _OnClickBtnLeft(GameObject go)
    {
        _centerIndex = _asynPhalanx.items.FindIndex((GameObject item) =>
        {
            return item == _uiCenterOnChild.centeredObject;
        });
        // Steps from the card that is actually centered rather than from the stored index. For
        // example, card 3 of 5 becomes 2, which keeps both arrows shown.
        _centerIndex--; _btnLeft.gameObject.SetActive(true);

        if (_centerIndex == 1)
        {
            _btnLeft.gameObject.SetActive(false);
        }
        else if (_centerIndex < _prophesyLastIndex - 1)
        {
            _btnRight.gameObject.SetActive(true);
        }

        if (_centerIndex < 1)
        {
            _centerIndex = 1;
        }

        _uiCenterOnChild.CenterOn(_asynPhalanx.items[_centerIndex].transform);
    }

    private void _OnClickBtnRight(GameObject go)
    {
        _centerIndex = _asynPhalanx.items.FindIndex((GameObject item) =>
        {
            return item == _uiCenterOnChild.centeredObject;
        });
        // Mirror of the left step. For example, card 2 of 5 becomes 3, the upper bound, so the
        // right arrow is hidden.
        _centerIndex++; _btnRight.gameObject.SetActive(true);

        if (_centerIndex == _prophesyLastIndex - 1)
        {
            _btnRight.gameObject.SetActive(false);
        }
        else if (_centerIndex > 1)
        {
            _btnLeft.gameObject.SetActive(true);
        }

        if (_centerIndex > _prophesyLastIndex - 1)
        {
            _centerIndex = _prophesyLastIndex - 1;
        }

        _uiCenterOnChild.CenterOn(_asynPhalanx.items[_centerIndex].transform);
    }


    protected override void _Dispose()
    {
        _uiCenterOnChild.onMoveFinished -= onMoveFinished;
        Pool.GetComponent<UIEventListener>(_btnHelp).onClick -= _OnClickBtnHelp;
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(_btnLeft).onClick -= _OnClickBtnLeft;
        Pool.GetComponent<UIEventListener>(_btnRight).onClick -= _OnClickBtnRight;
        EventManager.RemoveListener(BookManager.instance, "BOOK_GUILD_EXPEDITION_UPDATE", _UpdateGuildExpeditionPanel);
    }

    private void _OnClickBtnHelp(GameObject go)
    {
        var panel = Pool.GetUI<RulesPanel>("GUI_RulesPanel");
        panel.UpdateContent(OTManager.Get("prophesy_rule_title"), OTManager.Get("prophesy_rule_content"));
    }

    private void _OnClickBtnClose(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_GUILD_EXPEDITION");

    }

    private void _UpdateGuildExpeditionPanel(params object[] args)
    {
        UpdateGuildExpeditionPanel();
    }

    public void UpdateGuildExpeditionPanel()
    {
        // Uses the first chapter group whose type is Prediction; each card gets the shared group
        // and its own index.
        _bookChapters = BookManager.instance.chapters.Find((c) =>
        {
            return c.type == DotaType.Prediction;
        });
        _prophesyCount = _bookChapters.chapters.Count;
        var phalanxItems = new GuildExpeditionItem.Data[_prophesyCount];
        for (var i = 0; i < _prophesyCount; i++)
        {
            phalanxItems[i] = new GuildExpeditionItem.Data();
            phalanxItems[i].chapter = _bookChapters.chapters[i];
            phalanxItems[i].chapters = _bookChapters;
            phalanxItems[i].index = i;
        }

        // The cards are built as one row with one cell per chapter. The strip is then re-centered
        // on the kept index if the rebuild left a different card centered.
        _asynPhalanx.Build<GuildExpeditionItem, GuildExpeditionItem.Data>(1, _prophesyCount, phalanxItems);
        if (_asynPhalanx.items.Count > _centerIndex && _asynPhalanx.items[_centerIndex] != _uiCenterOnChild.centeredObject)
        {
            _uiCenterOnChild.CenterOn(_asynPhalanx.items[_centerIndex].transform);
        }
    }
}
