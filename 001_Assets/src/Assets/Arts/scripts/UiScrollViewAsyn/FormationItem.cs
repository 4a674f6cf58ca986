/*
 * Drives one hero cell in the formation scroll lists. Assigning data redraws a HeroPhoto portrait,
 * the HP and MP bars, the dead label and the team badge. A click adds the hero to the current team
 * or removes it, through the FormationProxy fetched from the PureMVC facade. The cell keeps no
 * team state of its own: it recomputes its display from the proxy and from
 * HeroManager.instance.usedHeroData on each assignment. The click handler is hooked in Awake and
 * unhooked in OnDestroy on the same UIEventListener.
 */
using Basic.Managers;
using PureMVC.Patterns;
using UnityEngine;

[RequireComponent(typeof(HeroPhoto))]
public class FormationItem : MonoBehaviour, IAsynPhalanxItem<HeroData>
{
    /// <summary>
    /// Cached Layout_FormationItem, filled lazily by _layout on first access, so the pass-through
    /// properties below work from any callback.
    /// </summary>
    private Layout_FormationItem _mLayout;

    private HeroData _data;

    private Layout_FormationItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_FormationItem>();
            }
            return _mLayout;
        }
    }

    public Color darkColor
    {
        get { return _layout.darkColor; }
    }

    public UISprite imgHP
    {
        get { return _layout.imgHP; }
    }

    public UISprite imgMP
    {
        get { return _layout.imgMP; }
    }

    public UILabel txtDead
    {
        get { return _layout.txtDead; }
    }

    public GameObject barState
    {
        get { return _layout.barState; }
    }

    public UISprite imgChcker
    {
        get { return _layout.imgChcker; }
    }

    public UISprite imgTeamNum
    {
        get { return _layout.imgTeamNum; }
    }

    /// <summary>
    /// Any non-null assignment redraws the cell, even when it is the same reference, so reassigning
    /// the same hero refreshes it after team changes. Assigning null stores null but leaves the
    /// previous visuals in place.
    /// </summary>
    public HeroData data
    {
        get
        {
            return _data;
        }
        set
        {
            if (value != _data)
            {
                _data = value;
            }
            if (_data != null)
            {
                _UpdateContent(_data);
            }
        }
    }

    /// <summary>
    /// Fetched from the facade on every access instead of being cached in a field.
    /// </summary>
    public FormationProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(FormationProxy.NAME) as FormationProxy; }
    }


    void Awake()
    {
        // The same listener is unsubscribed in OnDestroy, so the handler never outlives this
        // object.
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClickFormationItem;
    }

    /// <summary>
    /// Public entry point that runs the same toggle as a click, without needing the sender
    /// GameObject.
    /// </summary>
    public void OnClickFormationItem()
    {
        _OnClickFormationItem(gameObject);
    }

    /// <summary>
    /// 英雄被划入开打队伍 或 从开打队伍中滑出
    /// </summary>
    void _OnClickFormationItem(GameObject go)
    {
        // A hero already numbered into a different team is blocked with a hint naming that team.
        // For example, a hero on team 2 clicked while team 1 is current only shows the hint.
        if (proxy.GetTeamNum(_data) > 0 && proxy.currentTeamNum != proxy.GetTeamNum(_data))
        {
            Hint.Show(OTManager.Get("guild_hero_had_select", proxy.GetTeamNum(_data).ToString()));
        }
        else
        {
            // Otherwise the click toggles membership. A member leaves. A non-member joins unless
            // the team already holds TEAMER_MAX_COUNT (5) heroes, in which case TEAM_FULL is
            // broadcast instead.
            if (proxy.IsInTeam(_data))
            {
                proxy.QuitTeam(_data);
            }
            else if (proxy.team.Count >= FormationPanel.TEAMER_MAX_COUNT)
            {
                //队伍满员
                Facade.Instance.SendNotification("TEAM_FULL");
            }
            else
            {
                proxy.JoinTeam(_data);
            }
        }
    }

    private void _UpdateContent(HeroData data)
    {
        _data = data;
        HeroPhoto head = Pool.GetComponent<HeroPhoto>(gameObject);
        head.UpdateContent(_data);

        // The collider is re-enabled on each refresh because the dead-hero branch below disables
        // it. A later refresh with a living hero must undo that.
        gameObject.GetComponent<BoxCollider>().enabled = true;
        //远征模块
        if (proxy.type == 3)
        {
            // A hero with no entry in usedHeroData is drawn at full HP and empty MP.
            if (!HeroManager.instance.usedHeroData.ContainsKey(data.tplID))
            {
                barState.SetActive(true);
                txtDead.enabled = false;
                imgHP.fillAmount = 1.0f;
                imgMP.fillAmount = 0f;
            }
            else
            {
                // A heroHp of -1 counts as full health, not dead. Any other value at or below zero
                // disables clicks, hides the bars and shows the dead label.
                if (HeroManager.instance.usedHeroData[data.tplID].heroHp <= 0 && HeroManager.instance.usedHeroData[data.tplID].heroHp != -1)
                {
                    gameObject.GetComponent<BoxCollider>().enabled = false;
                    barState.SetActive(false);
                    txtDead.enabled = true;
                }
                else
                {
                    barState.SetActive(true);
                    txtDead.enabled = false;
                    if (HeroManager.instance.usedHeroData[data.tplID].heroHp == -1)
                    {
                        imgHP.fillAmount = 1.0f;
                    }
                    else
                    {
                        // Example: heroHp 300 with maxHp 1200 gives a fillAmount of 0.25.
                        imgHP.fillAmount = (float)HeroManager.instance.usedHeroData[data.tplID].heroHp /
                                      HeroManager.instance.usedHeroData[data.tplID].maxHp;
                    }
                    
                    // MP fill is heroMp over the hero's maxEnergy, so 50 of 100 gives 0.5.
                    imgMP.fillAmount = (float)HeroManager.instance.usedHeroData[data.tplID].heroMp /
                                     (float)data.maxEnergy;
                }
            }
        }
        else
        {
            txtDead.enabled = false;
            barState.SetActive(false);
        }
        
        // Badge, tint and check mark are set last, after the bar and collider state.
        _UpdateState();
    }

    /// <summary>
    /// 头像显示状态
    /// </summary>
    private void _UpdateState()
    {

        HeroPhoto head = Pool.GetComponent<HeroPhoto>(gameObject);
        // There are three display cases. A hero with a team number gets a badge and a dark tint,
        // plus the check mark only if it is also in the current team. A current-team member
        // without a number is dark and checked. Anyone else is white, unless proxy.type is 3 and
        // the hero is dead, which darkens it.
        if (proxy.GetTeamNum(_data) > 0)
        {
            imgTeamNum.enabled = true;
            // Team numbers 1 to 4 each pick a badge sprite. Any other positive number leaves the
            // previous sprite showing while the badge stays enabled.
            switch (proxy.GetTeamNum(_data))
            {
                case 1:
                    imgTeamNum.spriteName = "gh16";
                    break;
                case 2:
                    imgTeamNum.spriteName = "gh17";
                    break;
                case 3:
                    imgTeamNum.spriteName = "gh18";
                    break;
                default:
                    break;

                case 4:
                    imgTeamNum.spriteName = "gh19";
                    break;
                
            }
            head.imgFrame.color = darkColor;
            head.imgPhoto.color = darkColor;
            if (proxy.IsInTeam(_data))
            {
                imgChcker.enabled = true;
            }
            else
            {
                imgChcker.enabled = false;
            }

        }
        else
        {
            imgTeamNum.enabled = false;
            if (proxy.IsInTeam(_data))
            {
                head.imgFrame.color = darkColor;
                head.imgPhoto.color = darkColor;
                imgChcker.enabled = true;
            }
            else
            {
                head.imgFrame.color = Color.white;
                head.imgPhoto.color = Color.white;
                imgChcker.enabled = false;
                if (proxy.type == 3 && HeroManager.instance.usedHeroData.ContainsKey(data.tplID) && HeroManager.instance.usedHeroData[data.tplID].heroHp <= 0 && HeroManager.instance.usedHeroData[data.tplID].heroHp != -1)
                {
                    head.imgFrame.color = darkColor;
                    head.imgPhoto.color = darkColor;
                    imgChcker.enabled = false;
                }
            }
        }
    }


    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnClickFormationItem;
        // Drops the hero reference along with the destroyed cell.
        _data = null;
    }
}
