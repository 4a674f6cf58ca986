/*
 * Runs the expedition map: a row of level buttons, each paired with a reward box, grouped in
 * stages of three and covered by fog pieces. _Opened restores the saved scroll position and asks
 * the proxy for data. UpdateExpeditionPanel then uses currentLevel, getRewardCount and difficulty
 * from getExpeditionDataDown. It lifts fog, places the bobbing turn marker, reveals buttons up to
 * the end of the current stage, and enables only those that can be played or claimed. Clicks on
 * levels and boxes store the chosen index in the proxy before requesting data or showing panels.
 */
using UnityEngine;
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ExpeditionPanel : Panel
{
	/// <summary>
	/// Levels per stage; UpdateExpeditionPanel reveals buttons one whole stage at a time and draws
	/// the third box of each stage as gold.
	/// </summary>
	private const int PER_STAGE_LEVEL = 3;
    private const int HALF_REWARD_ICON_PIX = 30;
    private const string GLOD_BOX_OPEN = "crusade_box_gold_open";
    private const string GLOD_BOX_CLOSE = "crusade_box_gold_closed";
    private const string BRONZE_BOX_OPEN = "crusade_box_bronze_open";
    private const string BRONZE_BOX_CLOSE = "crusade_box_bronze_closed";
	private Layout_ExpeditionPanel _mLayout;
    /// <summary>
    /// Found by child name in _Init rather than through the layout, and shown only when difficulty
    /// is above 1.
    /// </summary>
    private UIButton _btnDecDifficulty;
    private int _stage;
    //关卡位置
    private Vector3 _firstState = new Vector3(-400 , 0 , 0);
    private Vector3 _secondState = new Vector3(-825 , 0 , 0);
    private Vector3 _thirdState = new Vector3(-1050 , 0 , 0);

	private Layout_ExpeditionPanel _layout
	{
		get 
		{
			if ( _mLayout == null )
			{
				_mLayout = GetComponent< Layout_ExpeditionPanel >();
			}
			return _mLayout;
		}
	}

    /// <summary>
    /// 服务器获得的远征数据
    /// </summary>
    public ExpeditionProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy( ExpeditionProxy.NAME ) as ExpeditionProxy; }
    }
    /// <summary>
    /// 关闭按钮
    /// </summary>
	public UIButton btnClose
	{
		get
		{
			return _layout.btnClose;
		}
	}
	public UIButton btnWebClose
	{
		get
		{
			return _layout.btnWebClose;
		}
	}
    /// <summary>
    /// 远征商店
    /// </summary>
    public UIButton btnExpeditionShop
    {
        get
        {
            return _layout.btnExpeditionShop;
        }
    }
    /// <summary>
    /// 重置远征
    /// </summary>
    public UIButton btnResetExpedition
    {
        get
        {
            return _layout.btnResetExpedition;
        }
    }
    /// <summary>
    /// 查看奖励规则
    /// </summary>
    public UIButton btnCheckExpeditionRewardRule
    {
        get
        {
            return _layout.btnCheckExpeditionRewardRule;
        }
    }
    /// <summary>
    /// 奖励列表按钮
    /// </summary>
    public System.Collections.Generic.List<UIButton> btnReward
    {
        get
        {
            return _layout.btnReward;
        }
    }
    /// <summary>
    /// 关卡列表按钮
    /// </summary>
    public System.Collections.Generic.List<UIButton> btnExpeditionLevel
    {
        get
        {
            return _layout.btnExpeditionLevel;
        }
    }
    /// <summary>
    /// 显示今日剩余远征次数
    /// </summary>
    public UILabel txtRemainedCount
    {
        get
        {
            return _layout.txtRemainedCount;
        }
    }
    /// <summary>
    /// 游戏对象：动态显示当前刷到了那个位置
    /// </summary>
    public GameObject currentTurn
    {
        get
        {
            return _layout.currentTurn;
        }
	}
    /// <summary>
    /// 静态显示雾的对象
    /// </summary>
    public System.Collections.Generic.List<GameObject> goFog
    {
        get
        {
            return _layout.goFog;
        }
	}
    /// <summary>
    /// 滚动条
    /// </summary>
	public UIScrollView uiScroView
	{
		get
		{
			return _layout.uiScroView;
		}
    }


    protected override void _PreStart()
    {
		txtRemainedCount.text = string.Empty;
    }
	protected override void _Init()
	{
        _btnDecDifficulty = UIUtil.GetChildByName<UIButton>(gameObject, "btnDecDifficulty");
        _btnDecDifficulty.gameObject.SetActive(false);
		uiScroView.customMovement = new Vector2();
        UIEventListener.Get( btnClose .gameObject ).onClick += _OnBtnCloseClick;
        UIEventListener.Get( btnExpeditionShop.gameObject ).onClick += _OnBtnExpeditionShop;
        UIEventListener.Get( btnResetExpedition.gameObject ).onClick += _OnBtnResetExpedition;
        UIEventListener.Get( btnCheckExpeditionRewardRule.gameObject ).onClick += _OnBtnCheckExpeditionRewardRule;
        UIEventListener.Get(_btnDecDifficulty.gameObject).onClick += _OnClickBtnDecDifficulty;
        // btnExpeditionLevel is indexed with the same i, so it needs at least as many entries as
        // btnReward; _Dispose walks both lists the same way.
        for( int i = 0 ; i < btnReward.Count ; i++)
		{
		    UIEventListener.Get(btnReward[i].gameObject).onClick += _OnRewardClick;
		    UIEventListener.Get(btnExpeditionLevel[i].gameObject).onClick += _OnExpeditionLevelClick;
		}
        // Pushed here and popped with the same state in _Dispose, so the town bar state is changed
        // only while this panel exists.
        Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
		//如果有网页的关闭按钮，则隐藏它
		if(btnWebClose)
		{
			btnWebClose.gameObject.SetActive(false);
		}
		//显示关闭按钮
		btnClose.gameObject.SetActive(true);
	}

	private void _OnClickBtnDecDifficulty(GameObject go)
	{
        var alert = Pool.GetUI<Alert>("GUI_Alert");
	    alert.content = OTManager.Get("expedition_dec_difficulty_confirm");
        // The difficulty request goes out only if the alert is confirmed.
        alert.RegisterOnOK(() =>
            {
                proxy.SetupExpeditionDifficulty(1);
            });
	}

    private void _OnExpeditionLevelClick(GameObject go)
    {
        Audio.PlayClickOk();
	    // Saved so that _Opened can bring the map back to this scroll position.
	    proxy.SaveExpedionPanelPos(uiScroView.transform.localPosition);
        // The index is the button's place in the list, which is the level number; a button not in
        // the list gives -1.
        proxy.currentSelectLevel = btnExpeditionLevel.IndexOf(go.GetComponent<UIButton>());
        proxy.CheckExpeditionHeroData((short)proxy.currentSelectLevel);
    }
    private void _OnRewardClick(GameObject go)
    {
        Audio.PlayClickOk();
        proxy.currentSelectReward = btnReward.IndexOf(go.GetComponent<UIButton>());
        // When every cleared level is already claimed, the box only previews its reward. When a
        // cleared level is still unclaimed, the box at index getRewardCount claims it and other
        // boxes preview. For example, at level 4 with 3 claims, box 3 claims. If currentLevel is
        // below getRewardCount, nothing happens.
        if (proxy.getExpeditionDataDown.currentLevel == proxy.getExpeditionDataDown.getRewardCount)
        {
            Facade.Instance.SendNotification("SHOW_EXPEDITION_REWARD_PANEL");
        }
        else if (proxy.getExpeditionDataDown.currentLevel > proxy.getExpeditionDataDown.getRewardCount)
        {
            if (proxy.currentSelectReward == proxy.getExpeditionDataDown.getRewardCount)
            {
                proxy.GetExpeditionReward();
            }
            else
            {
                Facade.Instance.SendNotification("SHOW_EXPEDITION_REWARD_PANEL");
            }
        }

    }

	protected override void _Dispose()
	{
        UIEventListener.Get( btnClose .gameObject ).onClick -= _OnBtnCloseClick;
        UIEventListener.Get( btnExpeditionShop.gameObject ).onClick -= _OnBtnExpeditionShop;
        UIEventListener.Get( btnResetExpedition.gameObject ).onClick -= _OnBtnResetExpedition;
        UIEventListener.Get(btnCheckExpeditionRewardRule.gameObject).onClick -= _OnBtnCheckExpeditionRewardRule;
        UIEventListener.Get(_btnDecDifficulty.gameObject).onClick -= _OnClickBtnDecDifficulty;
        for (int i = 0; i < btnReward.Count; i++)
        {
            UIEventListener.Get(btnReward[i].gameObject).onClick -= _OnRewardClick;
            UIEventListener.Get(btnExpeditionLevel[i].gameObject).onClick -= _OnExpeditionLevelClick;
        }
        Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
	}

    protected override void _Opened()
    {
        base._Opened();
        // Restores the position saved by _OnExpeditionLevelClick; the clip offset takes the
        // negated x and the unchanged y.
        uiScroView.transform.localPosition = proxy.expeditionPanelPos;
        uiScroView.GetComponent<UIPanel>().clipOffset = new Vector2(-proxy.expeditionPanelPos.x, proxy.expeditionPanelPos.y);
        // This only requests the data; it does not fill the map widgets.
        proxy.GetExpeditionData();
    }

    private void _OnBtnCheckExpeditionRewardRule(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_EXPEDTION_REWARD_RULE_PANEL");
    }

    private void _OnBtnResetExpedition(GameObject go)
    {
        if (proxy.getExpeditionDataDown.remaindCount > 0)
        {
            Audio.PlayClickOk();
			// After the last level, and with the expedition entry in updateModuleArray equal to 1,
			// the dedicated reset panel opens. Otherwise a plain alert asks for confirmation and
			// then sends SendResetExpedition(1).
			if(proxy.getExpeditionDataDown.currentLevel >= ExpeditionProxy.MaxStageLevel && PlayerManager.instance.updateModuleArray[(int)IconType.expedition] == 1)
			{
			    Pool.GetUI<ExpeditionResetPanel>("GUI_ExpeditionResetPanel");
			}
			else
			{
			    var alert = Pool.GetUI<Alert>("GUI_Alert");
			    alert.SetAlertInfo(OTManager.Get("Expedition_reset_expedition"), () => proxy.SendResetExpedition(1));
			}
        }
        else
        {
            // With no resets left, only a hint is shown.
            Hint.Show(OTManager.Get("Expedition_reset_time_zero"));
        }
    }

    private void _OnBtnExpeditionShop(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_SHOP" , ShopCommodity.ShopType.Expedition);
   }

    private void _OnBtnCloseClick(GameObject go)
    {
        Audio.PlayClickClose();
        Facade.Instance.SendNotification("HIDE_EXPEDITION_PANEL");
		Facade.Instance.SendNotification("TASK_HIDE_TARGET_PANEL",GotoCmd.Type.Expedition);
    }

    /// <summary>
    /// Rest point of the turn marker above its parent button, the same (0,50,0) that
    /// ExpeditionCurrentTurnMove starts at in Awake.
    /// </summary>
    private Vector3 pointPos = new Vector3(0, 50, 0);
	public void UpdateExpeditionPanel()
	{
       
        currentTurn.transform.localScale = Vector3.one;
        txtRemainedCount.text = proxy.getExpeditionDataDown.remaindCount.ToString();//设置今日剩余远征次数

        // Zero-based stage number: level 7 gives 7 / 3 = 2.
        _stage = proxy.getExpeditionDataDown.currentLevel / PER_STAGE_LEVEL;//当前关卡


        //清除已刷过的标志
        goFog.ForEach(delegate(GameObject item)
        {
            // Fog colours go back to white before the fade pass below.
            item.GetComponent<UITexture>().color = Color.white;
        });
        //-------------------显示雾的动画---------------------
        for (int i = 0; i < goFog.Count; i++)
        {
            // Each fog piece covers one stage, three levels plus three boxes, so it fades once
            // currentLevel + getRewardCount reaches 6*(i+1). With 6 and 6, the sum of 12 fades
            // pieces 0 and 1 and keeps piece 2.
            if ((i + 1) * 3 * 2 > (proxy.getExpeditionDataDown.currentLevel + proxy.getExpeditionDataDown.getRewardCount))
            {
                //保持不动
                goFog[i].SetActive(true);
            }
            else
            {
                //删除的动画
                (goFog[i].GetComponent<TweenAlpha>() as UITweener).PlayForward();
            }
        }
        //目前所在的位置有2中情况
        if(proxy.getExpeditionDataDown.currentLevel > proxy.getExpeditionDataDown.getRewardCount)
		{
		    // A cleared but unclaimed level puts the marker on the next box to claim, at index
		    // getRewardCount. Otherwise the marker sits on the current level button until the last
		    // level is passed.
		    currentTurn.transform.parent = btnReward[(int)proxy.getExpeditionDataDown.getRewardCount].transform;
            currentTurn.GetComponent<ExpeditionCurrentTurnMove>().InitPosition = pointPos;
            currentTurn.SetActive(true);
		}
		else if(proxy.getExpeditionDataDown.currentLevel < ExpeditionProxy.MaxStageLevel)
		{
            currentTurn.transform.parent = btnExpeditionLevel[(int)proxy.getExpeditionDataDown.currentLevel].transform;
            currentTurn.GetComponent<ExpeditionCurrentTurnMove>().InitPosition = pointPos;
            currentTurn.SetActive(true);
		}
		else // 当 当前关卡 == 最大关卡的时候隐藏
		{
		    currentTurn.SetActive(false);
		}
        // Everything starts disabled so the loop below enables only what it reaches; both lists
        // need MaxStageLevel entries.
        for (int i = 0; i < ExpeditionProxy.MaxStageLevel; i++)
        {
                btnExpeditionLevel[i].isEnabled = false;
                btnReward[i].isEnabled = false;
        }

        // Reveals every button from 0 through the end of the current stage, stopping at
        // MaxStageLevel: level 4 is stage 1, so indices 0 to 5 are shown.
        for( int i = 0 ; i <= _stage ; i++)
		{
			for( int j = 0 ; j < PER_STAGE_LEVEL ;j++)
			{   
				if(i*PER_STAGE_LEVEL + j >= ExpeditionProxy.MaxStageLevel)
					break;
				btnExpeditionLevel[i*PER_STAGE_LEVEL + j].gameObject.SetActive(true);
				btnReward[i*PER_STAGE_LEVEL + j].gameObject.SetActive(true);
				 // The level button is enabled on level 0 and whenever currentLevel does not
				 // exceed getRewardCount. It is disabled while a cleared level's reward waits; the
				 // box is enabled either way.
				 if(i*PER_STAGE_LEVEL + j == proxy.getExpeditionDataDown.currentLevel)
				{
				    //如果是一级关卡
				    if (proxy.getExpeditionDataDown.currentLevel == 0)
				    {
				        btnExpeditionLevel[i * PER_STAGE_LEVEL + j].isEnabled = true;
				    }
                    //如果是通关后一级关卡
                    else if(proxy.getExpeditionDataDown.currentLevel > proxy.getExpeditionDataDown.getRewardCount)
                    {
						btnExpeditionLevel[i * PER_STAGE_LEVEL + j].isEnabled = false;
                    }
					else
					{
						btnExpeditionLevel[i * PER_STAGE_LEVEL + j].isEnabled = true;
					}

					btnReward[i*PER_STAGE_LEVEL + j].isEnabled = true;
				}
				else if( i*PER_STAGE_LEVEL + j < proxy.getExpeditionDataDown.currentLevel)
				{
					// Cleared levels stay playable; their boxes depend on what has been claimed.
					btnExpeditionLevel[i * PER_STAGE_LEVEL + j].isEnabled = true;
					// When all cleared boxes are claimed and at least one claim exists, each
					// earlier box is disabled and drawn open: gold on the third of each stage,
					// bronze otherwise.
					if(proxy.getExpeditionDataDown.getRewardCount >= proxy.getExpeditionDataDown.currentLevel && proxy.getExpeditionDataDown.getRewardCount != 0)
					{
						btnReward[i*PER_STAGE_LEVEL + j].isEnabled = false;
						if(j==2)
						    btnReward[i*PER_STAGE_LEVEL + j].tweenTarget.GetComponent<UISprite>().spriteName = GLOD_BOX_OPEN;
                        else
						    btnReward[i*PER_STAGE_LEVEL + j].tweenTarget.GetComponent<UISprite>().spriteName = BRONZE_BOX_OPEN;

					}
					else if(i*PER_STAGE_LEVEL + j >= proxy.getExpeditionDataDown.getRewardCount )
					{
						// With a claim still pending, boxes from getRewardCount upward stay
						// enabled and already claimed ones are disabled.
						btnReward[i * PER_STAGE_LEVEL + j].isEnabled = true;
					}
					else
					{
						btnReward[i * PER_STAGE_LEVEL + j].isEnabled = false;
					}
				}
				else // 数据状态是当前关卡小于 i*PER_STAGE_LEVEL + j
				{
                    // Levels beyond the current one cannot be entered, but their boxes stay
                    // clickable.
                    btnExpeditionLevel[i * PER_STAGE_LEVEL + j].isEnabled = false;
					btnReward[i*PER_STAGE_LEVEL + j].isEnabled = true;
				}
			}
		}

	    // The lower-difficulty button appears only above difficulty 1; confirming it sets
	    // difficulty 1.
	    _btnDecDifficulty.gameObject.SetActive(proxy.getExpeditionDataDown.difficulty > 1);
	}

    /// <summary>
    /// Delegates to UIScrollView.ResetPosition, unlike _Opened, which restores the saved position.
    /// </summary>
    public void ResetPanelPosition()
    {
        uiScroView.ResetPosition();
    }
}
