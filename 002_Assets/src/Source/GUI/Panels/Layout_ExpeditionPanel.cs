/*
 * Layout_Panel subclass holding close, shop, reset and rule buttons, reward and level button
 * lists, a MAX_LEVEL_NUM value, a remaining-count label, a current-turn object, fog objects and a
 * scroll view.
 */
using UnityEngine;
using System.Collections.Generic;
using Logic;

public class Layout_ExpeditionPanel : Layout_Panel
{
    public int MAX_LEVEL_NUM;
    public UIButton btnClose;
    public UIButton btnWebClose;
    public UIButton btnExpeditionShop;
    public UIButton btnResetExpedition;
    public UIButton btnCheckExpeditionRewardRule;
    public List<UIButton> btnReward;
    public List<UIButton> btnExpeditionLevel;
    public UILabel txtRemainedCount;
    public GameObject currentTurn;
    public List<GameObject> goFog; //这儿是迷雾
    public UIScrollView uiScroView;
}
