/*
 * Switches a chapter title label between two styles. The enabled style has a gradient, a shadow,
 * white text and size 36; the disabled style has no gradient, no effect, gray text and size 30.
 */
using UnityEngine;

public class SetChapterLabelState : MonoBehaviour
{
	private Layout_SetChapterLabelState _mLayout;
	private Layout_SetChapterLabelState _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_SetChapterLabelState>();
			}
			return _mLayout;
		}
	}

	public UILabel txtTitle 		{get{return _layout.txtTitle;}}
	
	public void SetChapterLabelStateEnable()
	{
        Debug.Log("执行SetChapterLabelStateEnable");
        // Each method sets all four properties, so the two can be called in any order.
        txtTitle.applyGradient = true;
		txtTitle.effectStyle = UILabel.Effect.Shadow;
		txtTitle.color = Color.white;//把字体颜色归为白色
		txtTitle.fontSize = 36;
	}
	
	public void SetChapterLabelStateDisable()
	{
		txtTitle.applyGradient = false;
		txtTitle.effectStyle = UILabel.Effect.None;
		txtTitle.color = Color.gray;//把字体颜色归为灰色
		txtTitle.fontSize = 30;
	}
}
