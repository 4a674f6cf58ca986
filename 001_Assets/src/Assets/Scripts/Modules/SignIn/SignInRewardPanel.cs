/*
 * Panel showing the localized sign-in reward title over a nearly invisible mask; tapping the mask
 * sends HIDE_SIGNINREWARD_PANEL.
 */
using UnityEngine;
using PureMVC.Patterns;
using Basic.Managers;


public class SignInRewardPanel : Panel {
	
	private Layout_SignInRewardPanel _mLayout;

	private Layout_SignInRewardPanel _layout
	{
		get 
		{
			if(_mLayout  == null)
			{
				_mLayout = GetComponent<Layout_SignInRewardPanel>();
			}
			return _mLayout;
		}
	}
	public UILabel txtSignInReward
	{
		get{
			
			return _layout.txtSignInReward;
		}
	}

	protected override   void _Init()
	{
		txtSignInReward.text = OTManager.Get("signin_reward");
		// Alpha of 1/255 leaves the mask almost invisible.
		Mask.GetComponent<UISprite>().color = new Color(1,1,1,0.003921569f);
	}
	

	protected override   void _Dispose()
	{
		if(Mask != null)
		{
			Pool.GetComponent<UIEventListener>(Mask).onClick -= OnClickMask;
		}
	}
	
	/// <summary>
	/// The mask click is subscribed on each open, after the base open logic, and removed in
	/// _Dispose.
	/// </summary>
	protected override   void _Opened()
	{
		base._Opened();
		if(Mask != null)
		{
			Pool.GetComponent<UIEventListener>(Mask).onClick += OnClickMask;
		}
	}
	
	private void OnClickMask(GameObject go)
	{
		Facade.Instance.SendNotification(SignInNote.HIDE_SIGNINREWARD_PANEL);
	}

}
