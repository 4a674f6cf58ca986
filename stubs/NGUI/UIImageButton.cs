// Stand-in for NGUI 3.x (the UI kit, which can't be had here): an image button; the game only reaches its object.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
}
