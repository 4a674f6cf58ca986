/*
 * MonoBehaviour holding one effect object reference, flashCardFx, set in the Inspector.
 */
using UnityEngine;

public class Layout_FlashCard : MonoBehaviour
{
    public GameObject flashCardFx;
}
