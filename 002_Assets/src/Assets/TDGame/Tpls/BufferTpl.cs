/*
 * Unity asset listing buffer types by name with an extra parameter string.
 */
using UnityEngine;

public class BufferTpl : ScriptableObject {
    public BufferTplItem[] tpls;
}

[System.Serializable]
public class BufferTplItem
{
    public string name;     //buffer类型
    public string param;    //额外参数
}
