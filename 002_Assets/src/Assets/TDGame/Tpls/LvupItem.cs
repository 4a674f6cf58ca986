// 进阶需要的一种道具
[System.Serializable]
public class LvupItem
{
    /// <summary>
    /// Which item is needed; num below says how many of it.
    /// </summary>
    public int id;
    public int num;
}
