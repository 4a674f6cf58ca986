using UnityEngine;
using DataTable;
using System.Collections.Generic;
using System;

/// <summary>
/// Field initializers such as canHitOtherArea = true only apply to instances made with new; values
/// stored in a scene or prefab replace them. Every new Vector2() and new Vector3() here starts at
/// zero.
/// </summary>
[Serializable]
public class ToturialData
{
    /// <summary>
    /// Layout_BattleToturial repeats turnID and appearTime on the panel itself.
    /// </summary>
    public int turnID;
    //显示的时机
    public AppearTime appearTime;
    // the Id of Toturial
    public ToturialType type;
    // the Id of step.
    public int step;
    // is over the current Toturial when Open.
    public bool overToturialAtOpen;
    // is over the current Toturial when Close.
    public bool overToturialAtClose;
    // is hited this panel the toturial will be closed.
    public bool canHitEveryThingToContinue;
    // is hitd this panel,  which new toturial will be run.
    public ToturialType nextType;
    // is hitd this panel,  which new toturial step will be run.
    public int nextStep;
    // Is open alpha layout.
    public bool maskEnable;
    // maskPosition in x, maskPosition in y, maskPosition in z, leave number is always 0.
    public Vector3 maskPosition = new Vector3();
    // Is open hited anything.
    public bool canHitOtherArea = true;
    // maskArea in width, maskArea in height.
    public Vector2 maskArea = new Vector2();
    // hitArea in width, hitArea in height.
    public Vector2 hitArea = new Vector2();
    // the content string Id in language.txt. 
    public string content;
    // content position in x , content position in y, content position in z, leave number is always 0.
    public Vector3 contentPosition = new Vector3();
    // content area in width, content area in height.
    public Vector2 contentArea = new Vector2();
    // the name string Id in language.txt. 
    public string name;
    // name position in x , name position in y, name position in z, leave number is always 0.
    public Vector3 namePosition = new Vector3();
    public bool isNameShow;
    // name position in x , name position in y, name position in z, leave number is always 0.
    public Vector3 nameBgPosition = new Vector3();
    //名字的显示
    public bool isNameBgShow;
    //气泡的图片
    public string contentBg;
    // content name position in x , content position in y, content position in z, leave number is always 0.
    public Vector3 imgContentPosition = new Vector3();
    // imgContent rotation in x , imgContent rotation in y, imgContent rotation in z, leave number is always 0.
    public Vector3 imgContentRotation = new Vector3();
    // imgContent area in width, imgContent area in height.
    public Vector2 imgContentArea = new Vector2();
    // photo res name. ex."asdasdasd".
    public string photo;
    // photo position in x, photo position in y, photo position in z, leave number is always 0.
    public Vector3 photoPosition = new Vector3();
    // photo Scale in x, photo Scale in y, photo Scale in z, leave number is always 1.
    public Vector3 photoScale = new Vector3();
    // photo area in width, photo area in height.
    public Vector2 photoArea = new Vector2();

    // is hand circle on screen.
    public bool handEnable;
    /// <summary>
    /// Both start at (0,0,0), because new Vector3() sets every component to zero.
    /// </summary>
    public Vector3 handPosition = new Vector3();
    public Vector3 handRotation = new Vector3();
    /// <summary>
    /// how to calculate
    /// </summary>
    public bool isAccossToturialEnable;
    /// <summary>
    /// The anchor flag, side and two offsets form one set. handAnchorSide is a plain int with no
    /// range check here.
    /// </summary>
    public bool isHandAnchorEnable;
    public int handAnchorSide;
    public Vector2 handRelativeOffset;
    public Vector2 handPixelOffset;

    /// <summary>
    /// The same four-field set as the hand anchor, applied to the mask.
    /// </summary>
    public bool isMaskAnchorEnable;
    public int maskAnchorSide;
    public Vector2 maskRelativeOffset;
    public Vector2 maskPixelOffset;
}

/// <summary>
/// These panel-level flow fields repeat ones carried by each ToturialData entry, and nothing here
/// keeps the copies in step.
/// </summary>
public class Layout_BaseToturial : Layout_Panel
{
    // the current Id of step.
    public int step;
    
    // is over the current Toturial when Open.
    public bool overToturialAtOpen;
    
    // is over the current Toturial when Close.
    public bool overToturialAtClose;
    
    //在新手引导的时候是否可以点击其他节点。
    public bool canHitOtherArea;

    //关闭一个新手引导的时候是否点击其他地方会下一步
    public int nextStep;

    //点击任何地方继续
    public bool canHitEveryThingToContinue;

    public int hitWidth;

    public UISprite imgMask;
	
	public UISprite imgPhoto;
	
	public UILabel txtContent;
	
	public UILabel txtName;
	
	public UISprite imgNameBg;

	public UISprite imgContent;
	
	public UISprite imgHand;

    /// <summary>
    /// A serialized list, so it is empty rather than null when nothing is set.
    /// </summary>
    public List<ToturialData> toturialData;
}
