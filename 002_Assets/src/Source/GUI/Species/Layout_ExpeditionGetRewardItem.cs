/*
 * MonoBehaviour holding one reward's icon, count label, background sprite and sotne sprite.
 */
using UnityEngine;

public class Layout_ExpeditionGetRewardItem : MonoBehaviour
{
    public UISprite pngReward;
    public UILabel txtRewardCount;
    public UISprite bgIocn;
    public UISprite sotne;
}
