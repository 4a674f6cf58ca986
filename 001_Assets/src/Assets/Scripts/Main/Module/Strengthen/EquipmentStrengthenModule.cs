/*
 * Module that registers EquipmentStrengthenMediator when it starts and removes it by that
 * mediator's NAME when disposed.
 */
using Basic.Managers.Helper;

// 装备锻造: 装备面板 (ForgingPanel) 和锻造面板 (ForgingPanelReal), 由加载面板一直开着
public class EquipmentStrengthenModule : BaseModule
{
    public EquipmentStrengthenModule() : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterMediator(new EquipmentStrengthenMediator());
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(EquipmentStrengthenMediator.NAME);
    }
}
