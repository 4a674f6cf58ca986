using UnityEngine;

/// <summary>
/// 防御效果器
/// </summary>
public abstract class DefendEffect : HeroEffect
{
    /// <summary>
    /// 防御变化
    /// </summary>
    /// <param name="deltaHealth">即将变化的血量</param>
    /// <param name="attacker">攻击者</param>
    public abstract int Change(int deltaHealth, Hero attacker = null, bool isMagic = false);
}
