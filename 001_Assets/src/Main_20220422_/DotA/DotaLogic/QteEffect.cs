using UnityEngine;

// The QTE's hit: the damage formula of a skill, its base attack the QTE table's hurt for the fight's kind,
// configured by the Layout_QteEffect of the QTE's effect prefab (the class's defaults when it has none).
public class QteEffect
{
    private Layout_QteEffect _layout;

    public QteEffect(string fxName)
    {
        GameObject prefab = Pool.GetPrefab(string.IsNullOrEmpty(fxName) ? "FX_qte" : fxName);
        _layout = prefab.GetComponent<Layout_QteEffect>();
        if (_layout == null)
        {
            _layout = prefab.AddComponent<Layout_QteEffect>();
        }
    }

    // The hurt dealt to target by the hero whose super opened the QTE.
    public int Apply(Hero hero, Hero target, int hurt)
    {
        int levelIndex = Mathf.Max(0, hero.dynamicData.level - 1);
        float coefficient = (_layout.baseModulus + _layout.modulusByLv * levelIndex) / 10000f;
        float defense = _layout.isMagic ? Mathf.Max(0, target.antiMagic - hero.magicPen) : Mathf.Max(0, target.defense - hero.phyPen);
        int damage = (int)((hurt + _layout.baseAttachAttack + levelIndex * _layout.attachAttackByLv) * (1 - defense / (defense + hero.dynamicData.level * 2 + 6.7f)) * coefficient);
        if (damage > target.maxHealth * _layout.animationPossible / 100 && target.health > damage)
        {
            target.SetAnimation(HeroAnimation.Hurt, false);
        }
        target.health -= damage;
        if (target.health <= 0)
        {
            hero.energy += _layout.killEnergyInc;
        }
        return damage;
    }
}
