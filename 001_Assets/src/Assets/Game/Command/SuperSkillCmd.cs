/*
 * For a living hero, performs its super action when energy is full, after resetting the SimpleAI
 * timer; otherwise, if that action is a Qigong, calls its Excute instead.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SuperSkillCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        Hero hero = notification.Body as Hero;
        if(hero != null && hero.state != HeroState.dead)
        {
            HeroAction action = hero.actions.Find(a => a.isSuperAction);
            if (hero.energy >= hero.maxEnergy)
            {
                hero.GetComponent<SimpleAI>().time = 0.0f;
                action.Do();
            }
            else if (action is Qigong)
            {
                (action as Qigong).Excute();
            }
        }
    }
}
