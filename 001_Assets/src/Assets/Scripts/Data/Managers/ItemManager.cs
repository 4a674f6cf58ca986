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
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<GoodsArray[]>>(PackageType.GET_ITEM_INFO, _OnGetItemInfo);
        ProtocolManager.RemoveListener<PtAction<GoodsArray[]>>(PackageType.BACKPACK_CHANGE, _OnBackpackChange);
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
