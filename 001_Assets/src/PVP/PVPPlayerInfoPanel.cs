/*
 * Popup showing another player's PVP details. UpdatePlayerInfoPanel fills rank, power, name,
 * level, icon and win count from a Player_list. UpdatePlayerPetInfo builds one HeroPhoto per entry
 * of PVPProxy.playerPet_List and looks up each icon through cfg_pet_id. Clicking the mask sends
 * HIDE_PVP_PLAYERINFO_PANEL; that handler is added in _Init and removed in _Dispose.
 */
using UnityEngine;
using PureMVC.Patterns;
using Protocol;
using Data;
using MSG = NetProtocol;
public class PVPPlayerInfoPanel : Panel {
    #region  private reference
    private Layout_PVPPlayerInfoPanel _mLayout;

    private Layout_PVPPlayerInfoPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_PVPPlayerInfoPanel>();
            }
            return _mLayout;
        }
    }

    public PVPProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
        }
    }

    public UISprite pngPlayerIcon { get { return _layout.pngPlayerIcon; } }
    public UIAtlas uiAtlas { get { return _layout.uiAtlas; } }

    public UILabel txtPVPRank { get { return _layout.txtPVPRank; } }

    public UILabel txtAllHeroPower { get { return _layout.txtAllHeroPower; } }
    public UILabel txtName { get { return _layout.txtName; } }
    public UILabel txtLevel { get { return _layout.txtLevel; } }
    public UILabel txtWinCount { get { return _layout.txtWinCount; } }

    public Phalanx phalanx { get { return _layout.phalanx; } }
    #endregion

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
    }
    protected override void _Dispose()
    {
        // Mask may already be gone during disposal, in which case unhooking is skipped.
        if (Mask != null)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskClick;
        }
    }
    void _OnMaskClick(GameObject go)
    {
        PureMVC.Patterns.Facade.Instance.SendNotification("HIDE_PVP_PLAYERINFO_PANEL");
    }

    void _OnClickBtnClose(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_PVP_PLAYERINFO_PANEL");
    }

    public void UpdatePlayerInfoPanel(MSG.Player_list rank_player_list)
    {
        txtPVPRank.text = rank_player_list.rank.ToString();
        txtAllHeroPower.text = rank_player_list.power.ToString();
        txtName.text = rank_player_list.nickname;
        txtLevel.text = rank_player_list.player_level.ToString();
        // The icon is set through UIUtil.SetPlayerIconSprite rather than by assigning spriteName
        // directly.
        UIUtil.SetPlayerIconSprite(pngPlayerIcon, rank_player_list.playerIcon.ToString());
        txtWinCount.text = rank_player_list.win_count.ToString();
    }

    /// <summary>
    /// The pets are read from the proxy, so playerPet_List must be filled before this is called.
    /// </summary>
    public void UpdatePlayerPetInfo()
    {
        int count = proxy.playerPet_List.Length;
        // One item is laid out for every pet in the list.
        phalanx.Reset(1, count, count);
        for (int i = 0; i < count; i++)
        {
            // Level, star and grade come from the server entry; only the icon comes from local
            // hero data, keyed by cfg_pet_id.
            Pool.GetComponent<HeroPhoto>(phalanx.items[i]).UpdateContent(proxy.playerPet_List[i].hero_level, proxy.playerPet_List[i].star
            , proxy.playerPet_List[i].grade, HeroManager.instance.GetAllHeroByPetid(proxy.playerPet_List[i].cfg_pet_id).icon);
        }
    }
}
