/*
 * Defines a MonoBehaviour whose fields hold a current type and step, the end and hit flags, the
 * next type and step, and the sprites and labels to place. Two serializable classes go with it:
 * GUI_ToturialType pairs an id with a description, and GUI_ToturialData stores one step.
 * GUI_ToturialData repeats the component's step fields one for one and adds rotations, scales,
 * strings and area arrays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Logic;

public class GUI_Toturial : MonoBehaviour
{
	public GUI_ToturialType[] allType;
	
	
	public int type;
	
	public int step;
	
	public bool overToturialAtOpen;
	
	public bool overToturialAtClose;
	
	
	//在新手引导的时候是否可以点击其他节点
	public bool canHitOther;
	
	//关闭一个新手引导的时候是否点击其他地方会下一步
	//例如 淬炼大师的新手引导就是这个意思
	// (例如 开启查看属性的时候，那么点击属性面板会导致开启新的新手引导或者关闭新手引导)
	public bool canHitOtherContinue;
	
	public int nextType;
	
	public int nextStep;
	
	
	public UISprite imgHitRect;
	
	public UISprite imgMask;
	
	public UISprite imgPhoto;
	
	public UILabel txtContent;
	
	public UILabel txtName;

	public UISprite imgNameBG;
	
	public UISprite imgContentBG;
	
	public UISprite imgHand;

	public UISprite imgDir;
	
	/// <summary>
	/// Step entries edited in the Inspector; they stay in the order they were serialized, and
	/// nothing here rejects two entries with the same type and step.
	/// </summary>
	public List<GUI_ToturialData> toturialData; 
}

[Serializable]
public class GUI_ToturialType
{
	public int id;
	public string desc;
}

[Serializable]
public class GUI_ToturialData
{
	public int type;
	
	public int step;
	
	public bool overToturialAtOpen;
	
	public bool overToturialAtClose;
	
	public bool canHitOther;
	
	public bool canHitOtherContinue;
	
	public int nextType;
	
	public int nextStep;

	public float dirRotateZ;
	
	public float dirRotateW;

	/// <summary>
	/// Each area is a Vector2 array whose length this class does not fix, so code reading one must
	/// check its length before indexing.
	/// </summary>
	public Vector2[] dirArea;
	
	public Vector2[] hitRectArea;
	
	public Vector2[] maskArea;
	
	public string photo;
	
	public Vector3 photoScale;
	
	public Vector2[] photoArea;
	
	
	public string content;
	
	public Vector2[] contentArea;
	
	public string name;
	
	public Vector2[] nameArea;

	public Vector2[] nameBGArea;
	
	public string contentBG;
	
	public Vector3 contentBGScale;

	public Vector2[] contentBGArea;
	
	public Vector3 handRotation;
	
	public Vector2[] handArea;
	
	public List<GameObject> activeGameObjects;	
}
