/*
 * Layout_Panel subclass holding chat widgets: an AsynPhalanx, an input field with background,
 * labels and collider, send, close and world, guild and private channel buttons, a scroll view,
 * and offsets for moving parts.
 */
using UnityEngine;
using Logic;

public class Layout_ChatPanel : Layout_Panel
{
	public AsynPhalanx ph;
	public UIInput uiInput;	
    public UISprite inputbg;
	public UIButton send;

    public UIButton btnWorld;
    public UIButton btnGuild;
    public UIButton btnPrivate;

	public UIButton close;
	public UISprite Bg;
    public UISprite spCloseBg;
	public UILabel inputlable;
	public UILabel Num;
    public UILabel inputChat;
    public UILabel textPrivateChatTarget;
    public GameObject objInput;
	public GameObject show;
    public GameObject buyshow;
    public GameObject obgMovePanel;
    //私人聊天是否有新的聊天信息
    public GameObject objHasNewPirvateChat;
    
	public UIScrollView scroll;
    public Vector3 vec3MoveOffset;
    public BoxCollider inputBoxCollider;
    public float fSpeakOffset;
    public UILabel topHintLabel;
    /// <summary>
    /// Two stored input positions, the initial one and the private-chat one; this class does not
    /// choose between them.
    /// </summary>
    public Vector3 vec3InputInitPos;
    public Vector3 vec3InputPrivateChatPos;
}
