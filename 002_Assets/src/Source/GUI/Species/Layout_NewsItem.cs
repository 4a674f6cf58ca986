/*
 * MonoBehaviour holding one message row: name, content, level and time labels, sent-to-me and
 * sent-to-other labels, and icon, level, frame and background sprites.
 */
using UnityEngine;

public class Layout_NewsItem : MonoBehaviour
{
	public UILabel name;
	public UILabel content;
	public UILabel level;
	public UILabel time;

    public UILabel textSendToMe;
    public UILabel textSendToOther;

    public UISprite imgItem;
    public UISprite imgLevelBg;
    public UISprite imgHeroFrame;
    
    public UISprite bg;
}
