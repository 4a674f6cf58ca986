/*
 * ScriptableObject asset holding VIP description rows as VIPIntroduction entries.
 */
using UnityEngine;

public class VIPIntroductionTpl : ScriptableObject
{
    public VIPIntroduction[] tpls;
}
