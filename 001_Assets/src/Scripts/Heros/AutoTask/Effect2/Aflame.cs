/*
 * Sets a target on fire unless it is immune to the hit's damage type. Every ImunityArmor on the
 * target is asked about magical or physical immunity. An immune target only gets a floating
 * message. Otherwise an OnFire effect is added and set up with level-scaled damage and with timing
 * taken from the layout.
 */
using System.Collections.Generic;
using UnityEngine;



public class Aflame : HitEffect
{
    private Layout_Aflame _mLayout;
    private Layout_Aflame _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_Aflame;
            }
            return _mLayout;
        }
    }

    public int baseDamage
    {
        get { return _layout.baseDamage; }
    }

    public int damageByLv
    {
        get { return _layout.damageByLv; }
    }

    public int interval
    {
        get { return _layout.interval; }
    }

    public int time
    {
        get { return _layout.time; }
    }

    public EffectPos fxPos
    {
        get { return _layout.fxPos; }
    }

    public GameObject fx
    {
        get { return _layout.fx; }
    }

    public Color color
    {
        get { return _layout.color; }
    }

    public bool isMagic
    {
        get { return _layout.isMagic; }
    }

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        bool isImunity = false;

        ImunityType imunity = isMagic ? ImunityType.MagicalDamage : ImunityType.PhysicalDamage;

        List<ImunityArmor> armors = target.GetComponents<ImunityArmor>();
        foreach (var item in armors)
        {
            // Once one armor reports immunity, the || short-circuits and later armors are not
            // queried.
            isImunity = isImunity || item.IsImunity(imunity);
        }

        // Stays 0 on the immune path, where no effect is added.
        int value = 0;

        if (isImunity)
        {
             if (!MatchManager.instance.isQuickly)
                {
                    MatchManager.instance.PushFrameData(new FFloatText(target,
                        FloatTextType.Reduce, 
                        isMagic ? "floating_text_magic_imunity" : "floating_text_phy_imunity"));
                }
        }
        else
        {
            if (isMagic)
            {
                value = baseDamage + damageByLv * mHeroAction.levelIndex;
            }
            else
            {
                value = baseDamage + damageByLv * mHeroAction.levelIndex;
            }

            OnFire armor = target.AddEffect<OnFire>();
            // Discount is a percentage with integer truncation: base 20, damageByLv 5, levelIndex
            // 3 and discount 80 give 35 × 80 / 100 = 28.
            armor.damage = value * discount / 100;
            armor.fxPos = fxPos;
            // Layout times are in hundredths: time 250 becomes 2.5 and interval 50 becomes 0.5.
            armor.time = time * 0.01f;
            armor.interval = interval * 0.01f;
            armor.fx = fx;
            armor.color = color;
            // Records the action's owning hero as the source of the burn.
            armor.actor = mHero;

        }
    }


}
