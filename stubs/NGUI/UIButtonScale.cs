// Stand-in for NGUI 3.x (the UI kit, which can't be had here): scales a button on press; nothing is drawn, so it holds no state.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}
