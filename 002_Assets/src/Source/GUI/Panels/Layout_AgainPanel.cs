/*
 * Layout_Panel subclass with five buttons and two mirrored sides. Each side, marked by suffix 1 or
 * 2, has name and level labels, icon and win-or-lose sprites, a Phalanx and a parent object, with
 * two sprite names kept for win and loss.
 */
using UnityEngine;
using Logic;

public class Layout_AgainPanel : Layout_Panel
{
	public UIButton close;
	public UIButton again;
    public UIButton btnLookAgain;
    public UIButton btnFightDataRecord;
    public UIButton btnExitReplay;

	public UILabel name1;
	public UILabel level1;
	public UISprite imgItem1;
	public UISprite winOrLose1;
	
	public UILabel name2;
	public UILabel level2;
	public UISprite imgItem2;
	public UISprite winOrLose2;
    
	public Phalanx ph1;
	public Phalanx ph2;

    public string victorySpriteName;
    public string failedSpriteName;

    public GameObject goParent1;
    public GameObject goParent2;
}
