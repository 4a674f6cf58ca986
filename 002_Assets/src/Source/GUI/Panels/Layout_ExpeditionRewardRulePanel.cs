/*
 * Layout_Panel subclass holding a UITextList for rules and a close button.
 */
using UnityEngine;

public class Layout_ExpeditionRewardRulePanel : Layout_Panel
{
    public UITextList txtRule;
    public UIButton btnClose;
}
