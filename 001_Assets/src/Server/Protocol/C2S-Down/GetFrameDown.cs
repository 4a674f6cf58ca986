namespace NetProtocol
{
    // 13112 战队边框: 当前使用的边框 (物品id)
    public class GetFrameDown
    {
        public int playerIconFrame;
    }
}
