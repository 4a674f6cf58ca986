/**
 *	重玩面板 
 */

using System;
using UnityEngine;
using PureMVC.Patterns;
using com.BelleNix.Chat;

/// <summary>
/// Shows the outcome of a fight, either when it ends or as a replay. It fills in both players'
/// names, levels, icons, win or lose marks and hero lineups, and offers buttons to play again,
/// watch again, view statistics, exit the replay or close. GetRewardFightData stores the fight in
/// _data, and the again, watch-again and exit handlers pass that same object on. Those buttons
/// therefore carry whatever data was last given, or null if none was. _Init and _Dispose add and
/// remove the same five click handlers, so the two lists must be changed together.
/// </summary>
public class AgainPanel : Panel 
{

    #region Members

    Layout_AgainPanel _mLayout;

    #endregion // members

    #region private properties
    /// <summary>
    /// Looks up the layout component on first use and caches it, so every widget property below
    /// costs one GetComponent call in total.
    /// </summary>
    Layout_AgainPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_AgainPanel>();
            }
            return _mLayout;
        }
    }
    #endregion // private properties

    #region API properties

    public UIButton close
    {
        get { return _layout.close; }
    }

    public UIButton again
    {
        get { return _layout.again; }
    }
		
    public UIButton btnLookAgain
    {
        get { return _layout.btnLookAgain; }
    }
    public UIButton btnFightDataRecord
    {
        get { return _layout.btnFightDataRecord; }
    }
		
    public UIButton btnExitReplay
    {
        get { return _layout.btnExitReplay; }
    }
    public UILabel name1
    {
        get { return _layout.name1; }
    }
	public UILabel level1
	{
		get{ return _layout.level1; }
	}
    public UISprite imgItem1
    {
        get { return _layout.imgItem1; }
    }
	public UISprite winOrLose1
	{
		get{ return _layout.winOrLose1;}
	}
	public UILabel name2
    {
        get { return _layout.name2; }
    }
	public UILabel level2
	{
		get{ return _layout.level2; }
	}
    public UISprite imgItem2
    {
        get { return _layout.imgItem2; }
    }
	
	public UISprite winOrLose2
	{
		get{ return _layout.winOrLose2;}
	}
    public Phalanx ph1
    {
        get { return _layout.ph1; }
    }
		
    public Phalanx ph2
    {
        get { return _layout.ph2; }
    }
    public string victorySpriteName
    {
        get { return _layout.victorySpriteName; }
    }
	
    public string failedSpriteName
    {
        get { return _layout.failedSpriteName; }
    }
	
	public GameObject goParent1
    {
        get { return _layout.goParent1; }
    }
	
	public GameObject goParent2
    {
        get { return _layout.goParent2; }
    }
    #endregion // public properties

	public ChatProxy proxy
	{
		get
		{
			return Facade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy;
		}
	}
    #region API methods
    protected override void _Init()
	{
		Pool.GetComponent<UIEventListener>(close).onClick += _OnClickClose;
		Pool.GetComponent<UIEventListener>(again).onClick += _OnClickAgain;
		Pool.GetComponent<UIEventListener>(btnLookAgain).onClick += _OnClickLookAgain;
        Pool.GetComponent<UIEventListener>(btnFightDataRecord).onClick += _OnClickFightRecord;
        Pool.GetComponent<UIEventListener>(btnExitReplay).onClick += _OnClickExitReplay;
    }
		
	/// <summary>
	/// Removes exactly the handlers _Init added; a handler left out here would stay subscribed and
	/// run twice after the panel is opened again.
	/// </summary>
	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(close).onClick -= _OnClickClose;
		Pool.GetComponent<UIEventListener>(again).onClick -= _OnClickAgain;
		Pool.GetComponent<UIEventListener>(btnLookAgain).onClick -= _OnClickLookAgain;
        Pool.GetComponent<UIEventListener>(btnFightDataRecord).onClick -= _OnClickFightRecord;
        Pool.GetComponent<UIEventListener>(btnExitReplay).onClick -= _OnClickExitReplay;
    }

    /// <summary>
    /// The Dota UI is cleared and its module removed before EXTERNAL_EXIT_DOTA is sent with the
    /// stored fight and the flag false.
    /// </summary>
    private void _OnClickExitReplay(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("DOTA_CLEAR_UI");
        Basic.Managers.ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));

        Facade.Instance.SendNotification("EXTERNAL_EXIT_DOTA", new object[] { _data, false });
    }

    private void _OnClickFightRecord(GameObject go)
    {
        Audio.PlayClickOk();
        Pool.GetUI<DotaStatistics>("GUI_DotaDataUI", true);
    }

    /// <summary>
    /// Unlike _OnClickAgain, this first clears the UI and removes the running DotaModule. It then
    /// reloads the fight's heroes and adds the module back only in the load callback, so the module
    /// starts after the assets are ready.
    /// </summary>
    private void _OnClickLookAgain(GameObject go)
    {
        Facade.Instance.SendNotification("DOTA_CLEAR_UI");
        Basic.Managers.ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
        VersionHelper.instance.LoadFlightHero(_data, () =>
        {
            Basic.Managers.ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), _data);
        });
    }

    private void _OnClickAgain(GameObject go)
    {
        Audio.PlayClickOk();
        // The module is added with the same _data once the hero load completes; until then nothing
        // new starts.
        VersionHelper.instance.LoadFlightHero(_data,()=>
        {
            Basic.Managers.ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), _data);
        });
    }

    private void _OnClickClose(GameObject go)
	{
		Audio.PlayClickClose();
	}

    MutualDotaData _data;
    /// <summary>
    /// isFightEnd picks which of the two parent groups is visible: true shows goParent2 and hides
    /// goParent1. If data is null, only the visibility changes and the previous labels and _data
    /// are kept.
    /// </summary>
    public void GetRewardFightData(MutualDotaData data, bool isFightEnd = false)
    {
        Debug.Log("GetRewardFightData" + isFightEnd);
        goParent1.SetActive(!isFightEnd);
        goParent2.SetActive(isFightEnd);
        if (data != null)
        {
            Debug.Log("md != null");
            _data = data;

            name1.text = _data.playerName1;
            level1.text = _data.playerlevel1.ToString();
            imgItem1.spriteName = _data.playerIcon1.ToString();

            // The two result marks are always opposite: when the attacker wins, side 1 gets the
            // victory sprite and side 2 the failed one, and the reverse when it loses.
            winOrLose1.spriteName = _data.isAttkerWin ? victorySpriteName : failedSpriteName;

            name2.text = _data.playerName2;
            level2.text = _data.playerlevel2.ToString();
            imgItem2.spriteName = _data.playerIcon2.ToString();
            winOrLose2.spriteName = _data.isAttkerWin ? failedSpriteName : victorySpriteName;

            _UpdateTeam(_data.dotaMyData, ph1);
            // Only the first entry of the opponent team list is shown in ph2.
            _UpdateTeam(_data.dotaOppData[0], ph2);
        }

    }

    /// <summary>
    /// Resizes the phalanx to one row of teamData.Count items and fills each slot with the hero at
    /// the same index. A null team leaves the phalanx as it was.
    /// </summary>
    private void _UpdateTeam(System.Collections.Generic.List<HeroData> teamData, Phalanx phalanx)
    {
        if (teamData != null)
        {
            phalanx.Reset(1, teamData.Count, teamData.Count);
            for (int i = 0; i < teamData.Count; i++)
            {
                Pool.GetComponent<HeroPhoto>(phalanx.items[i]).UpdateContent(teamData[i]);
            }
        }
    }
    #endregion // api methods
}
