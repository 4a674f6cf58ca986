/*
 * Advances DotaProxy to the next order, except while the match has isQtePause set or while any
 * living hero of the player's own side stands left of half of BATTLE_WIDTH.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class NextOrderCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        DotaProxy mDotaProxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        if (MatchManager.instance.match.isQtePause)
        {
            return;
        }
            
        bool leftHasHero = Hero.allHeros.Exists(h => h.isRealMine && h.state != HeroState.dead && h.position.x < GameConfig.BATTLE_WIDTH / 2);
        if (leftHasHero)
        {
            return;
        }
        mDotaProxy.NextOrder();
    }
}
