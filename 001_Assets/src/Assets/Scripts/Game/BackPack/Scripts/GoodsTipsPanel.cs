/*
 * Shows the detail popup for one goods id: name, owned count, icon, equipment bonuses,
 * description, sell price, and a button that either uses the goods or opens its details. Setting
 * goodsId is the entry point. It resolves the entity, rewinds the scroll view and calls
 * UpdateContent, which re-reads the inventory and asks for the panel to be hidden when nothing is
 * owned. Awake must run before any content is set, because the bonus block is sized against
 * heights and positions it captures. The button handlers send PureMVC notifications rather than
 * acting directly.
 */
using System;

using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using Basic.Managers;
public class GoodsTipsPanel : Panel
{
    #region inspector
    private Layout_GoodsTipsPanel _mLayout;
    private Layout_GoodsTipsPanel _layout
    {
        get
        {
            if (_mLayout == null)
                _mLayout = GetComponent<Layout_GoodsTipsPanel>();
            return _mLayout;
        }
    }

    public UILabel nameLabel
    {
        get { return _layout.nameLabel; }
    }

    public UILabel numLabel
    {
        get { return _layout.numLabel; }
    }

    public UISprite itemBgSprite
    {
        get { return _layout.itemBgSprite; }
    }

    public UISprite iconSprite
    {
        get { return _layout.iconSprite; }
    }

    public UISprite partSprite
    {
        get { return _layout.partSprite; }
    }

    public UILabel propertiesLabel
    {
        get { return _layout.propertiesLabel; }
    }

    public UISprite propertiesSprite
    {
        get { return _layout.propertiesSprite; }
    }

    public UILabel labelDescription
    {
        get { return _layout.labelDescription; }
    }

    public UILabel priceLabel
    {
        get { return _layout.priceLabel; }
    }

    public UIScrollView scrollView
    {
        get { return _layout.scrollView; }
    }

    public int offset
    {
        get { return _layout.offset; }
    }

    public GameObject goTweenPosition
    {
        get { return _layout.goTweenPosition; }
    }

    public UIButton btnClose
    {
        get { return _layout.btnClose; }
    }

    public UIButton btnSell
    {
        get { return _layout.btnSell; }
    }

    public UIButton useOrDetailsBtn
    {
        get { return _layout.useOrDetailsBtn; }
    }

    public UILabel useOrDetailsBtnLabel
    {
        get { return _layout.useOrDetailsBtnLabel; }
    }

    public UISprite bgSprite
    {
        get { return _layout.bgSprite; }
    }
    #endregion

    private ItemGoods _item;
    public ItemGoods item
    {
        get
        {
            return _item;
        }
        private set
        {
            _item = value;
        }
    }

    private GoodsEntity _goodsEntity;
    public GoodsEntity goodsEntity
    {
        get
        {
            return _goodsEntity;
        }
        private set
        {
            _goodsEntity = value;
        }
    }

    private int _goodsId;
    public int goodsId
    {
        get
        {
            return _goodsId;
        }
        set
        {
            _goodsId = value;
            goodsEntity = ItemManager.instance.GetGoodsEntity(_goodsId);
            scrollView.ResetPosition();
            UpdateContent();
        }
    }

    /// <summary>
    /// Reports the background sprite's width as the panel's width.
    /// </summary>
    public float width
    {
        get
        {
            return bgSprite.width;
        }
    }

    private int _propertiesSpriteInitHeight;
    private int _propertiesLabelInitHeight;
    private Vector3 _descriptionInitPosition;
    private string _useStr;
    private string _detailsStr;

    public string propertiesText
    {
        get
        {
            return propertiesLabel.text;
        }
        set
        {
            propertiesLabel.text = value;
            // Grows or shrinks the background by the label's height change since Awake, read right
            // after the text is set. With a sprite of 100, an initial label of 30 and a label of
            // 90 after the text, the sprite becomes 100 + 90 - 30 = 160.
            this.propertiesSprite.height = _propertiesSpriteInitHeight + this.propertiesLabel.height - _propertiesLabelInitHeight;
        }
    }

    protected void Awake()
    {
        base.Awake();
        _useStr = OTManager.Get("goods_use");
        _detailsStr = OTManager.Get("goods_detail");
        // These baselines are taken once, while the widgets still have their authored sizes.
        // propertiesText and _UpdateGoodsDescription measure every later change against them.
        _propertiesLabelInitHeight = this.propertiesLabel.height;
        _propertiesSpriteInitHeight = this.propertiesSprite.height;
        _descriptionInitPosition = this.labelDescription.transform.localPosition;
        _tweenPosition = goTweenPosition.GetComponent<TweenPosition>();
    }

    protected override void _Init()
    {
        // init ui event listener
        Pool.GetComponent<UIEventListener>(btnClose).onClick += this._OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(useOrDetailsBtn).onClick += this._OnClickUseOrDetails;
        Pool.GetComponent<UIEventListener>(btnSell).onClick += this._OnClickBtnSell;

        // Rewinding before playing makes the slide-in start from the beginning on each _Init,
        // rather than from wherever an earlier show left it.
        _tweenPosition.ResetToBeginning();
        _tweenPosition.PlayForward();
        btnClose.gameObject.SetActive(false);
    }

    public void UpdateContent()
    {
        // The inventory is read fresh on every refresh. After the last unit is sold or used, a
        // later call finds zero and asks for the panel to be hidden instead of drawing stale data.
        item = ItemManager.instance.GetGoods(_goodsId);
        if (item == null || item.num <= 0)
        {
            Facade.Instance.SendNotification("BACKPACK_HIDE_GOODS_TIPS_PANEL");
            return;
        }
        nameLabel.text = goodsEntity.goods_name;
        ushort num = (item == null ? (ushort)0 : item.num);
        // The owned count is passed as an argument into the localized have_item_count text.
        numLabel.text = OTManager.Get("have_item_count", num.ToString());
        if (!string.IsNullOrEmpty(goodsEntity.part))
        {
            UIUtil.SetChipSprite(iconSprite, itemBgSprite, goodsEntity.icon, goodsEntity.quality);
        }
        else
        {
            iconSprite.spriteName = goodsEntity.icon;
            iconSprite.type = UISprite.Type.Sliced;
            itemBgSprite.spriteName = "BG01";
            itemBgSprite.color = ItemManager.instance.GetGradeColor(goodsEntity.quality);
        }

        partSprite.spriteName = goodsEntity.part;
        _UpdateGoodsDescription(this.goodsEntity);
        this.priceLabel.text = this.goodsEntity.sell_price.ToString();
        // A non-zero event_id marks a usable goods. _OnClickUseOrDetails makes the same test to
        // choose the button's action, so the label and the action always match.
        if (this.goodsEntity.event_id != 0)
        {
            useOrDetailsBtnLabel.text = this._useStr;
        }
        else
        {  
            useOrDetailsBtnLabel.text = this._detailsStr;
        }        
    }

    private void _UpdateGoodsDescription(GoodsEntity entity)
    {
        if (entity == null)
            return;
        // Type 7 goods get the bonus block. The description is then moved down by exactly as much
        // as the bonus background grew; for example, it moves 60 lower when the sprite went from
        // 100 to 160.
        if (entity.type == 7)
        {
            _ShowPropertiesSection();
            propertiesText = ParsePropertiesString(entity.id);
            labelDescription.text = entity.desc1;
            labelDescription.transform.localPosition = new Vector3(
                _descriptionInitPosition.x,
                _descriptionInitPosition.y - (propertiesSprite.height - _propertiesSpriteInitHeight),
                _descriptionInitPosition.z);
        }
        else
        {
            _HidePropertiesSection();
            labelDescription.text = entity.desc1;
            // Without bonuses, the description takes the hidden bonus block's place, so no empty
            // gap is left.
            labelDescription.transform.localPosition = propertiesSprite.transform.localPosition;
        }
    }

    /// <summary>
    /// Builds one line for each non-zero stat of the equipment template for the panel's _goodsId,
    /// in a fixed order. Each line is the localized stat name, "+" and the value, and the lines are
    /// joined with newlines; cure and energy cost reduction also get a percent sign. A template
    /// with only strength 5 and agility 3 gives two lines, strength+5 then agility+3. Returns an
    /// empty string when no template exists.
    /// </summary>
    private string ParsePropertiesString(int goodsId)
    {
        EquipTplItem tpl = HeroManager.instance.GetEquipTpl(_goodsId);
        if (tpl == null)
            return string.Empty;
        String str = string.Empty;
        if (tpl.strength != 0)
        {
            // The ternary adds a newline only once str already holds text, so the first line has
            // no leading break and no break follows the last line.
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_strength") + "+" + tpl.strength;
        }
        if (tpl.intelligence != 0)
        {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_intelligence") + "+" + tpl.intelligence;
        }
        if (tpl.agility != 0)
        {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_agility") + "+" + (tpl.agility);
        }
        if (tpl.maxhealth != 0)
        {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_maxhealth") + "+" + (tpl.maxhealth);
        }
        if (tpl.maxenergy != 0)
        {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("maxengenergy") + "+" + (tpl.maxenergy);
        }
        if (tpl.attack != 0)
        {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_attack") + "+" + (tpl.attack);
        }
        if (tpl.magic != 0)
        {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_magic") + "+" + (tpl.magic);
        }
        if (tpl.defense != 0)
        {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_defense") + "+" + (tpl.defense);
        }
        if (tpl.antimagic != 0)
        {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_anti_magic") + "+" + (tpl.antimagic);
        }
        if (tpl.phycrit != 0)
        {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_phy_crit") + "+" + (tpl.phycrit);
        }
        if (tpl.magiccrit != 0)
        {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_magic_crit") + "+" + (tpl.magiccrit);
        }
        if (tpl.hpspeed != 0)
        {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_hpspeed") + "+" + (tpl.hpspeed);
        }
        if (tpl.mpspeed != 0)
        {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_mpspeed") + "+" + (tpl.mpspeed);
        }
        if (tpl.phypen != 0)
        {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_phy_pen") + "+" + (tpl.phypen);
        }
        if (tpl.magicpen != 0)
        {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_magic_pen") + "+" + (tpl.magicpen);
        }
        if (tpl.vampire != 0)
        {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_vampire") + "+" + (tpl.vampire);
        }
        if (tpl.cure != 0)
        {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_cure") + "+" + (tpl.cure) + "%";
        }
        if (tpl.dodge != 0)
        {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_dodge") + "+" + (tpl.dodge);
        }
        if (tpl.energycostdec != 0)
        {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_energy_cost_dec") + "+" + (tpl.energycostdec) + "%";
        }
        if (tpl.attackdistance != 0)
        {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("attack_distance") + "+" + (tpl.attackdistance);
        }
        if (tpl.attackspeed != 0)
        {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("attack_speed") + "+" + (tpl.attackspeed);
        }
        if (tpl.movespeed != 0)
        {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("move_speed") + "+" + (tpl.movespeed);
        }
        return str;
    }

    private void _HidePropertiesSection()
    {
        propertiesLabel.gameObject.SetActive(false);
        propertiesSprite.gameObject.SetActive(false);
    }

    private void _ShowPropertiesSection()
    {
        propertiesSprite.gameObject.SetActive(true);
        propertiesLabel.gameObject.SetActive(true);
    }

    private void _OnClickBtnClose(GameObject go)
    {
        Audio.PlayClickClose();
        Facade.Instance.SendNotification("BACKPACK_HIDE_GOODS_TIPS_PANEL");
    }

    private void _OnClickBtnSell(GameObject go)
    {
        Audio.PlayClickOk();
        // Only the goods id is sent; no quantity is chosen here.
        Facade.Instance.SendNotification("pre_sell_goods", _goodsId);
    }

    private void _OnClickDetailsBtn(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("BACKPACK_SHOW_GOODS_DETAILS_PANEL", _goodsId);
    }

    private void _OnClickUseBtn(GameObject go)
    {
        Audio.PlayClickOk();
        // There are three use paths, checked in this order. event_id 2 opens the hero chooser.
        // Type 10 stores the id as the current box on BackPackProxy before the lottery panel is
        // shown. Anything else sends use_goods with {0, goodsId, 1}.
        if (goodsEntity.event_id == 2)
        {
            Facade.Instance.SendNotification("BACKPACK_SHOW_CHOSE_HERO_PANEL", _goodsId);
        }
        else if (goodsEntity.type == 10)
        {
            BackPackProxy proxy = Facade.Instance.RetrieveProxy(BackPackProxy.NAME) as BackPackProxy;
            proxy.SetCurrentBoxId(_goodsId);
            Facade.Instance.SendNotification("SHOW_BOX_LOTTERY_PANEL", _goodsId);
        }
        else
        {
            // Uses the same three-int layout as HeroChosePanel's close message: a usedDict key,
            // the goods id and a count. Here the first value is 0 and the count is 1.
            Facade.Instance.SendNotification("use_goods", new int[] { 0, _goodsId, 1 });
        }
    }

    private void _OnClickUseOrDetails(GameObject go)
    {
        // Reads the backing field directly, which stays null until goodsId has been set.
        if (_goodsEntity.event_id != 0)
        {
            _OnClickUseBtn(go);
        }
        else
        {          
            _OnClickDetailsBtn(go);
        }
    }

    protected override void _Dispose()
    {
        // Removes exactly the handlers that _Init added; any one left subscribed would fire twice
        // after the next _Init subscribes it again.
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= this._OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(useOrDetailsBtn).onClick -= this._OnClickUseOrDetails;
        Pool.GetComponent<UIEventListener>(btnSell).onClick -= this._OnClickBtnSell;
    }

    /// <summary>
    /// Cached from goTweenPosition in Awake, and _Init depends on it being set.
    /// </summary>
    private TweenPosition _tweenPosition;
}
