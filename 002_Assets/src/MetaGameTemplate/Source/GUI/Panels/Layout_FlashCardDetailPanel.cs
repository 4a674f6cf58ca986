/*
 * Layout_Panel subclass holding a single button, btnCard, set in the Inspector.
 */
using Logic;
using UnityEngine;

public class Layout_FlashCardDetailPanel : Layout_Panel
{
    public UIButton btnCard;
}
