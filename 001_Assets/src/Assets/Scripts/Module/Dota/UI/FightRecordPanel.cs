/*
 * Shows one or more recorded matches from a MutualDotaData as a swipeable group of team items,
 * with page dots when there is more than one. UpdateContent may arrive before or after _Init; the
 * data field and the init flag together make the content build once references exist. Centring a
 * record sets _index. _UpdateMutualData uses it to pick the match and build both hero sides for
 * the chosen perspective, and the watch and replay buttons then load the battle module with that
 * data.
 */
using Basic;
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;

public class FightRecordPanel : Panel
{
    private UILabel _txtTitle;
    private UIButton _btnWatch;
    private UIButton _btnExit;
    private UIButton _btnReplay;
    private UIButton _btnStatistics;
    private UIButton _btnClose;

    private Transform _barTitle;
    private AsynPhalanx _phxGroup;
    private AsynPhalanx _phxPages;
    private UICenterOnChild _uiCenterOnChild;

    private MutualDotaData _data;

    private bool _isReplayEnd;
    private bool _isInitedComplete;

    private int _index;
    /// <summary>
    /// Marks the panel as a masked popup before initialisation runs.
    /// </summary>
    protected override void _PreStart()
    {
        isPopup = true;
        hasMask = true;
    }

    /// <summary>
    /// Content is built here only if UpdateContent already supplied data; otherwise UpdateContent
    /// builds it when the data arrives, so either call order works.
    /// </summary>
    protected override void _Init()
    {
        _InitReference();
        _InitListener();
        _isInitedComplete = true;
        if (_data != null)
            _UpdateContent();
    }

    public void UpdateContent(MutualDotaData data, bool isReplayEnd = true)
    {
        _data = data;
        _isReplayEnd = isReplayEnd;
        if (_isInitedComplete)
            _UpdateContent();
    }

    private void _UpdateContent()
    {
        // After a replay ends, watch and close are hidden and replay, statistics and exit remain;
        // before that, the opposite set is hidden.
        if (_isReplayEnd)
        {
            _btnWatch.gameObject.SetActive(false);
            _btnClose.gameObject.SetActive(false);
        }
        else
        {
            _btnReplay.gameObject.SetActive(false);
            _btnStatistics.gameObject.SetActive(false);
            _btnExit.gameObject.SetActive(false);
        }
        // A single replay is wrapped into a list stored on _data itself, so the group and
        // _UpdateMutualData can both index it the same way.
        if (_data.replayDatas == null)
            _data.replayDatas = new List<MatchData> {_data.replayData};
        var loginDatas = _data.replayDatas.ToArray();
        _phxGroup.Build<FightRecordTeamItem, MatchData>(1, loginDatas.Length, loginDatas);
        // Page dots are built only when there is more than one record; otherwise their row is
        // hidden.
        if (loginDatas.Length > 1)
        {
            _phxPages.Build<AsynPhalanxItem, object>(1, loginDatas.Length, loginDatas);
            _phxPages.AlignMiddle();
        }
        else{
            _phxPages.gameObject.SetActive(false);
        }
    }

    private void _InitReference()
    {
        _txtTitle = UIUtil.GetChildByName<UILabel>(gameObject, "txtTitle");
        _btnWatch = UIUtil.GetChildByName<UIButton>(gameObject, "btnWatch");
        _btnExit = UIUtil.GetChildByName<UIButton>(gameObject, "btnExit");
        _btnReplay = UIUtil.GetChildByName<UIButton>(gameObject, "btnReplay");
        _btnStatistics = UIUtil.GetChildByName<UIButton>(gameObject, "btnStatistics");
        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose");
        _barTitle = UIUtil.GetChildByName<Transform>(gameObject, "barTitle");
        var asynPhalanxs = GetComponentsInChildren<AsynPhalanx>(true);
        _phxGroup = UIUtil.GetComponentByName<AsynPhalanx>(asynPhalanxs, "phxGroup");
        _phxPages = UIUtil.GetComponentByName<AsynPhalanx>(asynPhalanxs, "phxPages");
        _uiCenterOnChild = _phxGroup.GetComponent<UICenterOnChild>();
    }

    private void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(_btnWatch.gameObject).onClick += _OnClickBtnWatch;
        Pool.GetComponent<UIEventListener>(_btnExit.gameObject).onClick += _OnClickBtnExit;
        Pool.GetComponent<UIEventListener>(_btnReplay.gameObject).onClick += _OnClickBtnReplay;
        Pool.GetComponent<UIEventListener>(_btnStatistics.gameObject).onClick += _OnClickBtnStatistics;
        Pool.GetComponent<UIEventListener>(_btnClose.gameObject).onClick += _OnClickBtnClose;
        _uiCenterOnChild.onMoveFinished += _OnMoveFinished;
    }

    private void _OnMoveFinished()
    {
        // IndexOf gives -1 when the centred object isn't a group item, and the clamp turns that
        // into 0. The matching page dot turns white and the rest turn gray.
        _index = Mathf.Clamp(_phxGroup.items.IndexOf(_uiCenterOnChild.centeredObject), 0, _phxGroup.items.Count - 1);
        for (int i = 0; i < _phxPages.items.Count; i++)
        {
            if (i == _index)
            {
                _phxPages.items[i].GetComponent<UISprite>().color = Color.white; 
            }
            else
            {
                _phxPages.items[i].GetComponent<UISprite>().color = UIUtil.GrayColor; 
            }
        }
    }
    #region 观看战斗回放
    private void _OnClickBtnWatch(GameObject go)
    {
        Audio.PlayClickOk();
        _UpdateMutualData();
        // Hero resources load asynchronously. The panel is recycled and the battle module added
        // only in the callback.
        VersionHelper.instance.LoadFlightHero(_data, () =>
            {
                Pool.Recycle(gameObject);
                ModuleManager.instance.AddAdditionalModule(typeof (DotaModule), _data);
            });
    }
    #endregion
    #region 退出回放
    private void _OnClickBtnExit(GameObject go)
    {
        Audio.PlayClickOk();
        // Clears the battle UI and removes the battle module before sending the exit notification
        // with the data and false.
        Facade.Instance.SendNotification("DOTA_CLEAR_UI");
        ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));//去除战斗模块
        Facade.Instance.SendNotification("EXTERNAL_EXIT_DOTA", new object[] { _data, false });
        Pool.Recycle(gameObject);
    }
    #endregion
    #region 回放相同战斗
    private void _OnClickBtnReplay(GameObject go)
    {
        // Unlike watch, the current battle UI and module are torn down first; the chosen record is
        // then loaded and the module added again.
        Facade.Instance.SendNotification("DOTA_CLEAR_UI");
        ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));//去除战斗模块
        _UpdateMutualData();
        VersionHelper.instance.LoadFlightHero(_data, () =>
        {
            Pool.Recycle(gameObject);
            ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), _data);
        });
    }
    #endregion
    #region 打开伤害统计界面
    private void _OnClickBtnStatistics(GameObject go)
    {
        Audio.PlayClickOk();
        Pool.GetUI<DotaStatistics>("GUI_DotaDataUI", true);
    }
    #endregion
    #region 关闭结算界面
    private void _OnClickBtnClose(GameObject go)
    {
        Pool.Recycle(gameObject);
        Audio.PlayClickClose();
    }
    #endregion
    #region 更新战斗数据
    /// <summary>
    /// Picks the record at _index when a list exists, then rebuilds both sides as cloned HeroData
    /// carrying their dynamic and per-slot equipment data. With useMyPerspective the attackers
    /// become my side; otherwise the defenders do. In both branches my side's dynamic entries get
    /// ownerID set to the attacker ID, and the opponents form a single wave.
    /// </summary>
    private void _UpdateMutualData()
    {
        if (_data.replayDatas != null)
        {
            _data.replayData = _data.replayDatas[_index];
        }
        if (_data.useMyPerspective)
        {
            _data.dotaMyData = new List<HeroDynamicData>(_data.replayData.dotaAtkData)
                .ConvertAll(d =>
                {
                    var hd = HeroManager.instance.GetHeroDataClone(d.tplID);
                    hd.dynamicData = d;
                    // Each equipment dynamic entry is attached to the equipment slot given by its
                    // positionIndex.
                    d.BuildEquipDynamicData(hd).ForEach(de =>
                    {
                        hd.equips[de.positionIndex].dynamicData = de;
                    });
                    d.ownerID = _data.replayData.atkerID;
                    return hd;
                });
            _data.dotaOppData = new List<List<HeroData>>();
            _data.dotaOppData.Add(new List<HeroDynamicData>(_data.replayData.dotaDfsData)
                .ConvertAll(d =>
                {
                    var hd = HeroManager.instance.GetHeroDataClone(d.tplID);
                    hd.dynamicData = d;

                    d.BuildEquipDynamicData(hd).ForEach(de =>
                    {
                        hd.equips[de.positionIndex].dynamicData = de;
                    });
                    return hd;
                }));
        }
        else
        {
            _data.dotaMyData = new List<HeroDynamicData>(_data.replayData.dotaDfsData)
                .ConvertAll(d =>
                {
                    var hd = HeroManager.instance.GetHeroDataClone(d.tplID);
                    hd.dynamicData = d;
                    d.BuildEquipDynamicData(hd).ForEach(de =>
                    {
                        hd.equips[de.positionIndex].dynamicData = de;
                    });
                    d.ownerID = _data.replayData.atkerID;
                    return hd;
                });
            _data.dotaOppData = new List<List<HeroData>>();
            _data.dotaOppData.Add(new List<HeroDynamicData>(_data.replayData.dotaAtkData)
                .ConvertAll(d =>
                {
                    var hd = HeroManager.instance.GetHeroDataClone(d.tplID);
                    hd.dynamicData = d;
                    d.BuildEquipDynamicData(hd).ForEach(de =>
                    {
                        hd.equips[de.positionIndex].dynamicData = de;
                    });
                    return hd;
                }));
        }
    }
    #endregion

    /// <summary>
    /// Removes exactly the handlers _InitListener added.
    /// </summary>
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_btnWatch.gameObject).onClick -= _OnClickBtnWatch;
        Pool.GetComponent<UIEventListener>(_btnExit.gameObject).onClick -= _OnClickBtnExit;
        Pool.GetComponent<UIEventListener>(_btnReplay.gameObject).onClick -= _OnClickBtnReplay;
        Pool.GetComponent<UIEventListener>(_btnStatistics.gameObject).onClick -= _OnClickBtnStatistics;
        Pool.GetComponent<UIEventListener>(_btnClose.gameObject).onClick -= _OnClickBtnClose;
        _uiCenterOnChild.onMoveFinished -= _OnMoveFinished;
    }
}
