/*
 * Registers GuideMediator when the module starts and removes it on dispose. The static
 * IsToturialPassed asks that mediator, and returns true when the mediator isn't registered, so
 * every guide then counts as passed.
 */
using NetProtocol;
using PureMVC.Interfaces;

///<summary>
///引导模块
///依赖：GuideMediator
///</summary>
public class GuideModule : Basic.Managers.Helper.BaseModule
{
    #region Public Functions

    public GuideModule() : base(null) { }

    #endregion
    #region BaseModule Implements

    protected override void _Start()
    {
        facade.RegisterMediator(new GuideMediator());
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(GuideMediator.NAME);
    }

    public static bool IsToturialPassed(ToturialType type)
    {
        var guide = facade.RetrieveMediator(GuideMediator.NAME) as GuideMediator;
        if (guide != null)
            return guide.IsToturialPassed(type);
        else
            return true;
    }
    #endregion
}
