/*
 * Shows one interstellar shop lottery entry. A template assigned through data fills the name, box
 * icon and cost. The matching server record from LotteryGoodsManager supplies the hero icon and
 * the sold-out state. A click on the background checks that record and the player's holdings, then
 * sends BUY_LOTTERY_GOODS with the template id, which LotteryCmd passes on to LotteryProxy.
 */
using UnityEngine;
using Basic.Managers;

public class InterstellarLotteryItem : MonoBehaviour, IAsynPhalanxItem<LotteryGoodsTplItem>
{
    private UISprite _imgHeroIcon; // 英雄头像
    private UISprite _imgBoxIcon; // 英雄宝箱
    private UILabel _txtCostNum; // 花费星魂
    private UILabel _txtItemName; // 物品名称

    private UISprite _imgBg;
    private UISprite _imgSoldout;

    private LotteryGoodsTplItem _data;
    private NetProtocol.InterstellarLotteryDown _intersellarLotteryDownData;

    /// <summary>
    /// Each child widget is looked up by name only when it is not already set. imgSoldout must
    /// exist, because it is hidden unconditionally at the end.
    /// </summary>
    void Awake()
    {
        if (null == _imgHeroIcon)
        {
            _imgHeroIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgHeroIcon", true);
        }
        if (null == _imgBoxIcon)
        {
            _imgBoxIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgBoxIcon", true);
        }
        if (null == _txtCostNum)
        {
            _txtCostNum = UIUtil.GetChildByName<UILabel>(gameObject, "txtCostNum", true);
        }
        if (null == _txtItemName)
        {
            _txtItemName = UIUtil.GetChildByName<UILabel>(gameObject, "txtItemName", true);
        }
        if (null == _imgBg)
        {
            _imgBg = UIUtil.GetChildByName<UISprite>(gameObject, "imgItemBg02", true);
        }
        if (null == _imgSoldout)
        {
            _imgSoldout = UIUtil.GetChildByName<UISprite>(gameObject, "imgSoldout", true);
        }
        _imgSoldout.gameObject.SetActive(false);
    }
    void Start()
    {
        Pool.GetComponent<UIEventListener>(_imgBg).onClick += _OnClickLottery;
    }
    void _OnClickLottery(GameObject go)
    {
        // A nonzero ifBought means the entry was already bought, so no request is sent.
        if (_intersellarLotteryDownData.ifBought != 0)
        {
            Log.Debug(" ------------- sold out");
            return;
        }
        int nOwnNum = ItemManager.instance.GetGoodsNum(_intersellarLotteryDownData.goodsId);
        // Example: holding 30 of the record's goodsId against a costNum of 50 shows the not-enough
        // hint and sends nothing.
        if (nOwnNum < _data.costNum)
        {
            Log.Debug("---------------------- ");
            Hint.Show(OTManager.Get("lottery_not_enough_soulstone"));
            return;
        }
        Facade.Instance.SendNotification(Notes.BUY_LOTTERY_GOODS, _data.id);
    }
    public LotteryGoodsTplItem data
    {
        get { return _data; }
        set
        {
            // Assigning null clears _data but leaves the widgets showing the previous entry.
            if (value != _data) _data = value;
            if (_data != null)
            {
                _UpdateContent(_data);
            }
        }
    }

    private void _UpdateContent(LotteryGoodsTplItem item)
    {
        _txtItemName.text = item.name;
        _imgBoxIcon.spriteName = item.icon;
        _txtCostNum.text = item.costNum.ToString();
        // The server record is read only here, so the click handler relies on data having been set
        // with a non-null template first.
        _intersellarLotteryDownData = LotteryGoodsManager.Instance.GetInterstellarDataByID(item.id);

        _imgHeroIcon.spriteName = ItemManager.instance.GetGoodsEntity(_intersellarLotteryDownData.goodsId).icon;
        if (_intersellarLotteryDownData.ifBought != 0)
        {
            _imgSoldout.gameObject.SetActive(true);
        }
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(_imgBg).onClick -= _OnClickLottery;
    }
}
