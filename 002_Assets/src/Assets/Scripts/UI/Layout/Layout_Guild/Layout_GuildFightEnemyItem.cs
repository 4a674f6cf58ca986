/*
 * Layout for one enemy entry in a guild fight: health, power and resource sliders with their
 * labels, name, level, attack button, buff display, icon and panel root. It also keeps tweens and
 * animations for fight effects, a rejoin object, a content root and a separate background object.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_GuildFightEnemyItem : MonoBehaviour
{
	public UISlider healthFlag;
	public UISlider powerSlider;
	public UISlider resSlider;
	public UILabel labelHealth;
	public UILabel labelPower;
	public UILabel labelRes;
	public UILabel playerName;
	public UILabel level;
	public UIButton offeniveBtn;
	public UISprite bg;
	public UISprite spriteBuff;
	public UILabel labelBuff;
	public UISprite spriteIcon;
	/// <summary>
	/// The buff display has both a sprite and label and this list of effect objects.
	/// </summary>
	public List<GameObject> buffEffects;
	public UILabel labelRecovering;
	public GameObject goPanel;
	
	// for fight efeects
	public TweenPosition tpDumyUpBeforeTouch;
	public TweenPosition tpDumyUp;
	public TweenPosition tpDumyDown;
	public TweenPosition tpDumyBack;
	public TweenPosition tpDumyDown1;
	public TweenPosition tpDumyBack1;
	public TweenPosition tpSelfUp;
	public Animation bloodAnimation;
	public Animation fightAnimation;
	public GameObject goRejoin;
    public GameObject content;
	
	public GameObject bgWhenUnable;
}
