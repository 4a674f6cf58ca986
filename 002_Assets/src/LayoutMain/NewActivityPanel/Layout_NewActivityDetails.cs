/*
 * Holds the section roots of an activity detail view (description, content, date, progress,
 * rewards), the labels and reward PhalanxBox filled inside them, and a blankHeight setting.
 */
using UnityEngine;

#region Layout_NewActivityDetails
public class Layout_NewActivityDetails : MonoBehaviour
{	
	/// <summary>
	/// 注意：设定风格
	/// </summary>
	public GameObject goActivityDesc;
	
	public GameObject goActivityContent;
	
	public GameObject goActivityDate;
	
	public GameObject goActivityProgress;	
	
	public GameObject goRewards;
	
	public UILabel activityName;
	
	public UILabel activityDesc;
	
	public UILabel activityDate;
	
	public UILabel activityContentDesc;

	public UILabel activityProgressDesc;

	public PhalanxBox rewards;
	
	public int blankHeight;
}
#endregion
