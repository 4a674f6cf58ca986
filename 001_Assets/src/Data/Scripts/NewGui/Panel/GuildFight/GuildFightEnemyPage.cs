/*
 * Fills a page of enemy slots from server arrays, with one group of slots per promoting type. The
 * slot list is built lazily from child layouts found under the "Panel_" prefix, either by Start or
 * by the first UpdateContent, whichever runs first. Each call reverses the incoming array and
 * hands one entry to each slot in the group for its type. Slots with no entry get a blank record.
 */
using Game;
using UnityEngine;
using System;
using System.Collections.Generic;
using NetProtocol;
using PureMVC.Patterns;
using Basic;

public class GuildFightEnemyPage : MonoBehaviour
{
    List<GuildFightEnemyItem> _items;

    void Start()
    {
        // UpdateContent may already have built the list before Start runs.
        if (_items != null) { return; }

        List<Layout_GuildFightEnemyItem> childrens = UIUtil.GetChildrenByName<Layout_GuildFightEnemyItem>(gameObject, "Panel_", 1, 4);
        if (childrens == null) { return; }
        _items = new List<GuildFightEnemyItem>();
        for (int i = 0; i < childrens.Count; i++)
        {
            _items.Add(Pool.GetComponent<GuildFightEnemyItem>(childrens[i]));
        }
    }
    /**
     *@type,赋给每个item,以便点击时可以找到相同类型的数据
     */
    public void UpdateContent(GuildManager.GuildFightPromotingType type, EnemyPlayerInfo[] data)
    {
        if (_items == null)
        {
            List<Layout_GuildFightEnemyItem> childrens = UIUtil.GetChildrenByName<Layout_GuildFightEnemyItem>(gameObject, "Panel_", 1, 4);
            if (childrens == null) { return; }
            _items = new List<GuildFightEnemyItem>();
            for (int i = 0; i < childrens.Count; i++)
            {
                _items.Add(Pool.GetComponent<GuildFightEnemyItem>(childrens[i]));
            }
        }
        
        // Reverses the caller's array in place, so the last entry received goes to the first slot,
        // e.g. [a, b] puts b in slot 0.
        Array.Reverse(data);//由于新显示是在上方，需要将顺序反转

        switch (type)
        {
            case GuildManager.GuildFightPromotingType.GUILD_FIGHT_PROMOTING_TYPE_HEALTH:
                // Health entries fill only the first two slots.
                for (int i = 0; i < 2; i++)
                {
                    if (i < data.Length)
                    {
                        _items[i].EnemyItemInfo(type, data[i]);
                    }
                    else
                    {
                        // A blank record is drawn as the unavailable placeholder when its playerId
                        // is 0.
                        _items[i].EnemyItemInfo(type, new EnemyPlayerInfo());
                    }

                    _items[i].gameObject.SetActive(true);
                }
                break;
            case GuildManager.GuildFightPromotingType.GUILD_FIGHT_PROMOTING_TYPE_POWER:
                // Power entries fill slot 2 onward, offset by two, e.g. with one entry slot 2 gets
                // data[0] and slot 3 gets a blank record.
                for (int i = 2; i < _items.Count; i++)
                {
                    if (i - 2 < data.Length)
                    {
                        _items[i].EnemyItemInfo(type, data[i - 2]);
                    }
                    else
                    {
                        _items[i].EnemyItemInfo(type, new EnemyPlayerInfo());
                    }

                    _items[i].gameObject.SetActive(true);
                }
                break;
            case GuildManager.GuildFightPromotingType.GUILD_FIGHT_PROMOTING_TYPE_COMMON:
                // Common entries fill every slot from the first.
                for (int i = 0; i < _items.Count; i++)
                {
                    if (i < data.Length)
                    {
                        _items[i].EnemyItemInfo(type, data[i]);
                    }
                    else
                    {
                        _items[i].EnemyItemInfo(type, new EnemyPlayerInfo());
                    }

                    _items[i].gameObject.SetActive(true);
                }
                break;
            default:
                break;
        }
    }

}
