// 功能开放的限制: name 是 PlayerManager 中对应的限制名 (如 showGuildLevel), level 是需要的等级
[System.Serializable]
public class OpenLimitTplItem
{
    /// <summary>
    /// Unity saves these fields by name; a renamed field reads empty.
    /// </summary>
    public string name;
    public int level;
}
