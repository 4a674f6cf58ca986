/*
 * Resumes play: every hero's HeroAI is told to ExitOut, then every RoundEffect in allEffects is
 * told to GoOn.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class GoOnCmd : SimpleCommand 
{
    public override void Execute(INotification notification)
    {
        DotaProxy dotaProxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        Hero.allHeros.ForEach((h) => 
        {
            h.GetComponent<HeroAI>().ExitOut();
        });
        RoundEffect.allEffects.ForEach((e) => 
        {
            e.GoOn();    
        });
    }
}
