/*
 * Shows the next coin purchase price, the player's used and allowed exchange counts, and a
 * scrolling strip of earlier results. _Init wires the buttons and calls UpdateContent.
 * UpdateContent reads PlayerManager and the template tables to pick the current CoinExchangeItem
 * and the VIP cap, then rebuilds the strip from ShopProxy.CoinExchangeDownList. OK either warns
 * about diamonds or the cap, or sends COIN_EXCHANGE; Cancel closes the panel and fires the event
 * that makes ShopProxy clear its list. UICenterOnChild stays enabled only until its first
 * centering move finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using Basic;
using Basic.Managers;
using PureMVC.Patterns;
using System;

public class CoinExchangePanel : Panel
{
    private Layout_CoinExchangePanel _mLayout;
    private Layout_CoinExchangePanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = this.GetComponent<Layout_CoinExchangePanel>();
            }
            return _mLayout;
        }
    }

    public UIButton btnCancel
    {
        get
        {
            return _layout.btnCancel;
        }
    }

    public UIButton btnOK
    {
        get
        {
            return _layout.btnOK;
        }
    }

    public UILabel txtContent
    {
        get
        {
            return _layout.txtContent;
        }
    }

    public UILabel txtDiamond
    {
        get
        {
            return _layout.txtDiamond;
        }
    }

    public UILabel txtCoin
    {
        get
        {
            return _layout.txtCoin;
        }
    }

    public UISprite imgRewardBG
    {
        get
        {
            return _layout.imgRewardBG;
        }
    }

    public UIScrollView scrollView
    {
        get
        {
            return _layout.scrollView;
        }
    }

    public UICenterOnChild centerOnChild
    {
        get
        {
            return _layout.centerOnChild;
        }
    }

    public PhalanxBox phalanxBoxReward
    {
        get
        {
            return _layout.phalanxBoxReward;
        }
    }

    /// <summary>
    /// Looked up from the facade on every access rather than cached.
    /// </summary>
    private ShopProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(ShopProxy.NAME) as ShopProxy;
        }
    }


    /// <summary>
    /// VIP-based cap on coin exchanges, set in UpdateContent and compared against
    /// playerexchangeCoin on OK.
    /// </summary>
    private int maxCount;
    /// <summary>
    /// True while _OnMoveFinished is subscribed to centerOnChild, so that UpdateContent never adds
    /// it twice.
    /// </summary>
    bool _moveFinishListener = false;
    /// <summary>
    /// Template row for the next exchange, whose diamond cost the OK handler checks.
    /// </summary>
    CoinExchangeItem item;
    /// <summary>
    /// _Init ends by calling UpdateContent, so maxCount and item are set before any click handler
    /// reads them.
    /// </summary>
    protected override void _Init()
    {
        btnCancel.GetComponent<UIEventListener>().onClick += _OnClickBtnCancel;
        btnOK.GetComponent<UIEventListener>().onClick += _OnClickBtnOK;
        EventManager.AddListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnPlayerInfoUpdate);
        UpdateContent();
    }

    /// <summary>
    /// Runs once per subscription. It unsubscribes itself, disables centering and restricts the
    /// scroll view to its bounds, which leaves the player free to scroll after the initial
    /// centering.
    /// </summary>
    void _OnMoveFinished()
    {
        if (_moveFinishListener)
        {
            centerOnChild.onMoveFinished -= _OnMoveFinished;
            centerOnChild.enabled = false;
            scrollView.RestrictWithinBounds(false, false, true);
            _moveFinishListener = false;
        }
    }

    /// <summary>
    /// Public entry into the same logic as the listener path, passing this panel's own gameObject.
    /// </summary>
    public void OnClickBtnOK()
    {
        _OnClickBtnOK(gameObject);
    }

    private void _OnClickBtnOK(GameObject go)
    {      
        // Checks run in order: too few diamonds first, then the exchange cap, and only then is the
        // exchange requested.
        if (PlayerManager.me.playerDiamond < item.diamond)
        {
            Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(string.Empty);
        }
        else if (PlayerManager.me.playerexchangeCoin >= maxCount)
        {
            // At the cap, the response depends on VIP level. Level 0 or below, and levels under
            // 15, each offer a jump to the diamond shop with different text; level 15 and above
            // only get a hint.
            if (PlayerManager.me.playerVipLevel <= 0)
            {
                Pool.GetUI<Alert>("GUI_Alert", true).SetAlertInfo(OTManager.Get("diamond_vip_goto_buy"),
                    () =>
                    {
                        SendNotification("SHOW_DIAMONDSHOP");
                    },null);
            }
            else if (PlayerManager.me.playerVipLevel < 15)
            {
                Pool.GetUI<Alert>("GUI_Alert", true).SetAlertInfo(OTManager.Get("diamond_vip_goto_buy1"),
                    () =>
                    {
                        SendNotification("SHOW_DIAMONDSHOP");
                    }, null);
            }
            else
            {
                Hint.Show(OTManager.Get("diamond_vip_goto_buy2"));
            }                  
        }
        else
        {
            // Requests the exchange through a PureMVC notification instead of calling the proxy.
            SendNotification("COIN_EXCHANGE");
        }
    }
  
    /// <summary>
    /// Reacts to player data changes only by sending UPDATE_SKILL_CONTENT; it does not call
    /// UpdateContent itself.
    /// </summary>
    private void _OnPlayerInfoUpdate()
    {
        SendNotification("UPDATE_SKILL_CONTENT");
    }

    public void OnClickBtnCancel()
    {
        _OnClickBtnCancel(gameObject);
    }

    /// <summary>
    /// Firing CLOSE_COIN_EXCHANGE_PANEL makes ShopProxy clear its result list; the last
    /// notification asks task UI to hide the gold target.
    /// </summary>
    private void _OnClickBtnCancel(GameObject go)
    {
        Audio.PlayClickCancle();
        this.ToClosePanel();
        EventManager.instance.DispatchEvent(ShopGoodsManager.instance, "CLOSE_COIN_EXCHANGE_PANEL");
        this.SendNotification("TASK_HIDE_TARGET_PANEL", GotoCmd.Type.Gold);
    }

    /// <summary>
    /// Removes the two button handlers that _Init added, then runs the base cleanup.
    /// </summary>
    protected override void _Dispose()
    {
        btnCancel.GetComponent<UIEventListener>().onClick -= _OnClickBtnCancel;
        btnOK.GetComponent<UIEventListener>().onClick -= _OnClickBtnOK;
        base._Dispose();
    }

    /// <summary>
    /// Can run repeatedly; the flag keeps the move-finished handler subscribed at most once per
    /// centering.
    /// </summary>
    public void UpdateContent()
    {
        if(!_moveFinishListener)
        {
            centerOnChild.enabled = true;
            centerOnChild.onMoveFinished += _OnMoveFinished;
            _moveFinishListener = true;
        }

        // The number of exchanges already made indexes the next price row, e.g. 2 done reads
        // coinExchangeItems[2]; negative values clamp to 0.
        int lastTimes = Mathf.Max(0, (int)PlayerManager.me.playerexchangeCoin);

        // The cap comes from the VIP template row whose vip_level equals the player's level.
        maxCount = Array.Find(TPLManager.instance.vipTplItems, it => it.vip_level == PlayerManager.me.playerVipLevel).can_buy_coin_times;
        item = TPLManager.instance.coinExchangeItems[lastTimes];

        txtDiamond.text = item.diamond.ToString();
        txtCoin.text = item.coin.ToString();
        txtContent.text = string.Format(OTManager.Get("buy_times", PlayerManager.me.playerexchangeCoin.ToString(), maxCount.ToString()));

        List<NetProtocol.Coin_exchangeDown> coinExchangeDownList = proxy.CoinExchangeDownList;
        int count = coinExchangeDownList.Count;

        // The reward background is shown only when at least one result exists.
        imgRewardBG.gameObject.SetActive(count > 0);

        // Resets the box for count entries. Assigning each reply to its CoinExchangePanelItem
        // makes that item redraw itself at once.
        phalanxBoxReward.Reset(count, 1, count);
        for (int i = 0; i < count; i++)
        {
            phalanxBoxReward.items[i].GetComponent<CoinExchangePanelItem>().item = coinExchangeDownList[i];
        }

        // With more than three entries, the view centers on the second-to-last one, e.g. 5 results
        // center on index 3, which keeps the newest results in view.
        int idnex = Mathf.Max(0, count - 2);
        if(count > 3)
        {
            centerOnChild.CenterOn(phalanxBoxReward.items[idnex].transform);
        }
    }
}
