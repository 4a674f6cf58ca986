// VIP说明
[System.Serializable]
public class VIPIntroduction
{
    /// <summary>
    /// The VIP description text this row carries.
    /// </summary>
    public string Vip_Introduction;
}
