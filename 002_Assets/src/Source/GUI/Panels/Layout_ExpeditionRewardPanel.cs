/*
 * Layout_Panel subclass holding a single label, txtRewardMoney.
 */
using UnityEngine;

public class Layout_ExpeditionRewardPanel : Layout_Panel
{
    public UILabel txtRewardMoney;
}
