using System;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using UnityEngine;

// The backpack: the goods the player has (15510, changed by 15140), the goods table and the grade colours.
public class ItemManager : IManager
{
    public const string UPDATE_BACKPACK = "UPDATE_BACKPACK";
    public const string STRENGTHEN_EQUIPMENT_FORGING_SUCCESS = "STRENGTHEN_EQUIPMENT_FORGING_SUCCESS";
    public const string STRENGTHEN_EQUIPMENT_FORGING_FAILED = "STRENGTHEN_EQUIPMENT_FORGING_FAILED";

    private static ItemManager _instance = new ItemManager();
    public static ItemManager instance { get { return _instance; } }

    private List<ItemGoods> _goods = new List<ItemGoods>();

    public int curEquipPos;     //正在锻造的装备位置

    public List<ItemGoods> goods
    {
        get { return _goods; }
    }

    public void Init()
    {
        _goods = new List<ItemGoods>();
        ProtocolManager.AddListener<PtAction<GoodsArray[]>>(PackageType.GET_ITEM_INFO, _OnGetItemInfo);
        ProtocolManager.AddListener<PtAction<GoodsArray[]>>(PackageType.BACKPACK_CHANGE, _OnBackpackChange);
        ProtocolManager.AddListener(PackageType.FORGING_EQUIPMENT, _OnForgingEquipment);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<GoodsArray[]>>(PackageType.GET_ITEM_INFO, _OnGetItemInfo);
        ProtocolManager.RemoveListener<PtAction<GoodsArray[]>>(PackageType.BACKPACK_CHANGE, _OnBackpackChange);
        ProtocolManager.RemoveListener(PackageType.FORGING_EQUIPMENT, _OnForgingEquipment);
        _goods.Clear();
    }

    public GoodsEntity GetGoodsEntity(int id)
    {
        return Array.Find(TPLManager.instance.goodstplItems, it => it.id == id);
    }

    // 品质的颜色 (颜色表 client_data_color); 没有配置时为白色
    public Color GetGradeColor(int quality)
    {
        EquipColor item = Array.Find(TPLManager.instance.colorTplItems, it => it.colorType == quality);
        if (item == null || item.color == null || item.color.Length < 3)
        {
            return Color.white;
        }
        return new Color(item.color[0] / 255f, item.color[1] / 255f, item.color[2] / 255f, item.color.Length > 3 ? item.color[3] / 255f : 1f);
    }

    public ItemGoods GetGoods(int goodsId)
    {
        return _goods.Find(it => it.goodsId == goodsId);
    }

    public int GetGoodsNum(int goodsId)
    {
        ItemGoods item = GetGoods(goodsId);
        return item == null ? 0 : item.num;
    }

    public List<ItemGoods> GetGoodsByType(ItemGoods.GoodsType type)
    {
        return _goods.FindAll(it => it.goodsType == type);
    }

    #region 装备与锻造
    // 英雄在该位置 (0 起) 当前品阶需要的装备id
    public int GetEquipmentGoodsId(int heroId, int pos)
    {
        HeroData hero = HeroManager.instance.GetHeroByPetid(heroId);
        return hero == null ? 0 : hero.equips[pos].baseEquipID[hero.dynamicData.gradeIndex];
    }

    public bool IfHasEquipment(int heroId, int pos)
    {
        return GetGoodsNum(GetEquipmentGoodsId(heroId, pos)) > 0;
    }

    public bool IsForgingLevelEnough(int heroId, int pos)
    {
        HeroData hero = HeroManager.instance.GetHeroByPetid(heroId);
        EquipTplItem tpl = HeroManager.instance.GetEquipTpl(GetEquipmentGoodsId(heroId, pos));
        return hero != null && tpl != null && hero.dynamicData.level >= tpl.forginglevel;
    }

    // 该位置的装备还没跟上英雄的品阶
    public bool IsForgingGradeEnough(int heroId, int pos)
    {
        HeroData hero = HeroManager.instance.GetHeroByPetid(heroId);
        return hero != null && hero.equips[pos].dynamicData != null && hero.dynamicData.grade > hero.equips[pos].dynamicData.grade;
    }

    public bool IsForgingMaterialsEnough(int heroId, int pos)
    {
        return IsForgingMaterialsEnough(GetGoodsEntity(GetEquipmentGoodsId(heroId, pos)));
    }

    public bool IsForgingMaterialsEnough(GoodsEntity entity)
    {
        if (!IsForgingAble(entity))
        {
            return false;
        }
        return Array.TrueForAll(entity.forgingMaterials, m => GetGoodsNum(m.goodsId) >= m.num);
    }

    // 有锻造材料的物品才能锻造
    public bool IsForgingAble(GoodsEntity entity)
    {
        return entity != null && entity.forgingMaterials != null && entity.forgingMaterials.Length > 0;
    }

    public int GetForgingCost(GoodsEntity entity)
    {
        return entity == null ? 0 : entity.forgingCost;
    }

    public bool IsForgingCostEnough(GoodsEntity entity)
    {
        return PlayerManager.me != null && PlayerManager.me.playerCoin >= GetForgingCost(entity);
    }

    // 以该物品为锻造材料的装备
    public List<int> GetCanForingEquipIds(int goodsId)
    {
        List<int> ids = new List<int>();
        foreach (GoodsEntity entity in TPLManager.instance.goodstplItems)
        {
            if (IsForgingAble(entity) && Array.Exists(entity.forgingMaterials, m => m.goodsId == goodsId))
            {
                ids.Add(entity.id);
            }
        }
        return ids;
    }

    private void _OnForgingEquipment(int errCode)
    {
        EventManager.Dispatch(this, errCode == 0 ? STRENGTHEN_EQUIPMENT_FORGING_SUCCESS : STRENGTHEN_EQUIPMENT_FORGING_FAILED);
    }
    #endregion

    private void _OnGetItemInfo(int errCode, GoodsArray[] down)
    {
        if (errCode != 0)
        {
            return;
        }
        _goods = new List<ItemGoods>();
        _Change(down);
    }

    private void _OnBackpackChange(int errCode, GoodsArray[] down)
    {
        if (errCode == 0)
        {
            _Change(down);
        }
    }

    // 每种物品变为新的数量
    private void _Change(GoodsArray[] down)
    {
        foreach (GoodsArray g in down ?? new GoodsArray[0])
        {
            ItemGoods item = GetGoods(g.goodsId);
            if (g.goodsNum == 0)
            {
                _goods.Remove(item);
                continue;
            }
            if (item == null)
            {
                item = new ItemGoods();
                _goods.Add(item);
            }
            item.PackagingGoods(g);
        }
        EventManager.Dispatch(this, UPDATE_BACKPACK);
    }
}
