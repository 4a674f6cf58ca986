/*
 * Keeps the player's goods as ItemGoods built from server replies. A full item-info reply rebuilds
 * the list, a backpack change updates only the goods it names, and either one dispatches
 * UPDATE_BACKPACK. The forging helpers go through GetEquipmentGoodsId, which picks the goods id
 * for the hero's current grade index from the slot, and then test level, grade, materials and coin
 * against the goods and equipment tables. Forging results arrive as a success or a failure event.
 * Tables are read through TPLManager on every call, using linear searches.
 */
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
        // Starts empty; only server replies fill the list.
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
        // A missing row, or a colour with fewer than three channels, falls back to white.
        if (item == null || item.color == null || item.color.Length < 3)
        {
            return Color.white;
        }
        // Channels run from 0 to 255, so [255, 128, 0] gives (1, 0.5, 0, 1). A fourth value sets
        // alpha; without one the colour is opaque.
        return new Color(item.color[0] / 255f, item.color[1] / 255f, item.color[2] / 255f, item.color.Length > 3 ? item.color[3] / 255f : 1f);
    }

    public ItemGoods GetGoods(int goodsId)
    {
        // _Change keeps one entry per goods id, so the first match is the only one; the result is
        // null when the goods is not held.
        return _goods.Find(it => it.goodsId == goodsId);
    }

    public int GetGoodsNum(int goodsId)
    {
        ItemGoods item = GetGoods(goodsId);
        // Goods that are not held count as 0.
        return item == null ? 0 : item.num;
    }

    public List<ItemGoods> GetGoodsByType(ItemGoods.GoodsType type)
    {
        return _goods.FindAll(it => it.goodsType == type);
    }

    #region 锻造 (pos 为装备位置 0..5)
    // 英雄在当前品阶该位置要穿的装备, 没有时为 0
    public int GetEquipmentGoodsId(int heroTplId, int pos)
    {
        HeroData hero = HeroManager.instance.GetHeroByPetid(heroTplId);
        if (hero == null)
        {
            return 0;
        }
        // pos must be a valid slot index of hero.equips. baseEquipID is indexed by the grade
        // index.
        List<int> ids = hero.equips[pos].baseEquipID;
        int index = hero.dynamicData.gradeIndex;
        // A grade index past the end of the list yields 0: with 3 ids and gradeIndex 3 the result
        // is 0.
        return index < ids.Count ? ids[index] : 0;
    }

    public bool IfHasEquipment(int heroTplId, int pos)
    {
        int goodsId = GetEquipmentGoodsId(heroTplId, pos);
        // An id of 0 means there is no such equipment, so a missing hero or slot reads as not
        // having it.
        return goodsId != 0 && GetGoodsNum(goodsId) > 0;
    }

    public bool IsForgingLevelEnough(int heroTplId, int pos)
    {
        EquipTplItem tpl = HeroManager.instance.GetEquipTpl(GetEquipmentGoodsId(heroTplId, pos));
        // An id of 0, or one not in the equipment table, gives false before the hero is read.
        return tpl != null && HeroManager.instance.GetHeroByPetid(heroTplId).dynamicData.level >= tpl.forginglevel;
    }

    // 装备所属的品阶不高于英雄的品阶
    public bool IsForgingGradeEnough(int heroTplId, int pos)
    {
        HeroData hero = HeroManager.instance.GetHeroByPetid(heroTplId);
        int goodsId = GetEquipmentGoodsId(heroTplId, pos);
        // An equipment's grade is its position in the slot list plus one. At index 2 it needs a
        // hero grade of 3 or more.
        return goodsId != 0 && hero.equips[pos].baseEquipID.IndexOf(goodsId) + 1 <= hero.dynamicData.grade;
    }

    public bool IsForgingMaterialsEnough(int heroTplId, int pos)
    {
        return IsForgingMaterialsEnough(GetGoodsEntity(GetEquipmentGoodsId(heroTplId, pos)));
    }

    public bool IsForgingMaterialsEnough(GoodsEntity equipment)
    {
        // TrueForAll is true on an empty array, so IsForgingAble comes first: an equipment with no
        // materials counts as not enough. Each listed material must be held in at least its num.
        return IsForgingAble(equipment) && Array.TrueForAll(equipment.forgingMaterials, m => GetGoodsNum(m.goodsId) >= m.num);
    }

    // 能用材料锻造出来
    public bool IsForgingAble(GoodsEntity equipment)
    {
        return equipment != null && equipment.forgingMaterials != null && equipment.forgingMaterials.Length > 0;
    }

    public int GetForgingCost(GoodsEntity equipment)
    {
        // A missing equipment costs 0, so IsForgingCostEnough then only checks that a player
        // exists.
        return equipment == null ? 0 : equipment.forgingCost;
    }

    public bool IsForgingCostEnough(GoodsEntity equipment)
    {
        return PlayerManager.me != null && PlayerManager.me.playerCoin >= GetForgingCost(equipment);
    }

    // 用到该物品做材料的装备
    public List<int> GetCanForingEquipIds(int goodsId)
    {
        List<int> ids = new List<int>();
        foreach (GoodsEntity entity in TPLManager.instance.goodstplItems)
        {
            // Scans the whole goods table. Each equipment is added once, even if it lists the
            // material twice.
            if (entity.forgingMaterials != null && Array.Exists(entity.forgingMaterials, m => m.goodsId == goodsId))
            {
                ids.Add(entity.id);
            }
        }
        return ids;
    }
    #endregion

    private void _OnGetItemInfo(int errCode, GoodsArray[] down)
    {
        if (errCode != 0)
        {
            return;
        }
        // A full reply drops the old list before applying, so goods absent from the reply
        // disappear.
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
        // A null reply changes nothing but still dispatches UPDATE_BACKPACK.
        foreach (GoodsArray g in down ?? new GoodsArray[0])
        {
            ItemGoods item = GetGoods(g.goodsId);
            // A count of 0 removes the entry. For goods that were never held, item is null, so
            // Remove finds nothing.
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
            // The entry is filled from the server record, whether it is new or already existed.
            item.PackagingGoods(g);
        }
        EventManager.Dispatch(this, UPDATE_BACKPACK);
    }

    // 锻造的结果 (15534), 锻造界面等着
    private void _OnForgingEquipment(int errCode)
    {
        EventManager.Dispatch(this, errCode == 0 ? STRENGTHEN_EQUIPMENT_FORGING_SUCCESS : STRENGTHEN_EQUIPMENT_FORGING_FAILED);
    }
}
