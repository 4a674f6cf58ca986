/*
 * Guild hall panel layout: labels for the guild's name, id, members, wins, chairman, power and
 * rank; buttons for the member, applicant and rank lists and for changing the chairman; an applied
 * flag sprite; and an editor label, input and edit button.
 */
using UnityEngine;

public class Layout_GuildHallPanel : Layout_Panel
{
    public UIButton btnClose;
    public UIButton btnWebClose;
	
    public UILabel guildName;
    public UILabel guildId;
    public UILabel guildMember;
	public UILabel winning;
    public UILabel chairman;
    public UILabel fightingPower;
	public UILabel editor;
	public UIButton editorBtn;
	public UIButton memberListBtn;
	public UIButton applierListBtn;
	public UISprite appliedFlagSprite;
	public UIButton changeChirm;
	public UILabel rankLabel;
	public UIButton rankListBtn;
	public UIInput inputEditor;
	public UIButton editBtn;
	public UILabel editBtnLabel;
}
