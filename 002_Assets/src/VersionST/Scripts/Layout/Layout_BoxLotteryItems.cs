/*
 * MonoBehaviour holding a number label and frame, icon, part and nonius sprites.
 */
using UnityEngine;

public class Layout_BoxLotteryItems : MonoBehaviour {

    public UILabel txtNum;
    public UISprite imgFrame;
    public UISprite imgIcon;
    public UISprite imgPart;
    public UISprite imgNonius;

}
