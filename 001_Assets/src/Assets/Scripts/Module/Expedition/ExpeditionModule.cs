/*
 * Wires the expedition feature into the module's facade: _Start registers the mediator, the proxy
 * and the entry-fight command, and _Dispose removes the same three by name.
 */
using Basic.Managers.Helper;
using UnityEngine;

public class ExpeditionModule : BaseModule {
    public ExpeditionModule() : base(null) {

    }
    protected override void _Start() {
        facade.RegisterMediator(new ExpeditionMediator());
        facade.RegisterProxy(new ExpeditionProxy());
        facade.RegisterCommand(ExpeditionNote.ENGER_EXPEDITION_DOTA, typeof(EnterExpeditionFightCmd));
    }

    protected override void _Dispose() {
        facade.RemoveMediator(ExpeditionMediator.NAME);
        facade.RemoveProxy(ExpeditionProxy.NAME);
        facade.RemoveCommand(ExpeditionNote.ENGER_EXPEDITION_DOTA);
    }
}
