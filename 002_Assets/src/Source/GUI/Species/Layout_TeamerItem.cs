/*
 * MonoBehaviour holding a single float, moveTime, set in the Inspector.
 */
using UnityEngine;

public class Layout_TeamerItem : MonoBehaviour
{
    public float moveTime;
}
