/*
 * Enters the town scene, loading it with a one-second fade in and out. On start it logs a player
 * action over HTTP, unloads unused assets and registers TownMediator. Outside simulator mode it
 * then hides the selection and loading screens, sends the initial server requests and notifies the
 * SDK helpers. Dispose removes the mediator again.
 */
using Config;
using Basic.Managers.Helper;
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;
using Basic;
using PureMVC.Interfaces;
using UnityEngine;

public class TownModule: BaseModule {
	private bool _isLocalGame = true;

    public TownModule()
        : base(null) {

    }

	public override float prepareTime
	{
		get { return 0.9f; }
	}
	public override bool isLoading
	{
		get
		{
			// The module counts as loading for as long as the fade is running.
			return AutoFade.Fading;
		}
	}

	protected override void _LoadLevel()
	{
		AutoFade.LoadLevel(_scene, 1f, 1f, Color.black);
	}
	
	protected override void _Start() {
		HttpHelper.HttpRequest(4005, "log_player_action");
        Resources.UnloadUnusedAssets();
        facade.RegisterMediator(new TownMediator());

		if (GameConfig.ISSIMULATOR) {
			return;
		}
		_AfterEnterTown();
	}

	void _AfterEnterTown() {
		facade.SendNotification("HIDE_SELECT_PANEL");
		LoginPrepareProgressPanel.Hide();
		_SendProtocols();
		LoadingPanel.HideLoading();
		SDKHelper.instance.SendUserInfoToUc( SDKHelper.MessageType.enterServer );
		SDKHelper.instance.AfterEnterGame ();
		if( GameConfig.instance.hasWemeSDK ){
			Weme_AndroidSDKHelper.AddWemeSDK(); 
		}
	}

	private void _SendProtocols(){
		
			ProtocolManager.instance.SendMessage(36001, null);
			ProtocolManager.instance.SendMessage(19004, null);
			ProtocolManager.instance.SendMessage(23001, null);
			ProtocolManager.instance.SendMessage(14000, null);
			ProtocolManager.instance.SendMessage(35001, null);
			ProtocolManager.instance.SendMessage(27004, null);
			ProtocolManager.Send(37005, null);

		ProtocolManager.instance.SendMessage(10005, null);
		ProtocolManager.instance.SendMessage(36000, null);
		ProtocolManager.instance.SendMessage(15514, null);
		
		// The two guild requests are sent only once the player's level reaches showGuildLevel.
		if(PlayerManager.instance.player.playerLevel >= PlayerManager.instance.showGuildLevel){
			ProtocolManager.instance.SendMessage(30000, null);
			ProtocolManager.instance.SendMessage(30040, null);
		}
			if (PlayerManager.instance.player.playerLevel >= PlayerManager.instance.showActivityBattleLevel) {
				// Find takes the first chapter group of type Activity, then sends one request per
				// chapter, with its activity type cast to a byte.
				BookManager.instance.chapters.Find(item => item.type == DotaType.Activity).chapters.ForEach(item => {
					ProtocolManager.Send(27000,new Get_copy_active_dataUp{type_id=(byte)item.chapter.activityType});
				});
			}	
	}

	protected override void _Dispose() {
			
		facade.RemoveMediator(TownMediator.NAME);
	}
}
