/*
 * Shows an opposing team at one expedition level, taken from proxy.checkExpeditionHeroDateDown,
 * and lets the player fight it. UpdateExpeditionOtherHeroTeamPanel fills the guild, name and
 * level, and sets up one ExpeditionHeroItem per hero. It hides the fight button when the team's HP
 * sum is zero. Fighting opens FormationModule in Mirror mode; when that formation is confirmed,
 * the Mirror team's hero IDs go out in a notification. The close button and the mask both send the
 * same hide notification.
 */
using UnityEngine;
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ExpeditionOtherHeroTeamPanel : Panel
{
	private Layout_ExpeditionOtherHeroTeamPanel _mLayout;
	private string _unknowGuild;
	
	private Layout_ExpeditionOtherHeroTeamPanel _layout
	{
		get 
		{
			if ( _mLayout == null )
			{
				_mLayout = GetComponent< Layout_ExpeditionOtherHeroTeamPanel >();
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
    /// 挑战按钮
    /// </summary>
	public UIButton btnFight
	{
		get
		{
			return _layout.btnFight;
		}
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
    /// <summary>
    /// 仇人公会名字
    /// </summary>
	public UILabel txtGuildName
	{
		get
		{
			return _layout.txtGuildName;
		}
	}
    /// <summary>
    /// 仇人玩家名字
    /// </summary>
	public UILabel txtPlayerName
	{
		get
		{
			return _layout.txtPlayerName;
		}
	}
    /// <summary>
    /// 仇人玩家等级
    /// </summary>
	public UILabel txtPlayerLevel
	{
		get
		{
			return _layout.txtPlayerLevel;
		}
	}
	public Phalanx phalanx
	{
		get
		{
			return _layout.phalanx;
		}
	}
    /// <summary>
    /// 玩家头像
    /// </summary>
    public UISprite pngPlayerIcon
    {
        get
        {
            return _layout.pngPlayerIcon;
        }
	}
	protected override void _Init()
	{
        UIEventListener.Get( btnFight .gameObject ).onClick += _OnBtnFightClick;
        UIEventListener.Get( btnClose .gameObject ).onClick += _OnBtnCloseClick;
		UIEventListener.Get( Mask ).onClick += this._OnClickMask;
	}
	protected override void _Dispose()
	{
        UIEventListener.Get( btnFight .gameObject ).onClick -= _OnBtnFightClick;
        UIEventListener.Get( btnClose .gameObject ).onClick -= _OnBtnCloseClick;
		if( Mask != null )
			UIEventListener.Get( Mask ).onClick -= this._OnClickMask;
	}
	private void _OnClickMask(GameObject go)
	{
		Facade.Instance.SendNotification("HIDE_EXPEDITION_OTHER_TEAMDATA_PANEL");
	}
	private void _OnBtnCloseClick(GameObject go)
	{
        Audio.PlayClickClose();
        Facade.Instance.SendNotification("HIDE_EXPEDITION_OTHER_TEAMDATA_PANEL");
	}
    private void _OnBtnFightClick(GameObject go)
    {
        Audio.PlayClickOk();
        // The formation screen is added as a module; its onConfirm calls
        // _OnFormationPanelFightBtnClick, so the battle request goes out only after the Mirror
        // formation is confirmed.
        ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation()
        {
            type = (int)FormationType.Mirror,
            onConfirm = _OnFormationPanelFightBtnClick
        });
    }
    private void _OnFormationPanelFightBtnClick()
    {
        var heroIDs = HeroManager.instance.GetTeamHeroIDs((int)FormationType.Mirror);

        // The hero IDs are read at confirm time, so they are the Mirror team as it stands at that
        // moment.
        Facade.Instance.SendNotification("ENGER_EXPEDITION_DOTA", HeroManager.instance.GetTeamHeroIDs((int)FormationType.Mirror));
    }
	public void UpdateExpeditionOtherHeroTeamPanel()
	{
        Debug.Log("proxy.checkExpeditionHeroDateDown.guildName" + proxy.checkExpeditionHeroDateDown.guildName + 1);
	    // An empty guild name shows the localized unknown-guild text; otherwise the name is passed
	    // into the from-guild format.
	    txtGuildName.text = string.IsNullOrEmpty(proxy.checkExpeditionHeroDateDown.guildName) ? OTManager.Get("Expedition_unknown_guild") : OTManager.Get("Expedition_from_guild", proxy.checkExpeditionHeroDateDown.guildName);
	    UIUtil.SetPlayerIconSprite(pngPlayerIcon, proxy.checkExpeditionHeroDateDown.icon.ToString());
        // The bracket shows level + 1 out of 15, so a server level of 0 reads (1/15).
        txtPlayerName.text = string.Format("{0}   ({1}/15)", proxy.checkExpeditionHeroDateDown.playerName,
                                           proxy.checkExpeditionHeroDateDown.level + 1);
	    txtPlayerLevel.text = proxy.checkExpeditionHeroDateDown.playerLevel.ToString();
        int heroCount = proxy.checkExpeditionHeroDateDown.otherHeroList.Length;
        // The phalanx is reset to one cell per hero before the loop indexes phalanx.items by i.
        phalanx.Reset(1, heroCount, heroCount);
        int heroCurrentHp = 0;
        for (int i = 0; i < heroCount; i++)
        {
            phalanx.items[i].GetComponent<ExpeditionHeroItem>().UpdateExpeditionHeroItem(proxy.checkExpeditionHeroDateDown.otherHeroList[i],false);
            // A hero sent with -1 HP, which ExpeditionHeroItem draws as full, lowers this sum by
            // one.
            heroCurrentHp += proxy.checkExpeditionHeroDateDown.otherHeroList[i].heroCurrentHp;
        }
	    // Only a sum of exactly zero hides the fight button; an empty hero list also gives zero.
	    if (heroCurrentHp == 0)
            btnFight.gameObject.SetActive(false);
        else
            btnFight.gameObject.SetActive(true);
	}
}
