/*
 * Holds a battle panel's references and values: two background name strings, navigation and mode
 * buttons, a scroll view, an AsynPhalanx container and a highlight colour.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_BattlePanel : Layout_Panel {
	
	public string normalBackgroundStr;
	
	public string eliteBackgroundStr;
	
	public GameObject goArrow;
	
	public GameObject goFinger;
	
	public AsynPhalanx chaptersPhalanx;
	
	public UIScrollView scrollView;
	
	public UIButton btnRight;
	
	public UIButton btnLeft;
	
	public UIButton btnClose;
	
	public UIButton btnWebClose;
	
	public UIButton btnNormal;
	
	public UIButton btnElite;
	
	public UILabel labelTitle;
	
	public Color highLightColor;
	
	/// <summary>
	/// Declared as a list, so any number of background sprites can be assigned in the Inspector.
	/// </summary>
	public List<UISprite> backgroundSprite;
	
	public UISprite normalShining;
	
	public UISprite eliteShining;
	
	public GameObject goTitle;
	
	public float durationSeconds;
	
	public int durationWidth;
}
