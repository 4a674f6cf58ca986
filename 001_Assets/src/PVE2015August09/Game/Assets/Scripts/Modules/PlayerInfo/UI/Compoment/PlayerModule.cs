/*
 * Registers the player mediator and proxy when the module starts, and removes both by their NAME
 * values when it is disposed.
 */
using Basic.Managers;
using Basic.Managers.Helper;

/// <summary>
/// 玩家信息
/// </summary>
public class PlayerModule : BaseModule
{
    public PlayerModule()
        : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterMediator(new PlayerMediator());
        facade.RegisterProxy(new PlayerProxy());
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(PlayerMediator.NAME);
        facade.RemoveProxy(PlayerProxy.NAME);
    }
}
