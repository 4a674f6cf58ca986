// 布阵保存的队伍种类: 远征的镜像队伍 (只上够等级的英雄)
public enum FormationType
{
    Mirror = 3,
}
