/*
 * Shield that absorbs attacks until its armor runs out, then explodes to damage nearby enemies and
 * removes itself. A second shield from the same actor on the same object adds its armor to the
 * first and is destroyed. A positive lifeTime schedules removal through WaitForSuperAction.Do.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 爆炸盔甲
/// </summary>
public class ExplosionArmor : DefendEffect
{
    /// <summary>
    /// 拥有者
    /// </summary>
    public Hero actor;
    /// <summary>
    /// 持续时间
    /// </summary>
    public float lifeTime = 0;
    /// <summary>
    /// 护盾厚度
    /// </summary>
    public int armor = 0;
    /// <summary>
    /// 伤害
    /// </summary>
    public int hurt = 0;
    /// <summary>
    /// 主体表演
    /// </summary>
    public GameObject armorFX;
    /// <summary>
    /// 爆炸表演
    /// </summary>
    public GameObject explosionFX;
    /// <summary>
    /// 伤害有效距离
    /// </summary>
    public float distance = 0;
    protected override void _Start()
    {
        base._Start();
        // 如果有则移除
        var armorList = new List<ExplosionArmor>(GetComponents<ExplosionArmor>());
        foreach (var armor in armorList)
        {
            // Inside the loop, armor is the local variable and this.armor is the new shield being
            // merged.
            if (armor != this && actor == armor.actor)
            {
                armor.armor += this.armor;
                MatchBehavior.Destroy(this);
                return;
            }
        }
 
        // 添加表演
        AddPersistentFX(armorFX);

        if (lifeTime > 0)
        {
            StartCoroutine(_Wake());
        }
    }

    IEnumerator _Wake()
    {
        // 睡眠，抵消自爆等效果
        yield return WaitForSuperAction.Do(this, lifeTime);
        MatchBehavior.Destroy(this);
    }

    public override int Change(int deltaHealth, Hero attacker = null, bool isMagic = false)
    {
        if (deltaHealth < 0 && attacker != null)
        {
            Occur();
            // 如果盾片能把伤害抵御
            if (armor > -deltaHealth)
            {
                armor += deltaHealth;
                deltaHealth = 0;
            }
            else
            {
                deltaHealth += armor;
                // 爆炸
                _Explosion();
                MatchBehavior.Destroy(this);
            }
        }
        return deltaHealth;
    }

    private void _Explosion()
    {
        // 创建爆炸表演
        mHero.AddHeroFX(explosionFX, EffectPos.FLOOR, null, true);
        // 伤害相应目标
        var hurtHeroList = Hero.allHeros.FindAll(h => h.teamID != mHero.teamID && distance >= Mathf.Abs(h.position.x - mHero.position.x) && h.state != HeroState.Dead);
        hurtHeroList.ForEach(h =>
        {
            h.health += hurt;
        });
    }
}
