// Stand-in for NGUI 3.x (the UI kit, which can't be had here): a sprite atlas; no art is loaded.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
