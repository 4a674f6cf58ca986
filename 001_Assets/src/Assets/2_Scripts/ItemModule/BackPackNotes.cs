/*
 * Names for the backpack notifications. Other files use the same strings as literals, so each
 * value here must match those literals exactly, including case.
 */
using UnityEngine;

/// <summary>
/// Holds only constants, with no behaviour.
/// </summary>
public class BackPackNotes
{
    public const string SHOW_BACKPACK = "SHOW_BACKPACK";
    public const string HIDE_BACKPACK = "HIDE_BACKPACK";

    public const string GET_ITEM_INFO = "get_item_info";
    public const string RE_GET_ITEM_INFO = "re_get_item_info";

    public const string EXPANSION_BACKPACK_ITEM = "expansion_backpack_item"; 
    public const string UPDATE_SLOT = "UPDATE_SLOT";
    /// <summary>
    /// This value is also the command name registered in BackPackModule and handled by BackPackCmd.
    /// </summary>
    public const string SELL_GOODS = "sell_goods";
    /// <summary>
    /// The mediator opens the sell panel for this name; the body is a goods id boxed as int.
    /// </summary>
    public const string PRE_SELL_GOODS = "pre_sell_goods";
    public const string CLOSE_SELL_GOODS_PANEL = "CLOSE_SELL_GOODS_PANEL";

    /// <summary>
    /// Sent by the proxy after a successful sell reply; the mediator closes the sell panel in
    /// response.
    /// </summary>
    public const string SELL_GOODS_SUCCESS = "SELL_GOODS_SUCCESS";

    public const string BACKPACK_CHANGE = "backpack_change";

    public const string RE_BACKPACK_CHANGE = "re_backpack_change";

    /// <summary>
    /// Registered as a command, but BackPackCmd has no case for it.
    /// </summary>
    public const string ARRANGE_BACKPACK = "arrange_backpack";
    public const string RE_ARRANGE_BACKPACK = "re_arrange_backpack";

    /// <summary>
    /// The body is an int[] holding heroId, goodsId and count.
    /// </summary>
    public const string USE_GOODS = "use_goods";

    public const string BACKPACK_SHOW_USE_PANEL = "BACKPACK_SHOW_USE_PANEL";

    /// <summary>
    /// These four drive the box lottery panel in the mediator; SHOW_BOX_LOTTERY_STATE is sent by
    /// the proxy once a box result matches a lottery item.
    /// </summary>
    public const string SHOW_BOX_LOTTERY_PANEL = "SHOW_BOX_LOTTERY_PANEL";
    public const string HIDE_BOX_LOTTERY_PANEL = "HIDE_BOX_LOTTERY_PANEL";
    public const string UPDATE_BOX_LOTTERY_PANEL = "UPDATE_BOX_LOTTERY_PANEL";
    public const string SHOW_BOX_LOTTERY_STATE = "SHOW_BOX_LOTTERY_STATE";

    public const string EQUIPMENT_GOODS = "equipment_goods";
    public const string RE_EQUIPMENT_GOODS = "re_equipment_goods";

    public const string UNLOAD_EQUIPMENT = "unload_equipment";
    public const string RE_UNLOAD_EQUIPMENT = "re_unload_equipment";

    /// <summary>
    /// Sent by the proxy whenever ItemManager raises "UPDATE_BACKPACK"; it refreshes the open
    /// backpack and tips panels.
    /// </summary>
    public const string BACKPACK_UPDATE = "BACKPACK_UPDATE";
    public const string BACKPACK_SLOT_UPDATE = "BACKPACK_SLOT_UPDATE";

    /// <summary>
    /// The body is the clicked ItemGoods.
    /// </summary>
    public const string BACKPACK_CLICKED_SLOT = "BACKPACK_CLICKED_SLOT";

    public const string BACKPACK_SHOW_GOODS_DETAILS_PREVIEW_PANEL = "BACKPACK_SHOW_GOODS_DETAILS_PREVIEW_PANEL";
    public const string BACKPACK_HIDE_GOODS_DETAILS_PREVIEW_PANEL = "BACKPACK_HIDE_GOODS_DETAILS_PREVIEW_PANEL";
    public const string BACKPACK_SHOW_GOODS_DETAILS_PANEL = "BACKPACK_SHOW_GOODS_DETAILS_PANEL";

    public const string BACKPACK_HIDE_GOODS_TIPS_PANEL = "BACKPACK_HIDE_GOODS_TIPS_PANEL";

    public const string BACKPACK_SHOW_CHOSE_HERO_PANEL = "BACKPACK_SHOW_CHOSE_HERO_PANEL";

    public const string BACKPACK_HIDE_CHOSE_HERO_PANEL = "BACKPACK_HIDE_CHOSE_HERO_PANEL";

    public const string JUMP_TO_STRENGTH = "JUMP_TO_STRENGTH";

    public const string SHOW_GOODS_FROM_PANEL = "SHOW_GOODS_FROM_PANEL";
}
