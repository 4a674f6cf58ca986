/*
 * Serializable string key and value pair; nothing here enforces unique keys.
 */
using UnityEngine;

[System.Serializable]
public class PlatformDataOther
{
    public string key;
    public string value;
}
