/*
 * Top resource bar of the town screen, with coin, diamond and physical-strength widgets plus mail,
 * special-activity and super-lottery buttons. _Init attaches NGUI listeners through
 * Pool.GetComponent and subscribes to a PlayerManager event, and _Dispose detaches the same set.
 * Both skip the lottery button when the layout has none. Most handlers play the click sound and
 * then either send a PureMVC notification or fetch a UI object from Pool. The lottery button sends
 * a protocol message instead.
 */
using UnityEngine;
using Basic.Managers;
using PureMVC.Patterns;
using System;

public class TownTopBar : Repeater
{
    private Layout_TownTopBar _mLayout;
    private Layout_TownTopBar _layout { get { if (_mLayout == null) { _mLayout = GetComponent<Layout_TownTopBar>(); } return _mLayout; } }
    /// <summary>
    /// Retrieved from the Facade on every access rather than cached.
    /// </summary>
    public SuperLotteryProxy proxy { get { return Facade.Instance.RetrieveProxy(SuperLotteryProxy.NAME) as SuperLotteryProxy; } }
    public UIButton btnAddCoin { get { return _layout.btnAddCoin; } }
    public UISprite imgCoinBar { get { return _layout.imgCoinBar; } }
    public UIButton btnAddDiamond { get { return _layout.btnAddDiamond; } }
    public UIButton imgAddDiamond { get { return _layout.imgAddDiamond; } }
    public UISprite imgDiamondBar { get { return _layout.imgDiamondBar; } }
    public UIButton btnAddPhyStrength { get { return _layout.btnAddPhyStrength; } }
    public UISprite imgPhyStrengthBar { get { return _layout.imgPhyStrengthBar; } }
    public GameObject barPhyStrengthHint { get { return _layout.barPhyStrengthHint; } }
    public UILabel labBuyStrengthNum{ get { return _layout.labBuyStrengthNum; } }
    public UIButton btnMail { get { return _layout.btnMail; } }
    public UIButton btnSpecialActivity { get { return _layout.btnSpecialActivity; } }
    public UIButton btnSuperLottery { get { return _layout.btnSuperLottery; } }
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnAddCoin).onClick += _OnClickBtnAddCoin;
        // The coin bar image opens the same coin exchange as the coin button. Diamonds likewise
        // respond on three widgets: the button, the bar and the extra add image.
        Pool.GetComponent<UIEventListener>(imgCoinBar).onClick += _OnClickBtnAddCoin;
		Pool.GetComponent<UIEventListener>(btnAddDiamond).onClick += _OnClickBtnAddDiamond;
        Pool.GetComponent<UIEventListener>(imgDiamondBar).onClick += _OnClickBtnAddDiamond;
        Pool.GetComponent<UIEventListener>(imgAddDiamond).onClick += _OnClickBtnAddDiamond;
        Pool.GetComponent<UIEventListener>(btnAddPhyStrength).onClick += _OnClickBtnAddPhyStrength;
        // The strength bar uses onPress rather than onClick, so the hint can follow the press
        // state.
        Pool.GetComponent<UIEventListener>(imgPhyStrengthBar).onPress += _OnPressPhyStrengthBar;
        Pool.GetComponent<UIEventListener>(btnSpecialActivity).onClick += _OnClickSpecialActivityBtn;
        // The lottery button is optional in the layout, so every use of it is null-guarded.
        if(btnSuperLottery != null)
        {
            Pool.GetComponent<UIEventListener>(btnSuperLottery).onClick += _OnClickSuperLotteryBtn;
        }
        Pool.GetComponent<UIEventListener>(btnMail).onClick += _OnClickBtnMail;
        // The hint starts hidden and appears only while the strength bar is held down.
        barPhyStrengthHint.SetActive(false);
        EventManager.AddListener<Action>(PlayerManager.instance, "UPDATE_SUPER_LOTTERY_RED_POINT", _OnSuperLotteryRedPointUpdate);
    }

    private void _OnSuperLotteryRedPointUpdate()
    {
        // Lottery button visibility follows the proxy's open flag each time the red-point event
        // fires.
        if(btnSuperLottery != null)
        {
            btnSuperLottery.gameObject.SetActive(proxy.isSuperLotteryOpen);
        }
    }
    /// <summary>
    /// Shows the hint while pressed (state true) and hides it on release.
    /// </summary>
    void _OnPressPhyStrengthBar(GameObject go, bool state)
    {
        if (state)
        {
            barPhyStrengthHint.SetActive(true);
        }
        else
        {
            barPhyStrengthHint.SetActive(false);
        }
    }
    void _OnHoverPhyStrengthBar(GameObject go,bool state)
    {
        if (state)
        {
            barPhyStrengthHint.SetActive(true);
        }
        else
        {
            barPhyStrengthHint.SetActive(false);
        }
    }

    void _OnClickBtnAddPhyStrength(GameObject go){
        Audio.PlayClickOk();
        // Plays the click sound and fetches the physical-strength exchange UI from Pool.
        GameObject objExchangePhyStrenth = Pool.GetUI ("GUI_ExchangePhyStrength");
    }
    
    /// <summary>
    /// 按下Mail的按鈕
    /// </summary>
    /// <param name="go"></param>
    void _OnClickBtnMail(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_MAIL_PANEL");
    }

    /// <summary>
    /// 按下加鑽石的按鈕 
    /// </summary>
    /// <param name="go"></param>
    void _OnClickBtnAddDiamond(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_DIAMONDSHOP");
    }


    /// <summary>
    /// Public entry that passes the bar's own object as sender; the handler does not read its
    /// argument.
    /// </summary>
    public void OnClickBtnAddCoin() {
        _OnClickBtnAddCoin(gameObject);
    }
    /// <summary>
    /// 點擊加幣按鈕
    /// </summary>
    /// <param name="go"></param>
    void _OnClickBtnAddCoin(GameObject go)
    {
        Audio.PlayClickOk();
        GameObject exchangeCoin = Pool.GetUI("GUI_ExchangeCoin");
    }

    /// <summary>
    /// 点击进入特殊活动
    /// </summary>
    /// <param name="go"></param>
    void _OnClickSpecialActivityBtn(GameObject go)
    {
        Audio.PlayClickOk();
        // Hides the right bar before asking for the special activity panel.
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("SHOW_NEW_ACTIVITY_PANEL");
    }
    /// <summary>
    /// Mirrors _Init; each -= names the same method group as its matching +=, which is what lets
    /// the delegate be removed.
    /// </summary>
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnAddCoin).onClick -= _OnClickBtnAddCoin;
        Pool.GetComponent<UIEventListener>(imgCoinBar).onClick -= _OnClickBtnAddCoin;
		Pool.GetComponent<UIEventListener>(btnAddDiamond).onClick -= _OnClickBtnAddDiamond;
        Pool.GetComponent<UIEventListener>(imgDiamondBar).onClick -= _OnClickBtnAddDiamond;
        Pool.GetComponent<UIEventListener>(btnAddPhyStrength).onClick -= _OnClickBtnAddPhyStrength;
        Pool.GetComponent<UIEventListener>(imgPhyStrengthBar).onPress -= _OnPressPhyStrengthBar;
        Pool.GetComponent<UIEventListener>(btnSpecialActivity).onClick -= _OnClickSpecialActivityBtn;
        if (btnSuperLottery != null)
        {
            Pool.GetComponent<UIEventListener>(btnSuperLottery).onClick -= _OnClickSuperLotteryBtn;
        }
        EventManager.RemoveListener<Action>(PlayerManager.instance, "UPDATE_SUPER_LOTTERY_RED_POINT", _OnSuperLotteryRedPointUpdate);
        Pool.GetComponent<UIEventListener>(imgAddDiamond).onClick -= _OnClickBtnAddDiamond;
        Pool.GetComponent<UIEventListener>(btnMail).onClick -= _OnClickBtnMail;

    }
    private void _OnClickSuperLotteryBtn(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        // Hides the right bar, then sends protocol 37000 with no payload.
        ProtocolManager.Send(37000, null);
    }
}
