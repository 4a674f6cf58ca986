/*
 * Shows the diamond cost and stamina gain of the player's next exchange, and the exchanges made
 * against the VIP limit. The cost row comes from the exchange table, indexed by how many exchanges
 * the player has made. On OK, the times limit is checked first, then the diamond balance; only
 * then does ShopProxy send the request and the panel close. Click handlers are added in _Init and
 * removed in _Dispose.
 */
using System;
using UnityEngine;
using Basic.Managers;
using PureMVC.Patterns;

// Diamonds for physical strength (13100), opened from the town's stamina bar and the alert of too little stamina.
public class PhyStrengthExchangePanel : Panel
{
    /// <summary>
    /// Fetched with GetComponent on every access.
    /// </summary>
    private Layout_PhyStrengthExchangePanel _layout
    {
        get { return GetComponent<Layout_PhyStrengthExchangePanel>(); }
    }

    protected override void _Init()
    {
        // These += must match the -= in _Dispose, or a reused pooled panel would handle each click
        // twice.
        Pool.GetComponent<UIEventListener>(_layout.btnOK).onClick += _OnClickOK;
        Pool.GetComponent<UIEventListener>(_layout.btnCancel).onClick += _OnClickCancel;
        UpdateContent();
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnOK).onClick -= _OnClickOK;
        Pool.GetComponent<UIEventListener>(_layout.btnCancel).onClick -= _OnClickCancel;
    }

    private PhyStrengthExchangeItem _next
    {
        get
        {
            PhyStrengthExchangeItem[] items = TPLManager.instance.phyStrengthExchangeItems;
            // The index is the number of exchanges so far, clamped into the table. With three
            // rows: count 0 uses row 0, and count 5 uses row 2.
            return items[Mathf.Min(Mathf.Max(0, (int)PlayerManager.me.playerexchangePs), items.Length - 1)];
        }
    }

    private int _maxTimes
    {
        get
        {
            // If the player's VIP level has no row, the limit is 0, and OK always shows the
            // no-times hint.
            VipTplItem vip = Array.Find(TPLManager.instance.vipTplItems, it => it.vip_level == PlayerManager.me.playerVipLevel);
            return vip != null ? vip.can_buy_phy_strength : 0;
        }
    }

    public void UpdateContent()
    {
        _layout.txtDiamiond.text = _next.diamond.ToString();
        _layout.txtpsPs.text = _next.phy_strength.ToString();
        _layout.txtContent.text = OTManager.Get("buy_times", PlayerManager.me.playerexchangePs.ToString(), _maxTimes.ToString());
    }

    private void _OnClickOK(GameObject go)
    {
        // The times limit is checked before the balance, so a player out of exchanges never sees
        // the diamond alert.
        if (PlayerManager.me.playerexchangePs >= _maxTimes)
        {
            Hint.Show(OTManager.Get("ps_exchange_no_times"));
            return;
        }
        if (PlayerManager.me.playerDiamond < _next.diamond)
        {
            Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(string.Empty);
            return;
        }
        (Facade.Instance.RetrieveProxy(ShopProxy.NAME) as ShopProxy).PhyStrengthExchange();
        ToClosePanel();
    }

    private void _OnClickCancel(GameObject go)
    {
        Audio.PlayClickCancle();
        ToClosePanel();
    }
}
