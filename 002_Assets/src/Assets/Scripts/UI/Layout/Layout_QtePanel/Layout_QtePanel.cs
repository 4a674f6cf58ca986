/*
 * QTE panel layout: a button with its background and text, tuning values for range, clicks and
 * time, and scale and effect timing values.
 */
using UnityEngine;

public class Layout_QtePanel : Layout_Panel
{
	public UIButton		btnQte;
	public UISprite		btnBg;
	public UILabel		textQte;	
	public float		fRange;
	
	public int 			_iMaxClickNum;		// 最大点击次数
	public float		leftTime;			// 剩余时间
	
	// 按钮动画缩放比
	public float		fBtnScale;
	public float		fBtnBombScale;
	public float 		fxTime;
}
