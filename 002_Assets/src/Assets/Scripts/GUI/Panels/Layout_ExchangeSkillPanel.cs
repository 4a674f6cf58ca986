/*
 * Layout_Panel subclass holding back and buy buttons plus two labels, text and ok.
 */
using Logic;
using UnityEngine;

public class Layout_ExchangeSkillPanel : Layout_Panel
{
    public UIButton btnBack;
    public UIButton btnBuy;
    public UILabel text;
    public UILabel ok;
}
