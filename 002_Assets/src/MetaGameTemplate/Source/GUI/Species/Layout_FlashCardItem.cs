/*
 * MonoBehaviour holding an icon sprite and two effect objects for one card item.
 */
using UnityEngine;

public class Layout_FlashCardItem : MonoBehaviour
{
    public UISprite icon;
    public GameObject FlashCardFx;
    public GameObject showBuyCardFx;
}
