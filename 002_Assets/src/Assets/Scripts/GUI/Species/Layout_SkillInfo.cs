/*
 * MonoBehaviour holding one skill row: name and level labels, an icon, an add button, a gold label
 * and sprite, a button background and a parent transform.
 */
using UnityEngine;

public class Layout_SkillInfo : MonoBehaviour
{
	public UILabel name;
	public UISprite imgItem;
	public UIButton add;
	public UILabel txtGold;
    public UILabel skilllevel;
    public UISprite imgGold;
    public UISprite bgbtn;
    public Transform parent;
}
