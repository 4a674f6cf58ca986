/*
 * Main town screen built on TownUIBase. It wires the chat, right-bar and flash-card buttons,
 * listens for activity, flash-card and module-visibility events, and reacts to a stack of pushed
 * states. _UpdateState reads the newest state to show or hide groups of widgets and sets the panel
 * depth from the depth stack. PushState records chat and horn visibility before the first push, so
 * an empty stack can restore them. The _UpdateHotArea coroutine refreshes the main marker, sign-in
 * marker and private-chat marker once per second.
 */
using UnityEngine;
using Basic.Messages;
using NetMessages;
using Basic.Managers;
using PureMVC.Interfaces;
using myAccountNameSpace;
using PureMVC.Patterns;
using UnitySDK;
using com.BelleNix.Chat;
using System;
using System.Collections;
using System.Collections.Generic;

public class TownUI : TownUIBase
{
    private Layout_TownUI _mLayout;
    public GameObject objShowNewPrivateChat;
    private Layout_TownUI _layout { get { if (_mLayout == null) { _mLayout = GetComponent<Layout_TownUI>(); } return _mLayout; } }
    public UISprite showSignIn { get { return _layout.showSignIn; } }
    public UIButton btnFlashCard { get { return _layout.btnFlashCard; } }
    public UIButton btnShowRightTownBar { get { return _layout.btnShowRightTownBar; } }
    public UISprite activityShow { get { return _layout.activityShow; } }
    public UISprite flashCardShow { get { return _layout.flashCardShow; } }
    public GameObject hideButton { get { return _layout.hideButton; } }
    public UISprite downGift { get { return _layout.downGift; } }
    public UIButton btnChat { get { return _layout.btnChat; } }
    public GameObject goRight { get { return _layout.goRight; } }
    public UISprite mainShow { get { return _layout.mainShow; } }
    /// <summary>
    /// Fetched from the Facade on each access.
    /// </summary>
    private ChatProxy _chatProxy { get { return Facade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy; } }
    bool _bChatButtonState;
    /// <summary>
    /// Lets the download-gift panel open by itself only the first time the gift marker qualifies to
    /// show.
    /// </summary>
    private bool _firstInDownloadGift = true;
    //按鈕狀態
    protected new void Awake()
    {
        base.Awake();
         // Falls back to searching the children for SprNewPrivateChat when the field was not
         // assigned in the inspector.
         if (objShowNewPrivateChat == null)
         {
             objShowNewPrivateChat = UIUtil.GetChildByName<Transform>(gameObject, "SprNewPrivateChat", true).gameObject;
         }
    }
    protected override void _Init()
    {
        base._Init();
        Pool.GetComponent<UIEventListener>(btnShowRightTownBar).onClick +=_OnClickRightTownBar;
        Pool.GetComponent<UIEventListener>(btnChat).onClick +=_OnClickChat;
        // Uses = rather than +=, so this replaces any handler already on the flash-card listener.
        Pool.GetComponent<UIEventListener>(btnFlashCard).onClick = _OnClickActivity;

        EventManager.AddListener<Action>(NewActivityManager.instance, "EVENT_UPDATE_NEW_ACTIVITY", _OnActivityUpdate, false);
        EventManager.AddListener<Action>(QTEManager.Instance, "UPDATE_FLASHCARD_ICON", _OnFlashCardUpdate, false);
        EventManager.AddListener<Action>(PlayerManager.instance, "SHOW_HIDE_MODULE", _DealHideModule, false);
        UpdateOtherInfo();
    }
	
	protected override void _Dispose(){
        base._Dispose();
        Pool.GetComponent<UIEventListener>(btnShowRightTownBar).onClick -= _OnClickRightTownBar;
        Pool.GetComponent<UIEventListener>(btnChat).onClick -= _OnClickChat;
        Pool.GetComponent<UIEventListener>(btnFlashCard).onClick -= _OnClickActivity;

        EventManager.RemoveListener<Action>(NewActivityManager.instance, "EVENT_UPDATE_NEW_ACTIVITY", _OnActivityUpdate);
        EventManager.RemoveListener<Action>(QTEManager.Instance, "UPDATE_FLASHCARD_ICON", _OnFlashCardUpdate);
        EventManager.RemoveListener<Action>(PlayerManager.instance,"SHOW_HIDE_MODULE",_DealHideModule);
	}

    protected override void _UpdateSignShow()
    {
        showSignIn.gameObject.SetActive(SignInManager.instance.isOperate);
    }

    protected override void _UpdateState()
    {
        // The last element of _states is the active state. States other than the two handled below
        // leave the widgets as they were.
        if (_states.Count > 0)
        {
            switch (_states[_states.Count - 1])
            {
                case TownUIBase.State.Bar_Menu_DisableTask:
                    center.SetActive(true);
                    hideButton.SetActive(false);
                    goRight.SetActive(true);
                    btnChat.gameObject.SetActive(false);
                    btnBindFacebook.gameObject.SetActive(false);
                    heroObject.gameObject.SetActive(false);
                    horn.SetActive(false);
                    break;
                // Same as the case above, but also hides the right-side group.
                case TownUIBase.State.Bar_DisableMenu:
                    center.SetActive(true);
                    hideButton.SetActive(false);
                    goRight.SetActive(false);
                    btnChat.gameObject.SetActive(false);
                    btnBindFacebook.gameObject.SetActive(false);
                    heroObject.gameObject.SetActive(false);
                    horn.SetActive(false);
                    break;

            }
        }
        else
        {
            // With no pushed state, the chat button and horn return to the values PushState saved.
            // The horn is restored only when no depth is stacked either.
            center.SetActive(true);
            hideButton.SetActive(true);
            goRight.SetActive(true);
            if (_depths.Count <= 0)
            {
                horn.SetActive(_bHornState);
            }
            btnChat.gameObject.SetActive(_bChatButtonState);
            heroObject.gameObject.SetActive(true);
        }

        if (_depths.Count > 0)
        {
            // The panel sits 5 below the newest stacked depth offset, so base 10 with top 20 gives
            // 25.
            _panel.depth = _baseDepth + _depths[_depths.Count - 1] - 5;
        }
        else
        {
            _panel.depth = _baseDepth;
        }
        UpdateOtherInfo();
    }

    protected override void _afterUpdateUserInfo()
    {
        UpdateOtherInfo();
    }

    void _OnClickActivity(GameObject go)
    {
        // Sends Bar_DisableMenu as a state push before asking for the skill panel.
        Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_DisableMenu);
        Facade.Instance.SendNotification("SHOW_HOLLY_SKILL_PANEL");
    }

    public void UpdateOtherInfo()
    {
    }

    protected void _OnClickDownGift(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_DOWN_GIFT_PANEL");
    }

    private void _UpdateDownloadGifStatus()
    {
        // The gift marker starts hidden. It stays hidden when absent, when
        // GameConfig.USE_RESOURCES is set, below player level 9, or once the gift task is done.
        if (downGift != null) downGift.gameObject.SetActive(false);
        if (downGift == null || GameConfig.USE_RESOURCES) return;
        downGift.gameObject.SetActive(false);
        if (PlayerManager.instance.player.playerLevel < 9)
        {
            downGift.gameObject.SetActive(false);
        }
        else if (TaskManager.instance.isDownGiftTaskDone)
        {
            downGift.gameObject.SetActive(false);

        }
        else
        {
            // On the first check that reaches this branch, the gift panel is opened automatically,
            // and the flag stops it from opening again.
            if (_firstInDownloadGift)
            {
                _OnClickDownGift(null);
                _firstInDownloadGift = false;
            }
            downGift.gameObject.SetActive(true);
        }

    }


    void _OnClickWeme(GameObject go)
    {
        Weme_AndroidSDKHelper.instance.OpenSDK();
    }

  

    /// <summary>
    /// 處理是否隱藏模組。
    /// </summary>
    private void _DealHideModule()
    {
        // Element 0 equal to 1 shows the flash-card button, and element 1 equal to 1 starts the
        // inner notices.
        if(PlayerManager.instance.updateModuleArray.Length>0){
            btnFlashCard.gameObject.SetActive(PlayerManager.instance.updateModuleArray[0]==1);//是否開啟閃卡功能。0:不開啟
            if(PlayerManager.instance.updateModuleArray[1]==1)//是否開啟內部公告 0:不開啟
                InnerNoticesManager.instance.Init();
        }
    }
    protected void _OnActivityUpdate()
    {
        activityShow.gameObject.SetActive(NewActivityManager.instance.IsAnyActivityCanClaim());
    }
    protected void _OnFlashCardUpdate()
    {
       // The marker is shown when QTEManager reports no flash card; note the negation.
       flashCardShow.gameObject.SetActive(!QTEManager.Instance.HasFashCard());
    }
    protected void _OnClickChat(GameObject go)
    {        
			// Callback sent along with SHOW_CHAT_PANEL; invoking it shows the chat button again.
			Action onCloseChat = () =>
			{
				btnChat.gameObject.SetActive(true);
			};
        btnChat.gameObject.SetActive(false);
        // With the Weme SDK, the button is restored right away and the SDK is opened instead of
        // the chat panel.
        if(GameConfig.instance.hasWemeSDK)
        {
            btnChat.gameObject.SetActive(true);
            Weme_AndroidSDKHelper.instance.OpenSDK();
        }else
        {
            Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
            Facade.Instance.SendNotification("SHOW_CHAT_PANEL", onCloseChat);
        }
    }

    public void ShowChat()
    {
        _OnClickChat(gameObject);
    }
	public override void PushState(State state)
    {
        Log.Debug("--------push townui state--->" + state);
        // Visibility is saved only on the first push, so nested pushes do not overwrite the values
        // that _UpdateState restores once the stack is empty.
        if (_states.Count <= 0)
        {
            _bChatButtonState = btnChat.gameObject.activeSelf;
            _bHornState = horn.gameObject.activeSelf;
        }
        base.PushState(state);
    }
	protected override IEnumerator _UpdateHotArea()
    {
        while (true)
        {
            // The main marker shows when hero, activity or task operations are available, the same
            // rule the right bar uses for goShowMain.
            if (HeroManager.instance.CanOperate() || TaskManager.instance.CanActivityOperate() || TaskManager.instance.CanTaskOperate())
            {
                mainShow.gameObject.SetActive(true);
            }else
            {
                mainShow.gameObject.SetActive(false);
            }
            _UpdateSignShow();
            ShowNewPrivateChat(_chatProxy.hasNewPrivateChat);
            // Repeats the whole check once per second for as long as the coroutine runs.
            yield return new WaitForSeconds(1);
        }
    }

    public void ShowNewPrivateChat(bool show)
    {
        objShowNewPrivateChat.SetActive(show);
    }
}
