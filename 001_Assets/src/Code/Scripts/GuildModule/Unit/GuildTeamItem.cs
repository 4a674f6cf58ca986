/*
 * Displays one guild team as an item in an async grid. Setting data redraws the team label, a
 * background sprite chosen by team id and one hero photo per member id. The change button starts
 * hidden. Clicking it records the team in the guild proxy's selection and sends a notification.
 * UpdateGuildTeamItemSelectState then dims teams missing from the proxy's editor list and shows
 * their button, and UpdateBtnChangeState toggles the button directly. OnEnable must run before
 * data is assigned, because the redraw uses the widget and button it caches.
 */
using UnityEngine;
using NetProtocol;

using PureMVC.Patterns;

using Basic.Managers;
using Basic.Socials;

public class GuildTeamItem : MonoBehaviour ,IAsynPhalanxItem<GuildTeam>
{
    Phalanx _phylanx;

    Phalanx phylanx
    {
        get
        {
            if (_phylanx == null)
            {
                _phylanx = UIUtil.GetChildByName<Phalanx>(gameObject, "Phalanx");
            }

            return _phylanx;
        }
    }

    #region Instance

    UILabel _txtTeamNum;
    UISprite _imgTeamBg;
    UIButton _btnChange;
    UIWidget _widget;

    GuildTeam _data;

    public GuildTeam data
    {
        get
        {
            return _data;
        }
        set
        {
            _data = value;

            // Assigning data always triggers a full redraw, and that redraw clears the proxy's
            // team selection.
            UpdateGuildTeamItem();
        }
    }

    private GuildProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        }
    }
    
    #endregion

    private void OnEnable()
    {
        // The grid object's widget is what gets dimmed. The grid itself is found once through the
        // cached phylanx property.
        _widget = Pool.GetComponent<UIWidget>(phylanx.gameObject);
        if (_btnChange == null)
        {
            _btnChange = UIUtil.GetChildByName<UIButton>(gameObject, "btnChange");
        }

        if (_btnChange != null)
        {
            _btnChange.gameObject.SetActive(false);
            // The handler is added on each enable and removed in OnDisable, so enable and disable
            // cycles don't stack handlers.
            Pool.GetComponent<UIEventListener>(_btnChange).onClick += _OnClickChange;
        }
    }

    private void OnDisable()
    {
        if (_btnChange != null)
        {
            Pool.GetComponent<UIEventListener>(_btnChange).onClick -= _OnClickChange;
        }
    }

    private void _OnClickChange(GameObject go)
    {
        proxy.AddSelectTeam(_data.teamID);
        Facade.Instance.SendNotification("CHANGE_EDITOR_GUILD_TEAM_STATE");
    }

    public void UpdateGuildTeamItemSelectState()
    {
        // Teams in the editor list stay fully opaque with no button. Any other team drops to 0.2
        // alpha and gets a visible, clickable button.
        if (proxy.editorTeamList.Contains(_data.teamID))
        {
            _widget.alpha = 1;
            _btnChange.gameObject.SetActive(false);
        }
        else
        {
            _widget.alpha = 0.2f;
            _btnChange.GetComponent<BoxCollider>().enabled = true;
            _btnChange.gameObject.SetActive(true);
            UIUtil.SetButtonSpriteName(_btnChange, "gh27");
        }
    }

    public void UpdateBtnChangeState(bool isChanging)
    {
        _btnChange.GetComponent<BoxCollider>().enabled = isChanging;
        _btnChange.gameObject.SetActive(isChanging);
    }

    public void UpdateGuildTeamItem()
    {
        // Every redraw resets the shared selection, sets alpha back to 1, and hides the button and
        // makes it unclickable.
        proxy.ClearSelectTeam();
        _widget.alpha = 1;
        _btnChange.GetComponent<BoxCollider>().enabled = false;
        UIUtil.SetButtonSpriteName(_btnChange, "gh20");

        _btnChange.gameObject.SetActive(false);

        if (_imgTeamBg == null)
        {
            _imgTeamBg = UIUtil.GetChildByName<UISprite>(gameObject, "teamBg");
        }
        if (_txtTeamNum == null)
        {
            _txtTeamNum = UIUtil.GetChildByName<UILabel>(_imgTeamBg.gameObject, "Label");
        }
        
        _txtTeamNum.text = OTManager.Get("guild_team_" + _data.teamID);
        // Team ids 1 to 4 each map to a background sprite. Any other id keeps whatever sprite was
        // already set.
        switch (_data.teamID)
        {
            case 1:
                _imgTeamBg.spriteName = "gh11";
            break;
            case 2:
                _imgTeamBg.spriteName = "gh12";
            break;
            case 3:
                _imgTeamBg.spriteName = "gh15";
            break;
            case 4:
                _imgTeamBg.spriteName = "gh13";
            break;
        }

        // The grid is reset to the number of member ids, and the loop fills photo i with the hero
        // for member id i.
        phylanx.Reset(1,_data.teamersId.Length, _data.teamersId.Length);

        for (int i=0;i<_data.teamersId.Length;i++)
        {        
            Pool.GetComponent<HeroPhoto>(phylanx.items[i]).UpdateContent(HeroManager.instance.GetHeroByPetid(_data.teamersId[i]));
        }
    }
}
