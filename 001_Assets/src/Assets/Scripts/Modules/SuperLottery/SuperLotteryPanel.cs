/*
 * Lottery panel over SuperLotteryProxy, the source of every number shown here. A grid of
 * NumberIcon items, numbered 1 to NUMBER_COUNT, lets the player pick numbers. Each pick goes
 * through the proxy's ToggleNumber, after which ChangeLotteryIconState redraws the frames from
 * currentBet. UpdateSuperLotteryPanel rebuilds the grid and refreshes the bet list, frames, pool
 * total, diamonds and bet button. The other buttons either call the proxy or send
 * SuperLotteryNotes for the mediator to act on. ShowNumbers is static and shared with the result
 * panel to draw any bet as a row of icons.
 */
using UnityEngine;
using Basic.Managers;
using PureMVC.Patterns;

// The lotto panel: the numbers to pick, the bets made, the pool's total; bets and help from its buttons.
public class SuperLotteryPanel : Panel
{
    // A number of the grid, shown with its icon; its frame shows while it is picked.
    public class NumberIcon : MonoBehaviour, IAsynPhalanxItem<int>
    {
        private int _number;
        public int data
        {
            get { return _number; }
            set
            {
                _number = value;
                // Setting the number also sets its icon, so the number 7 shows the sprite
                // "superlottery_7".
                Pool.GetComponent<Layout_SuperLotteryIcon>(gameObject).imgIcon.spriteName = ICON_PREFIX + _number;
            }
        }

        public void SetPicked(bool picked)
        {
            // Only the frame's active state marks a pick. The icon stays the same.
            Pool.GetComponent<Layout_SuperLotteryIcon>(gameObject).imgFrame.gameObject.SetActive(picked);
        }
    }

    public const string ICON_PREFIX = "superlottery_";

    private Layout_SuperLotteryPanel _mLayout;
    private Layout_SuperLotteryPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_SuperLotteryPanel>();
            }
            return _mLayout;
        }
    }

    private SuperLotteryProxy _proxy
    {
        get { return Facade.Instance.RetrieveProxy(SuperLotteryProxy.NAME) as SuperLotteryProxy; }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnClose).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(_layout.btnProstrate).onClick += _OnClickBet;
        Pool.GetComponent<UIEventListener>(_layout.btnHelp).onClick += _OnClickHelp;
        Pool.GetComponent<UIEventListener>(_layout.btnChange).onClick += _OnClickChange;
        // The panel is filled right away from whatever the proxy holds when it starts.
        UpdateSuperLotteryPanel();
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnClose).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(_layout.btnProstrate).onClick -= _OnClickBet;
        Pool.GetComponent<UIEventListener>(_layout.btnHelp).onClick -= _OnClickHelp;
        Pool.GetComponent<UIEventListener>(_layout.btnChange).onClick -= _OnClickChange;
    }

    public void UpdateSuperLotteryPanel()
    {
        // The grid holds the numbers 1 to NUMBER_COUNT in order, so item i carries the number i +
        // 1.
        int[] numbers = new int[SuperLotteryProxy.NUMBER_COUNT];
        for (int i = 0; i < numbers.Length; i++)
        {
            numbers[i] = i + 1;
        }
        _layout.phalanx.Build<NumberIcon, int>(_layout.MAX_ROW, _layout.MAX_COLUM, numbers);
        foreach (GameObject item in _layout.phalanx.items)
        {
            // The handler is assigned with = rather than added, so rebuilding the grid does not
            // stack handlers on reused items. It also replaces any other click handler those items
            // had.
            Pool.GetComponent<UIEventListener>(item).onClick = _OnClickNumber;
        }
        UpdateMyBetList();
        ChangeLotteryIconState();
        ShowSuperLotteryAllBouns();
        UpdateSuperLotteryDiamond();
    }

    public void UpdateSuperLotteryDiamond()
    {
        // The diamond label is found by name under its parent. If it is missing, only the bet
        // button is updated.
        UILabel txtDiamond = UIUtil.GetChildByName<UILabel>(_layout.goSuperLotteryDiamondParent, "txtDiamond", true);
        if (txtDiamond != null)
        {
            txtDiamond.text = PlayerManager.me.playerDiamond.ToString();
        }
        // The bet button is enabled only while the proxy's canBuy is true.
        _layout.btnProstrate.isEnabled = _proxy.canBuy;
    }

    // Each bet made: a row of its numbers' icons.
    public void UpdateMyBetList()
    {
        int count = _proxy.myBets.Count;
        // One row per bet made. Each row's own inner phalanx is then filled with that bet's
        // numbers.
        _layout.myBetsPhalanx.Reset(count, 1, count);
        for (int i = 0; i < count; i++)
        {
            ShowNumbers(Pool.GetComponent<Layout_SuperLotteryIconList>(_layout.myBetsPhalanx.items[i]).phalanx, _proxy.myBets[i]);
        }
    }

    public static void ShowNumbers(Phalanx phalanx, int[] numbers)
    {
        // Lays the numbers out as one row of numbers.Length icons, each given ICON_PREFIX plus its
        // number as the sprite name.
        phalanx.Reset(1, numbers.Length, numbers.Length);
        for (int i = 0; i < numbers.Length; i++)
        {
            Pool.GetComponent<Layout_SuperLotteryIcon>(phalanx.items[i]).imgIcon.spriteName = ICON_PREFIX + numbers[i];
        }
    }

    public void ChangeLotteryIconState()
    {
        foreach (GameObject item in _layout.phalanx.items)
        {
            NumberIcon icon = Pool.GetComponent<NumberIcon>(item);
            // A number's frame shows exactly when the proxy's current bet contains it, so this
            // must run after every change to currentBet.
            icon.SetPicked(_proxy.currentBet.Contains(icon.data));
        }
    }

    public void ShowLotteryFx()
    {
        _layout.goFxParent.SetActive(true);
    }

    // btnChange switches between the bets made and the pool.
    public void ShowSuperLotteryBetList()
    {
        // Toggles against the current state: the bet list and the pool total are shown opposite to
        // each other, and each call flips both.
        bool showBets = !_layout.goSuperLotteryBetParent.activeSelf;
        _layout.goSuperLotteryBetParent.SetActive(showBets);
        _layout.txtAllBounds.gameObject.SetActive(!showBets);
    }

    public void ShowSuperLotteryAllBouns()
    {
        _layout.txtAllBounds.text = _proxy.allBonus.ToString();
    }

    private void _OnClickNumber(GameObject go)
    {
        Audio.PlayClickOk();
        // ToggleNumber returns false when the pick is refused, and the hint then shows BET_SIZE.
        // The frames are redrawn in either case.
        if (!_proxy.ToggleNumber(Pool.GetComponent<NumberIcon>(go).data))
        {
            Hint.Show(OTManager.Get("super_lottery_bet_full", SuperLotteryProxy.BET_SIZE.ToString()));
        }
        ChangeLotteryIconState();
    }

    private void _OnClickBet(GameObject go)
    {
        Audio.PlayClickOk();
        _proxy.SendBet();
    }

    private void _OnClickHelp(GameObject go)
    {
        Audio.PlayClickOk();
        // The lottery effect is turned off before the help opens.
        _layout.goFxParent.SetActive(false);
        SendNotification(SuperLotteryNotes.SHOW_SUPER_LOTTERY_HELP_PANEL);
    }

    private void _OnClickChange(GameObject go)
    {
        Audio.PlayClickOk();
        SendNotification(SuperLotteryNotes.SHOW_SUPER_LOTTERY_BET_LIST);
    }

    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClickClose();
        // The proxy is told OpenBonusPush(false) before the panel is hidden.
        _proxy.OpenBonusPush(false);
        SendNotification(SuperLotteryNotes.HIDE_SUPER_LOTTERY_PANEL);
    }
}
