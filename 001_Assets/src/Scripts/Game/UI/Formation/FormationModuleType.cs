// 布阵的场合 (MutualFormation.type): 副本, 竞技场防守阵容
public enum FormationModuleType
{
    PVE = 1,
    PVP = 2,
}
