/*
 * Collects the notification names for the lottery, soul box and interstellar shop screens. The
 * constants are grouped by feature: lottery panels, the interstellar shop, and requests with their
 * follow-up actions. Every value is identical to its constant's name, so a note can be matched
 * either by the constant or by the literal string.
 */
using UnityEngine;

public class LotteryNotes 
{
    //新加抽奖需求 
    public const string SHOW_LOTTERY = "SHOW_LOTTERY";//显示抽奖
    public const string HIDE_LOTTERY = "HIDE_LOTTERY";//隐藏抽奖
    public const string UPDATE_LOTTERY = "UPDATE_LOTTERY";//更新抽奖
    public const string SHOW_LOTTERYGOODS = "SHOW_LOTTERYGOODS";//显示抽奖物品
    public const string HIDE_LOTTERYGOODS = "HIDE_LOTTERYGOODS";//隐藏抽奖物品
    public const string SHOW_SOULBOX = "SHOW_SOULBOX"; // 显示魂匣
    public const string HIDE_SOULBOX = "HIDE_SOULBOX"; // 影藏魂匣

    // 星际商店 
    public const string SHOW_INTERSTELLAR_LOTTERY = "SHOW_INTERSTELLAR_LOTTERY"; // 显示星际商店
    public const string HIDE_INTERSTELLAR_LOTTERY = "HIDE_INTERSTELLAR_LOTTERY"; // 关闭星际商店
    public const string UPDATE_INTERSTELLAR_LOTTERY = "UPDATE_INTERSTELLAR_LOTTERY"; // 更新星际商店
    public const string GET_INTERSTELLAR_LOTTERY_DATE = "GET_INTERSTELLAR_LOTTERY_DATE"; // 获取星际商店抽奖数据

    //异步通信
    public const string GET_LOTTERY_DATA = "GET_LOTTERY_DATA";//获取抽奖数据
    public const string BUY_LOTTERY_GOODS = "BUY_LOTTERY_GOODS";//购买抽奖物品
    public const string BUY_LOTTERY_GOODS_AGAIN = "BUY_LOTTERY_GOODS_AGAIN";//再次请求购买抽奖物品
    public const string SHOW_GOLD_LOTTERY = "SHOW_GOLD_LOTTERY";
    public const string CENTER_ON_CLICK_LOTTERY = "CENTER_ON_CLICK_LOTTERY";//点击物品滑动位置
}
