/*
 * Runs the formation screen. It lays out heroes in three scroll lists by front, middle and back
 * filter, shows team tabs, team power and enemy teams, and routes button clicks to FormationProxy,
 * which holds all team state. _Init wires the listeners and configures the tabs. When proxy.type
 * is 6, _Init also starts a 60-second countdown that calls proxy.Quit at zero. _Dispose stops that
 * coroutine and removes the same listeners. UpdateContent rebuilds every list and label from the
 * proxy, while the FormationItem cells read the same proxy for their own state. The fight, save,
 * reset and close buttons use proxy.type to decide whether to save, close the module or show a
 * hint.
 */
using System.Collections;
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Patterns;
using UnityEngine;

public class FormationPanel : Panel
{
    /// <summary>
    /// Maximum heroes per team. FormationItem checks proxy.team against it, and the tab labels show
    /// it as the denominator.
    /// </summary>
    public const int TEAMER_MAX_COUNT = 5;

    /// <summary>
    /// Columns per row passed to AsynPhalanx.Build. The row formula in _ShowHeroByFilterType also
    /// divides by 2.
    /// </summary>
    public const int MAX_HEROS_PER_ROW = 2;

    private Layout_FormationPanel _mLayout;

    private MutualDepthController _layerManager;

    private UIPanel _uiScrollViewPanel;

    private string _selectHeroNotice;

    private FormationProxy.FilterType _filterType;

    /// <summary>
    /// Countdown seconds for the type 6 timer.
    /// </summary>
    private int _time = 60;

    private bool canForceQuit = false;

    private Layout_FormationPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_FormationPanel>();
            }

            return _mLayout;
        }
    }

    public UILabel txtPower
    {
        get { return _layout.txtPower; }
    }

    public AsynPhalanx firstPhalanx
    {
        get { return _layout.firstPhalanx; }
    }

    public AsynPhalanx secondPhalanx
    {
        get { return _layout.secondPhalanx; }
    }

    public AsynPhalanx thirdPhalanx
    {
        get { return _layout.thirdPhalanx; }
    }

    public UIButton btnClose
    {
        get { return _layout.btnClose; }
    }

    public UIButton btnWebClose
    {
        get { return _layout.btnWebClose; }
    }


    public UIButton btnFight
    {
        get { return _layout.btnFight; }
    }

    public UILabel txtfight
    {
        get { return _layout.txtfight; }
    }

    public UISprite imgFight
    {
        get { return _layout.imgFight; }
    }

    public UISprite imgConfirm
    {
        get { return _layout.imgConfirm; }
    }

    public UILabel txtExpeditionLimit
    {
        get { return _layout.txtExpeditionLimit; }
    }

    public int btnMenuSeletedDepth
    {
        get { return _layout.btnMenuSeletedDepth; }
    }

    public int btnMenuUnselectDepth
    {
        get { return _layout.btnMenuUnselectDepth; }
    }

    public UIScrollView uiScrollView
    {
        get { return _layout.uiScrollView; }
    }

    public List<UISprite> animationLight
    {
        get { return _layout.animationLight; }
    }

    public Color hoverColor
    {
        get { return _layout.hoverColor; }
    }

    public string offsetSpriteName
    {
        get { return _layout.offsetSpriteName; }
    }

    public int offset
    {
        get { return _layout.offset; }
    }

    public Phalanx phalanxBtn
    {
        get { return _layout.phalanxBtn; }
    }

    public GameObject goTeamBtnParent
    {
        get { return _layout.goTeamBtnParent; }
    }

    public UIButton btnReset
    {
        get { return _layout.btnResetTeam; }
    }

    public UIButton btnGuildTeamSave
    {
        get { return _layout.btnGuildTeamSave; }
    }

    public UILabel txtTeamNum
    {
        get { return _layout.txtTeamNum; }
    }

    public Phalanx enemyPhalanx
    {
        get { return _layout.enemyPhalanx; }
    }

    public GameObject goTimeParent
    {
        get { return _layout.goTimeParent; }
    }

    public UILabel txtTimeCount
    {
        get { return _layout.txtTimeCount; }
    }

    public FormationProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(FormationProxy.NAME) as FormationProxy; }
    }

    protected override void _Init()
    {
        // Reset here because _Dispose leaves it at 0.
        _time = 60;

        // Highlight sprites start invisible; TeamFull fades them in and back out.
        animationLight.ForEach(it => { it.alpha = 0f; });
        _selectHeroNotice = OTManager.Get("select_hero_to_fight");


        // UI事件监听
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnFight).onClick += _OnClickBtnFight;
        Pool.GetComponent<UIEventListener>(btnGuildTeamSave).onClick += _OnClickGuildTeamSave;
        // Tabs are reset to proxy.maxTeamCount entries before the loop indexes phalanxBtn.items up
        // to that count.
        phalanxBtn.Reset(proxy.maxTeamCount,1,proxy.maxTeamCount);
        for (int i = 0; i < proxy.maxTeamCount; i++)
        {
            if (i == 0)
            {
                UIUtil.GetChildByName<UISprite>(phalanxBtn.items[i], "point").enabled = false;
            }
            Pool.GetComponent<UIEventListener>(phalanxBtn.items[i]).onClick += _OnClickTeam;
            // The label key is built from a one-based index, so i = 0 reads guild_team_1.
            UIUtil.GetChildByName<UILabel>(phalanxBtn.items[i], "teamNum").text = OTManager.Get("guild_team_" + (i + 1));
            phalanxBtn.items[i].GetComponent<UIButton>().isEnabled = true;
            // Only the first four tabs get a sprite here. Any later tab keeps its existing sprite.
            switch (i)
            {
                case 0:
                    UIUtil.SetButtonSpriteName(phalanxBtn.items[i].GetComponent<UIButton>(), "gh11");
                    break;
                case 1:
                    UIUtil.SetButtonSpriteName(phalanxBtn.items[i].GetComponent<UIButton>(), "gh12");
                    break;
                case 2:
                    UIUtil.SetButtonSpriteName(phalanxBtn.items[i].GetComponent<UIButton>(), "gh15");
                    break;
                case 3:
                    UIUtil.SetButtonSpriteName(phalanxBtn.items[i].GetComponent<UIButton>(), "gh13");
                    break;
            }
        }

        // For type 6, each tab i is enabled only when proxy.enemy has a team with teamId i + 1
        // that has heroes and passes GuildManager.IsTeamAvailable.
        if (proxy.type == 6)
        {
            txtTimeCount.text = _time.ToString();
            // Started by name so that StopCoroutine("_TimeCount") in _Dispose can stop it.
            this.StartCoroutine("_TimeCount");
            _UpdateEnemyTeam(proxy.currentTeamNum);
            for (int i = 0; i < proxy.maxTeamCount; i++)
            {
                NetProtocol.PlayerTeams team = proxy.enemy.Find(item => item.teamId == (i +1));
                if (team == null)
                {
                    phalanxBtn.items[i].GetComponent<UIButton>().isEnabled = false;
                }
                else
                {
                    if (team.heros.Length > 0 && GuildManager.instance.IsTeamAvailable(team))
                    {
                        phalanxBtn.items[i].GetComponent<UIButton>().isEnabled = true;
                    }
                    else
                    {
                        phalanxBtn.items[i].GetComponent<UIButton>().isEnabled = false;
                    }
                }
            }
        }
        Pool.GetComponent<UIEventListener>(btnReset).onClick += _OnClickBtnReset;
        // Unity's implicit bool check skips this when the layout has no btnWebClose.
        if (btnWebClose)
        {
            btnWebClose.gameObject.SetActive(false);
        }
        btnClose.gameObject.SetActive(true);
        _uiScrollViewPanel = uiScrollView.gameObject.GetComponent<UIPanel>();

        // _uiScrollViewPanel is used by GetScrollViewPanelCenter.
        if (_uiScrollViewPanel == null)
        {
            Log.Debug("UIScrollView Panel No Find ！！！");
        }
        UpdateContent();

        // SHOW_TEAMER is sent after a 0.21-second delay; _Dispose cancels it if it is still
        // pending.
        Invoke("_showSelectHero", 0.21f);
    }

    /// <summary>
    /// Counts down once per second. Starting from 60, the first pass shows 59 immediately. After 60
    /// one-second waits _time is 0, and the next pass shows 0 and calls proxy.Quit.
    /// </summary>
    IEnumerator _TimeCount()
    {
        while (true)
        {
            if (_time > 0)
            {
                _time--;
                txtTimeCount.text = _time.ToString();
                yield return new WaitForSeconds(1);
            }
            else
            {
                txtTimeCount.text =  _time.ToString();
                proxy.Quit();
                yield break;
            }
        }
    }

    void _OnClickTeam(GameObject go)
    {
       // Maps the clicked tab to its list index and then to a one-based team number, so the third
       // tab selects team 3. An unmatched object shows a hint containing -1.
       int index = phalanxBtn.items.FindIndex(item => item == go);
        if (index >= 0)
        {
            _OnClickTeam(index + 1);
        }
        else
        {
            Hint.Show("index下标不正确" + index);
        }
    }

    void _OnClickTeam(int teamNum)
    {
        proxy.ChangeTeam(teamNum);
    }



    private void _showSelectHero()
    {
        Facade.Instance.SendNotification("SHOW_TEAMER");
    }

    protected override void _Dispose()
    {
        // Zeroing _time and stopping the coroutine by name keeps a pending countdown from calling
        // proxy.Quit after disposal.
        _time = 0;
        this.StopCoroutine("_TimeCount");
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnFight).onClick -= _OnClickBtnFight;
        Pool.GetComponent<UIEventListener>(btnGuildTeamSave).onClick -= _OnClickGuildTeamSave;
        // Unsubscribes as many tabs as _Init subscribed, which relies on proxy.maxTeamCount being
        // unchanged since then.
        for (int i = 0; i <proxy.maxTeamCount;i ++ )
        {
            Pool.GetComponent<UIEventListener>(phalanxBtn.items[i]).onClick -= _OnClickTeam;
        }
        Pool.GetComponent<UIEventListener>(btnReset).onClick -= _OnClickBtnReset;

        if (IsInvoking("_showSelectHero"))
            CancelInvoke("_showSelectHero");
    }

    void _OnClickGuildTeamSave(GameObject go)
    {
        Audio.PlayClickOk();
        int num = 0;
        // Sums heroes across every guild team. The panel saves and removes the module only when at
        // least one team holds a hero.
        foreach (List<HeroData> heros in proxy.guildTeam.Values)
        {
            num += heros.Count;
        }
        if (num != 0)
        {
            proxy.SaveAndQuit();
            ModuleManager.instance.RemoveAdditionalModule(typeof(FormationModule));
        }
        else
        {
            Hint.Show(OTManager.Get("guild_team_empty"));
        }
       
    }

    void _OnClickBtnReset(GameObject go)
    {
        proxy.ResetTeam();
    }

    public void TeamFull()
    {
        // Each highlight sprite gets its own independent fade coroutine.
        animationLight.ForEach(item =>
        {
            HighLight(item);
        });
    }

    public void HighLight(UISprite sprite)
    {
        StartCoroutine(_HightLight(sprite));
    }

    /// <summary>
    /// Raises alpha from 0 to 0.99 over 0.3 seconds. It then counts the same elapsed time back down
    /// to fade out, and the final line leaves alpha at exactly 0.
    /// </summary>
    IEnumerator _HightLight(UISprite sprite)
    {
        float time = 0;
        float fadeInTime = 0.3f;
        while (time < fadeInTime)
        {
            yield return null;
            time += Time.deltaTime;
            sprite.alpha = Mathf.Lerp(0,0.99f,time/fadeInTime);

        }
        while (time > 0f)
        {
            yield return null;
            time-=Time.deltaTime;
            sprite.alpha = Mathf.Lerp(0, 0.99f, time / fadeInTime);

        }
        sprite.alpha = 0f;


    }

    public void OnClickBtnFight()
    {
        _OnClickBtnFight(gameObject);
    }

    void _OnClickBtnFight(GameObject go)
    {
        Audio.PlayClickOk();

        // For any type other than 6, an empty proxy.team only shows the select-hero hint.
        // Otherwise the team is saved through SaveAndQuit. Type 2 then also removes
        // FormationModule and returns, and type 1 sends STORE_BATTLE_PANEL_INFO.
        if (proxy.type != 6)
        {
            if (proxy.team.Count > 0)
            {
                proxy.SaveAndQuit();
                if (proxy.type == 2)
                {
                    ModuleManager.instance.RemoveAdditionalModule(typeof(FormationModule));
                    return;
                }
                if (proxy.type == 1)
                {
                    Facade.Instance.SendNotification("STORE_BATTLE_PANEL_INFO");
                }
            }
            else
            {
                Hint.Show(_selectHeroNotice);
                return;
            }
        }
        else
        {
            // For type 6, heroes are counted across all guild teams, and saving happens only when
            // that total is non-zero.
            int num = 0;
            foreach (int item in proxy.guildTeam.Keys)
            {
                num += proxy.guildTeam[item].Count;
            }
            if (num == 0)
            {
                Hint.Show(_selectHeroNotice);
            }
            else
            {
                proxy.SaveAndQuit();
            }
        }

    }

    void _OnClickBtnClose(GameObject go)
    {
        Audio.PlayClip("Return");
        proxy.Quit();
    }

    /// <summary>
    /// 更新内容
    /// </summary>
    public void UpdateContent()
    {
       
        // Tabs and the save button start hidden and are re-shown below only for types 6 and 11.
        // Each call therefore derives this state from proxy.type alone.
        goTeamBtnParent.SetActive(false);
        btnGuildTeamSave.gameObject.SetActive(false);
        if (goTimeParent != null)
        {
            if (proxy.type != 6)
            {
                goTimeParent.SetActive(false);
            }
            else
            {
                goTimeParent.SetActive(true);
            }
        }


        // Type 2 swaps the fight image for the confirm image and retargets the button's tween.
        // Every other type uses the fight image.
        if (proxy.type == 2)
        {
            imgConfirm.enabled = true;
            txtfight.enabled = true;
            imgFight.enabled = false;
            btnFight.tweenTarget = imgConfirm.gameObject;
            imgFight.gameObject.SetActive(false);
        }
        else
        {
            imgConfirm.enabled = false;
            txtfight.enabled = false;
            imgFight.gameObject.SetActive(true);
            imgFight.enabled = true;
            btnFight.tweenTarget = imgFight.gameObject;
            if (proxy.type == 6 ||
                proxy.type == 11)
            {
                if (proxy.type == 11)
                {
                    btnGuildTeamSave.gameObject.SetActive(true);
                    imgFight.gameObject.SetActive(false);
                }

                if (proxy.type == 6)
                {
                    _UpdateEnemyTeam(proxy.currentTeamNum);
                }

                goTeamBtnParent.SetActive(true);
                for (int i = 0; i < proxy.maxTeamCount;i++ )
                {
                    // Each tab shows its team's hero count against TEAMER_MAX_COUNT. guildTeam is
                    // keyed by one-based team number, so keys 1 to maxTeamCount must all exist.
                    UIUtil.GetChildByName<UILabel>(phalanxBtn.items[i], "num").text = OTManager.Get("guild_team_num",proxy.guildTeam[i + 1].Count.ToString(), TEAMER_MAX_COUNT.ToString());
                }
            }

        }

        txtPower.text = proxy.teamPower.ToString();
        txtExpeditionLimit.enabled = proxy.type == 3;
        // All three lists are rebuilt on every call, each from its own filter.
        _ShowHeroByFilterType(FormationProxy.FilterType.Front, firstPhalanx);
        _ShowHeroByFilterType(FormationProxy.FilterType.Middle, secondPhalanx);
        _ShowHeroByFilterType(FormationProxy.FilterType.Back, thirdPhalanx);
    }

    private void _UpdateEnemyTeam(int teamNum)
    {
        txtTeamNum.text = OTManager.Get("guild_team_" + teamNum);
        // When no enemy team matches teamNum, the enemy slots stay as they were, but the label
        // above has already changed.
        NetProtocol.PlayerTeams heros = proxy.enemy.Find(item => item.teamId == teamNum);
        if (heros != null)
        {
            int count = heros.heros.Length;
            // Resizes the enemy phalanx to count slots so the loop can index items 0 to count - 1.
            enemyPhalanx.Reset(1, count, count);
            for (int i = 0; i < count; i++)
            {
                HeroPhoto head = Pool.GetComponent<HeroPhoto>(enemyPhalanx.items[i]);
                head.UpdateContent(heros.heros[i].level, (int)heros.heros[i].star, heros.heros[i].color,
                         HeroManager.instance.GetAllHeroByPetid(heros.heros[i].cfg_id).icon);
                // Only an hp of exactly 0 shows that slot's dead label.
                if (heros.heros[i].hp == 0)
                {
                    UIUtil.GetChildByName<UILabel>(enemyPhalanx.items[i], "txtdead").gameObject.SetActive(true);
                }
                else
                {
                    UIUtil.GetChildByName<UILabel>(enemyPhalanx.items[i], "txtdead").gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// 根据主角类型筛选英雄
    /// </summary>
    private void _ShowHeroByFilterType(FormationProxy.FilterType filterType, AsynPhalanx phalanx)
    {
        List<HeroData> list = proxy.GetFilterHeroes(filterType);
        // The row count is the ceiling of list.Count over 2. Five heroes give (5-1)/2+1 = 3 rows
        // and four give 2. An empty list gives (-1)/2+1 = 1, because integer division truncates
        // toward zero.
        phalanx.Build<FormationItem, HeroData>((list.Count - 1) / 2 + 1, MAX_HEROS_PER_ROW, list.ToArray());
    }

    /// <summary>
    /// 获取滚动区域面板的中心位置
    /// </summary>
    public Vector3 GetScrollViewPanelCenter()
    {
        // Converts the panel's four world corners into the scroll view's local space and returns
        // the midpoint of corners 0 and 2, which are diagonal corners. It needs _uiScrollViewPanel
        // from _Init.
        Vector3[] corners = _uiScrollViewPanel.worldCorners;
        for (int i = 0; i < 4; i++)
        {

            Vector3 v = corners[i];
            v = uiScrollView.gameObject.transform.InverseTransformPoint(v);
            corners[i] = v;
        }
        return Vector3.Lerp(corners[0], corners[2], 0.5f);
    }

}
