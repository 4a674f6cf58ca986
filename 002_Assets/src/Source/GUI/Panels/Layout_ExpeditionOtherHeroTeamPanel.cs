/*
 * Layout_Panel subclass holding fight and close buttons, guild name, player name and level labels,
 * a Phalanx and a player icon.
 */
using UnityEngine;
using Logic;

public class Layout_ExpeditionOtherHeroTeamPanel : Layout_Panel
{
    public UIButton btnFight;
    public UIButton btnClose;
    public UILabel txtGuildName;
    public UILabel txtPlayerName;
    public UILabel txtPlayerLevel;
    public Phalanx phalanx;

    public UISprite pngPlayerIcon;
}
