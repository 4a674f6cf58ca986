/*
 * ScriptableObject asset holding the diamond-to-stamina exchange table as rows.
 */
using UnityEngine;

public class PhyStrengthExchange : ScriptableObject
{
    public PhyStrengthExchangeItem[] tpls;
}
