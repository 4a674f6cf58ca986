using UnityEngine;

// Scrolls a background's texture; the battle stops it while a super pauses the field.
public class UVAnimCtrl : MonoBehaviour
{
    public bool isEnable = true;
}
