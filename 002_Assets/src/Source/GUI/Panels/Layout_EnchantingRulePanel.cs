/*
 * Layout_Panel subclass holding a close button and a UITextList for rule text.
 */
using UnityEngine;

public class Layout_EnchantingRulePanel : Layout_Panel
{
    public UIButton btnClose;
    public UITextList txtRule;
}
