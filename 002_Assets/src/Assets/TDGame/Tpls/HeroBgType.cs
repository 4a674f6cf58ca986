// 英雄背景的种类, 值即英雄背景表的 BG 列
public enum HeroBgType
{
}
