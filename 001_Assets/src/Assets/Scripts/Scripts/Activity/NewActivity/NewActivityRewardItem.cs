/*
 * Shows one activity reward slot and opens a detail popup when the slot is clicked. UpdateContent
 * looks up the goods for a GoodsSpec and draws its icon, grade colour, part marker and amount. It
 * keeps that goods in showingGoods, and the click handler passes it to the info panel. Start and
 * OnDestroy add and remove the click handler as a pair.
 */
using UnityEngine;
using Basic.Managers;

public class NewActivityRewardItem : MonoBehaviour {

    private Layout_NewActivityRewardItem _mLayout;

    private GoodsEntity _showingGoods;

    /// <summary>
    /// Fetches the layout component on first access and then reuses the cached reference.
    /// </summary>
    private Layout_NewActivityRewardItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_NewActivityRewardItem>();
            }
            return _mLayout;
        }
    }

    public UISprite foreGroundSprite
    {
        get { return _layout.foreGroundSprite; }
    }

    public UISprite iconSprite
    {
        get { return _layout.iconSprite; }
    }

    public UISprite iconPart
    {
        get { return _layout.iconPart; }
    }
    public UILabel numLabel
    {
        get { return _layout.numLabel; }
    }

    public GoodsEntity showingGoods
    {
        get
        {
            return _showingGoods;
        }
        private set
        {
            _showingGoods = value;
        }
    }

	// Use this for initialization
	void Start () {
        Pool.GetComponent<UIEventListener>(this).onClick += _OnClickSelf;	
	}

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(this).onClick -= _OnClickSelf;	
    }
	
    public void UpdateContent(GoodsSpec gs)
    {
        var goods = ItemManager.instance.GetGoodsEntity(gs.goodsId);
        // The result is stored before the null check, so a click on an unknown id hands null to
        // the info panel.
        showingGoods = goods;
        if (goods == null)
        {
            return;
        }
        // Goods with a part get the chip-style icon and frame; other goods get a plain BG01 frame
        // and a sliced icon.
        if (!string.IsNullOrEmpty(goods.part))
        {
            UIUtil.SetChipSprite(iconSprite, foreGroundSprite, goods.icon, goods.quality);
        }
        else
        {
            foreGroundSprite.spriteName = "BG01";
            iconSprite.spriteName = goods.icon;
            iconSprite.type = UISprite.Type.Sliced;
        }
        foreGroundSprite.color = ItemManager.instance.GetGradeColor(goods.quality);
        iconPart.spriteName = goods.part;
        string numStr = string.Empty;
        // Amounts below 1000 are shown as they are; larger amounts go through the localized "k"
        // format, so 5000 becomes 5.
        if (gs.num < 1000) {
            numStr = gs.num.ToString();
        }else {
            numStr = OTManager.Get("new_activity_rewards_num_k",(gs.num/1000).ToString());
        }
        numLabel.text = numStr;
    }

    void _OnClickSelf(GameObject go)
    {
        Audio.PlayClickOk();
        // A fresh info panel is taken from the pool on each click.
        GameObject infoGo = Pool.GetUI("GUI_NewActivityRewardsItemInfoPanel");
        infoGo.GetComponent<NewActivityRewardsItemInfoPanel>().UpdateContent(showingGoods);
    }	
}
