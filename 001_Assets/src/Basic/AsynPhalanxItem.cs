using UnityEngine;

// A plain AsynPhalanx item that only holds its data (page dots and the like).
public class AsynPhalanxItem : MonoBehaviour, IAsynPhalanxItem<object>
{
    public object data { get; set; }
}
