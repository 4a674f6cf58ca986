/*
 * ScriptableObject asset holding shop keeper lines as ShopBossSpeakTplItem rows.
 */
using UnityEngine;

public class ShopBossSpeakTpl : ScriptableObject
{
    public ShopBossSpeakTplItem[] tpls;
}
