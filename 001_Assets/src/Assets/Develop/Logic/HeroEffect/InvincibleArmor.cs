/*
 * Defend effect that cancels incoming damage from an attacker by damage type, magic by default.
 */
using System.Collections.Generic;

/// <summary>
/// 无敌盔甲
/// </summary>
public class InvincibleArmor : DefendEffect
{
    /// <summary>
    /// 受到物理伤害无效
    /// </summary>
    public bool isPhyInvincible = false;
    /// <summary>
    /// 受到魔法伤害无效
    /// </summary>
    public bool isMagicInvincible = true;

    protected override void _Start()
    {
        base._Start();
        var armorList = new List<InvincibleArmor>(GetComponents<InvincibleArmor>());
        foreach (var armor in armorList)
        {
            // A newly started armor removes itself if any other InvincibleArmor is already on the
            // object, so the flags of the one already present win.
            if (armor != this)
            {
                MatchBehavior.Destroy(this);
                return;
            }
        }
    }

    public override int Change(int deltaHealth, Hero attacker = null, bool isMagic = false)
    {
        if (deltaHealth < 0 && attacker != null)
        {
            // && binds tighter, so magic damage checks isMagicInvincible and physical damage
            // checks isPhyInvincible. Heals and changes with no attacker pass through.
            if (isMagic && isMagicInvincible || !isMagic && isPhyInvincible)
            {
                deltaHealth = 0;
            }
        }
        return deltaHealth;
    }
}
