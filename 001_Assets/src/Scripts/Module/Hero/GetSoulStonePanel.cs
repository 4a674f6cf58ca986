/*
 * Panel that lists where the current hero's soul stones can be obtained. UpdateSoulStonePanel
 * takes the hero id from HeroMediator.currentHeroTplID and looks it up in the owned or the full
 * hero table, depending on _isExist. It shows owned/needed stones coloured by sufficiency, the
 * chip sprite, and one GetSoulStoneItem per dungeon id, or the show label when there are none.
 * OnEnable reruns the update with the last _isExist, so reactivating the panel refreshes it. Both
 * close buttons send HIDE_HERO_SOULSTONE_SOURCE instead of recycling the panel.
 */
using Basic;
using Basic.Managers;
using Config;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class GetSoulStonePanel : Panel
{
    private Layout_GetSoulStonePanel _mLayout = null;
    private HeroData _heroData;
    /// <summary>
    /// The last lookup mode, reused by OnEnable; it is false until the first explicit update.
    /// </summary>
    private bool _isExist;

    private Layout_GetSoulStonePanel _layout
    {
        get
        {
            if(_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GetSoulStonePanel>();
            }

            return _mLayout;
        }
    }

    public Phalanx phalanx { get { return _layout.phalanx; } }
    public UIButton btnClose { get { return _layout.btnClose; } }
    public UILabel txtHeroName { get { return _layout.txtHeroName; } }
    public UILabel txtSoulStoneNum { get { return _layout.txtSoulStoneNum; } }
    public UISprite pngHero { get { return _layout.pngHero; } }
    public UISprite pngGrade { get { return _layout.pngGrade; } }
    public UILabel show { get { return _layout.show; } }
    public UIButton close { get { return _layout.close; } }

    protected override void _PreStart()
    {
    }

    protected override void _Init()
    {
        // Hidden at init; only the no-dungeon case turns it back on.
        show.gameObject.SetActive(false);
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnBtnCloseClick;
        Pool.GetComponent<UIEventListener>(close).onClick += _OnBtnCloseClick;
    }


    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnCloseClick;
        Pool.GetComponent<UIEventListener>(close).onClick -= _OnBtnCloseClick;
        _heroData = null;
    }

    private void _OnBtnCloseClick(GameObject go)
    {
        
        Facade.Instance.SendNotification("HIDE_HERO_SOULSTONE_SOURCE");
        Audio.PlayClickClose();
    }

    void OnEnable()
    {
        base.OnEnable();
        
        UpdateSoulStonePanel(_isExist);
        Debug.Log("get soul stone panel on enable");
    }

    public void UpdateSoulStonePanel(bool isExist)
    {
        _isExist = isExist;
        if (isExist)
        {
            _heroData = HeroManager.instance.GetHeroByPetid(HeroMediator.currentHeroTplID);
        }
        else
        {
            _heroData = HeroManager.instance.GetAllHeroByPetid(HeroMediator.currentHeroTplID);
        }
        txtHeroName.text = _heroData.name;
        // Stones needed: birthSoulStone for an unowned hero, needSoulStone[star] below 5 stars,
        // and 0 at 5 stars or more. For example, star 2 reads needSoulStone[2].
        int needNum= _heroData.dynamicData == null ? _heroData.birthSoulStone : (_heroData.dynamicData.star < 5 ? _heroData.needSoulStone[_heroData.dynamicData.star] : 0);
        int haveNum=  ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID);
        // Red when the player holds fewer than needed, green otherwise.
        string haveNumColor=(needNum >haveNum) ?   "[FF0000]" : "[72ff00]";
       
        if (_heroData.dynamicData == null)
        {
            this.txtSoulStoneNum.text = string.Format("(" + haveNumColor+"{0}[-]/{1})", ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID),
                _heroData.birthSoulStone);
        }
        else if (_heroData.dynamicData != null)
        {
           // At 5 stars or more the count text is cleared.
           txtSoulStoneNum.text =_heroData.dynamicData.star < 5 ? 
                string.Format("(" + haveNumColor + "{0}[-]/{1})", ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID), _heroData.needSoulStone[_heroData.dynamicData.star]) : string.Empty;
        }

        UIUtil.SetChipSprite(pngHero, pngGrade, _heroData.icon, ItemManager.instance.GetGoodsEntity(_heroData.soulStoneTplID).quality);

        // The dungeon list comes from the goods entity keyed by the hero's template id, not by the
        // soul stone id.
        GoodsEntity entity = ItemManager.instance.GetGoodsEntity(_heroData.tplID);
        if (entity.dungeon.Length > 0)
        {
            // One row per dungeon entry; each row receives its stage id through UpdateItem.
            phalanx.Reset(entity.dungeon.Length, 1, entity.dungeon.Length);
            for (int i = 0; i < entity.dungeon.Length; i++)
            {
                Pool.GetComponent<GetSoulStoneItem>(phalanx.items[i]).UpdateItem(entity.dungeon[i]);
            }
        }else{
            show.gameObject.SetActive(true);
        }

    }
}
