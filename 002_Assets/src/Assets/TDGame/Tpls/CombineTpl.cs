/*
 * Unity asset of combine entries, each an id with a list of equipment ids.
 */
using UnityEngine;

public class CombineTpl : ScriptableObject
{
    public CombineEntity[] tpls;
}

[System.Serializable]
public class CombineEntity
{
    public int id;
    public int[] equipments;
}
