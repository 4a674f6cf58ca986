/*
 * A PureMVC mediator that drives the town HUD. On register it switches the camera to the town
 * view. Outside simulator mode it also creates and refreshes the town UI bar, subscribes to player
 * updates, and starts at most one tutorial: the first guide in a fixed chain that has not been
 * passed. After that it answers town notifications by forwarding state to the UI, or by creating
 * and recycling the right bar, the download gift panel and the Facebook bind popup. Most handlers
 * check _UI for null, since simulator mode never creates it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Basic.Managers;
using Config;
using JsonFx.Json;
using NetProtocol;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;


public class TownMediator: Mediator {
	public static string NAME = "TownMediator";
	
	/// <summary>
	/// Stays null in simulator mode, because OnRegister returns before creating it.
	/// </summary>
	private TownUI _UI;
	private TownRightBar _rightBar;
	private DownGiftPanel _DownloadGiftPanel;
	private FacebookBind _facebookBind;

	public TownMediator():base(NAME) {
		
	}

	public override void OnRegister() {
		CameraControl.instance.Change(CameraData.Type.Town);
		if (GameConfig.ISSIMULATOR) {
			return;
		}
		_UI = Pool.GetUI<TownUI>("GUI_TownUIBar", true);
		_UI.UpdateContent();
		_UI.UpdatePs();
		EventManager.AddListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnPlayerUpdate, false, false);
		
		#region 新手指导
		// The chain order decides which guide appears, and only the first unpassed one is sent per
		// registration. The second value in the body differs per guide (0, 1, 2 or 6) and is
		// passed through as is.
		if (!GuideModule.IsToturialPassed(ToturialType.Guide_1004)) {
			Log.Debug ("IsToturialPassed*******Lottery_1");
			SendNotification ("SHOW_TOTURIAL", new object[]{ ToturialType.Guide_1004, 1 });
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_1006)) {
			Log.Debug ("IsToturialPassed*******Copy_fight_entry");
			SendNotification ("SHOW_TOTURIAL", new object[]{ ToturialType.Guide_1006, 1 });
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_1005)) {
			Log.Debug ("IsToturialPassed*******Lottery_2");
			SendNotification ("SHOW_TOTURIAL", new object[]{ ToturialType.Guide_1005, 1 });
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_1014)) {
			Log.Debug ("IsToturialPassed*******Copy_fight_entry_0");
			SendNotification ("SHOW_TOTURIAL", new object[]{ ToturialType.Guide_1014, 0 });
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_1011)) {
			Log.Debug ("IsToturialPassed*******Learn_Equip" + Time.time);
			Log.Debug ("HeroManager.instance.HasEquip()" + HeroManager.instance.HasEquip ());
			SendNotification ("SHOW_TOTURIAL", new object[]{ ToturialType.Guide_1011, 1});
			Log.Debug ("IsToturialPassed*******Learn_Equip **************" + Time.time);
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_1015)) {
			Log.Debug ("IsToturialPassed*******Copy_fight_entry_1");
			SendNotification ("SHOW_TOTURIAL", new object[]{ ToturialType.Guide_1015, 0 });
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_1016)) {
			Log.Debug ("IsToturialPassed*******Learn_Equip_1");
			SendNotification ("SHOW_TOTURIAL", new object[]{ ToturialType.Guide_1016, 1 });
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_1017)) {
			Log.Debug ("IsToturialPassed*******Copy_fight_entry_2");
			SendNotification ("SHOW_TOTURIAL", new object[]{ ToturialType.Guide_1017, 0 });
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_1018)) {
			Log.Debug ("IsToturialPassed*******Learn_Equip_1_End");
            SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.Guide_1018, 1 });
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_1009)) {
            SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.Guide_1009, 1 });
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_1019)) {
			Log.Debug ("IsToturialPassed*******Learn_Equip_1_End");
			SendNotification ("SHOW_TOTURIAL", new object[]{ ToturialType.Guide_1019, 0 });
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_1010)) {
			Log.Debug ("IsToturialPassed*******Learn_Skill_LevelUp");
			SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.Guide_1010, 1});
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_1020)) {
			// With at least 10 diamonds the body value is 6, otherwise 1; for example, 9 diamonds
			// sends 1.
			if (PlayerManager.me.playerDiamond >= 10) {
					SendNotification ("SHOW_TOTURIAL", new object[]{ ToturialType.Guide_1020,6 });
			} else {
					Log.Debug ("IsToturialPassed*******Learn_Exchange_Coin");
					SendNotification ("SHOW_TOTURIAL", new object[]{ ToturialType.Guide_1020, 1});
			}
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_1028)) {
            SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.Guide_1028, 2 });
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_1012)) {
			Log.Debug ("IsToturialPassed*******Get_New_Hero");

			HeroProxy _proxy = Facade.RetrieveProxy (HeroProxy.NAME) as HeroProxy;
			HeroProxy.FilterType _filterType = HeroProxy.FilterType.All;
			// Guide_1012 is shown only when at least one hero can be called under the All filter.
			// Otherwise nothing is shown, and no later guide is tried.
			if (_proxy.GetFilterCanCallHeroes (_filterType).Count > 0) {
                SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.Guide_1012, 1 });
			}

		} 
		#endregion

	}

	/// <summary>
	/// Handler for UPDATE_PLAYER. It does nothing when the UI was never created.
	/// </summary>
	void _OnPlayerUpdate() {
		if (_UI != null) {
			_UI.UpdateContent();
			_UI.UpdatePs();
		}
	}

	/// <summary>
	/// Undoes the subscription made in OnRegister.
	/// </summary>
	public override void OnRemove() {
		EventManager.RemoveListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnPlayerUpdate);
	}

	/// <summary>
	/// Only these names reach HandleNotification. TownNotes names missing from this list, such as
	/// UPDATE_ACTIVITY_TIME, are not delivered here.
	/// </summary>
	public override IList<string> ListNotificationInterests() {
		IList<string> eventInterests = new List<string>();
		eventInterests.Add(TownNotes.PUSH_TOWNUI_STATE);
		eventInterests.Add(TownNotes.POP_TOWNUI_STATE);
		eventInterests.Add(TownNotes.SHOW_TOWNUI_RIGHT_BAR);
		eventInterests.Add(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
		eventInterests.Add(TownNotes.UPDATE_SIGNINMONTH);
		eventInterests.Add(TownNotes.SHOW_DOWN_GIFT_PANEL);
		eventInterests.Add(TownNotes.HIDE_DOWN_GIFT_PANEL);
		eventInterests.Add(TownNotes.UPDATE_TOWN_PLAYINFO);
		eventInterests.Add(TownNotes.FACEBOOK_BIND);
		eventInterests.Add(TownNotes.SHOW_NEW_PRIVATE_CHAT_NOTIFICATION);
		eventInterests.Add(TownNotes.SHOW_PRIVATE_CHAT);
		return eventInterests;
	}

	public override void HandleNotification(INotification notification) {
		switch (notification.Name) {
			case TownNotes.PUSH_TOWNUI_STATE:
				if (_UI != null) {
					// The body is cast to TownUIBase.State, so a body of any other type throws
					// InvalidCastException.
					_UI.PushState((TownUIBase.State)notification.Body);
				}
				break;
			case TownNotes.POP_TOWNUI_STATE:
				if (_UI != null) {
					_UI.PopState((TownUIBase.State)notification.Body);
				}
				break;
			case TownNotes.SHOW_TOWNUI_RIGHT_BAR:
				// Each SHOW fetches a bar from the pool and overwrites the reference, then enables
				// its buttons for the UI's current state.
				_rightBar = Pool.GetUI("GUI_TopRightBar").GetComponent<TownRightBar>();
				_rightBar.SetBtnEnable(_UI.GetCurrentState());
				break;
			case TownNotes.HIDE_TOWNUI_RIGHT_BAR:
				if (_rightBar != null) {
					Pool.Recycle(_rightBar.gameObject);
					_rightBar = null;
				}
				break;
			case TownNotes.UPDATE_SIGNINMONTH:
				if(_UI != null) {
					_UI.UpdateSignMonth();
				}
				break;
			case TownNotes.SHOW_DOWN_GIFT_PANEL:
				// The reference is kept so HIDE_DOWN_GIFT_PANEL can recycle this same instance.
				_DownloadGiftPanel = Pool.GetUI("GUI_Moregift").GetComponent<DownGiftPanel>();
				break;
			case TownNotes.HIDE_DOWN_GIFT_PANEL:
				if(_DownloadGiftPanel != null) {
					// Recycling and clearing the reference makes a repeated HIDE do nothing.
					// Player info is refreshed whether or not a panel was open.
					Pool.Recycle(_DownloadGiftPanel.gameObject);
					_DownloadGiftPanel = null;
				}
				if (_UI != null) {
					_UI.UpdatePlayerInfo ();
				}
				break;
			case TownNotes.UPDATE_TOWN_PLAYINFO:
				if (_UI != null) {
					_UI.UpdatePlayerInfo();
				}
				break;
			case TownNotes.FACEBOOK_BIND:
				// The popup is created only once. Nothing here clears the reference, so later
				// FACEBOOK_BIND notes have no effect.
				if(_facebookBind == null){
					_facebookBind = Pool.GetUI<FacebookBind>("GUI_BindFacebook");
				}
			break;
			case TownNotes.SHOW_NEW_PRIVATE_CHAT_NOTIFICATION:
				if(_UI != null){
					// The body must be a bool; any other type throws on the cast.
					bool show = (bool)notification.Body;
					_UI.ShowNewPrivateChat(show);
				}
			break;
			case TownNotes.SHOW_PRIVATE_CHAT:
				if(_UI != null){
					_UI.ShowChat ();
				}
			break;
		}
	}
}
