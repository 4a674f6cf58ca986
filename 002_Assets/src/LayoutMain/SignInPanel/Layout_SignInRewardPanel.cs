/*
 * Exposes a single label for sign-in reward text.
 */
using UnityEngine;

public class Layout_SignInRewardPanel : Layout_Panel
{
	public UILabel txtSignInReward;
}
