/*
 * Unity asset pairing each equipment color type byte with a byte array.
 */
using UnityEngine;

public class ColorTpl : ScriptableObject
{
    public EquipColor[] tpls;
}

[System.Serializable]
public class EquipColor
{
    public byte colorType;
    public byte[] color;
}
