/*
 * MonoBehaviour holding one material slot: lackColor and enoughColor strings, a need-count label,
 * a target vector and object, a facadeAlpha value and three sprites.
 */
using UnityEngine;

public class Layout_StrengthenMaterialSlot : MonoBehaviour
{
    public string lackColor;
    public string enoughColor;
    public UILabel needNumLabel;
    public Vector3 vec3To;
    public GameObject goTo;

    public float facadeAlpha;

    public UISprite imgIcon;
    public UISprite imgPart;
    public UISprite imgBG;
}
