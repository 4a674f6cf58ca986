/*
 * Holds a claim button, claimed flag, description label and reward list for one activity reward
 * row.
 */
using UnityEngine;

#region Layout_NewActivityReward
public class Layout_NewActivityReward : MonoBehaviour
{
	public UIButton claimBtn;
	
	public UISprite claimedFlag;
	
	public UILabel descLabel;

	public PhalanxBox rewards;
}
#endregion
