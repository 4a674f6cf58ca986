/*
 * Timed immunity marker on a hero that shows its FX while present. IsImunity answers for the three
 * basic types through flags and for extended types through extImunity, and IsSameWith compares
 * owners.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// 免疫盔甲
/// </summary>
public class ImunityArmor : HeroEffect
{
    /// <summary>
    /// 拥有者
    /// </summary>
    public Hero actor;

    /// <summary>
    /// 持续时间
    /// </summary>
    public float lifeTime = 2;

    /// <summary>
    /// 是否可以免疫魔法效果
    /// </summary>
    public bool isMagic = true;

    /// <summary>
    /// 死亡出发
    /// </summary>
    public bool isTriggerOnDie = false;

    /// <summary>
    /// 表演
    /// </summary>
    public GameObject fx;

    /// <summary>
    /// 是否可以免疫物理效果
    /// </summary>
    public bool isPhy = false;

    /// <summary>
    /// 是否可以免疫邪恶的无时间限制效果
    /// </summary>
    public bool isNoDuration = false;
    /// <summary>
    /// 拓展的免疫类型
    /// </summary>
    public ImunityTypeExt[] extImunity;

    protected override void _Start()
    {
        base._Start();

        // 添加表演
        AddPersistentFX(fx);

        // A lifeTime of zero or less keeps the armor until something else destroys it; the default
        // is 2 s.
        if (lifeTime > 0)
        {
            StartCoroutine(Wake());
        }
    }

    IEnumerator Wake()
    {
        // 睡眠，抵消自爆等效果
        yield return WaitForSuperAction.Do(this, lifeTime);
        // If the hero is dead when the time is up, the armor is left in place.
        if (mHero.state != HeroState.Dead)
        {
            MatchBehavior.Destroy(this);
        }
    }
    
    public bool IsImunity(ImunityType imunityType)
    {
        switch (imunityType)
        {
            case ImunityType.Magic:
                return isMagic;
            case ImunityType.Phy:
                return isPhy;
            case ImunityType.NoDuration:
              return isNoDuration;
        }
        // Any other ImunityType value counts as not immune.
        return false;
    }

    public bool IsImunity(ImunityTypeExt imunityType)
    {
        // A null extImunity means no extended immunities.
        if (extImunity != null)
        {
            return Array.Exists(extImunity, it => it == imunityType);
        }
        return false;
    } 

    public bool IsSameWith(ImunityArmor armor)
    {
        return actor == armor.actor;
    }
}
