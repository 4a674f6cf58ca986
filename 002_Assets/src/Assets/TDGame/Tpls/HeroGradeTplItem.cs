/*
 * Serializable row for one hero template at one grade: base attributes and combat stats as plain
 * ints, plus six equipment slot ids. It holds no logic.
 */
using UnityEngine;

[System.Serializable]
public class HeroGradeTplItem
{
    public int tplID;
    public int grade;
    public int baseStrength;
    public int baseIntelligence;
    public int baseAgility;
    public int baseMaxHealth;
    public int baseMaxEnergy;
    public int baseAttack;
    public int baseDefense;
    public int baseMagic;
    public int baseAntiMagic;
    public int basePhyCrit;
    public int baseMagicCrit;
    public int baseHpSpeed;
    public int baseMpSpeed;
    public int basePhyPen;
    public int baseMagicPen;
    public int baseVampire;
    public int baseCure;
    public int baseDodge;
    public int baseEnergyCostDec;
    public int baseAttackDistance;
    public int baseAttackSpeed;
    public int baseMoveSpeed;

    /// <summary>
    /// The slots are six separate fields rather than an array, so adding a slot means adding
    /// another field.
    /// </summary>
    public int equip_1;
    public int equip_2;
    public int equip_3;
    public int equip_4;
    public int equip_5;
    public int equip_6;
}
