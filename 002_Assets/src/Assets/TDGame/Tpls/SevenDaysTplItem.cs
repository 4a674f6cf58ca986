// 七日活动: 第几天可选的翻牌
[System.Serializable]
public class SevenDaysTplItem
{
    /// <summary>
    /// Day number of the event; flashCardIds are that day's cards.
    /// </summary>
    public int id;
    public int[] flashCardIds;
}
