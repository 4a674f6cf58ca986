/*
 * Renders one MatchData as an entry in the record list, with attacker details in the first team
 * column and defender details in the second. Assigning data redraws at once, and child references
 * are resolved on the first draw only. The win sprites are set opposite each other from
 * GUI_REFERENCES keys, so one side shows victory and the other fail.
 */
using UnityEngine;

public class FightRecordTeamItem : MonoBehaviour, IAsynPhalanxItem<MatchData>
{
    private MatchData _data;
    private Transform _trsTeam1;
    private Transform _trsTeam2;

    #region 战斗队伍1引用
    private UILabel _txtLevel_1;
    private UILabel _txtName_1;
    private UISprite _imgIsWin_1;
    private UISprite _imgPlayerIcon_1;
    private Phalanx _phxTeam_1;
    #endregion

    #region 战斗队伍2引用
    private UILabel _txtLevel_2;
    private UILabel _txtName_2;
    private UISprite _imgIsWin_2;
    private UISprite _imgPlayerIcon_2;
    private Phalanx _phxTeam_2;
    #endregion
    private GUI_REFERENCES _uiRef;
    private bool _isInitedReference;
    #region 构造属性
    /// <summary>
    /// Setting the value redraws immediately. The item doesn't need to have started first, because
    /// references are resolved on demand.
    /// </summary>
    public MatchData data
    {
        get { return _data; }
        set
        {
            _data = value;
            _UpdateContent();
        }
    }
    #endregion

    private void _UpdateContent()
    {
        _InitReference();
        #region 队伍1，队伍2
        string victory = _uiRef.GetStringByKey("victory_sprite");
        string fail = _uiRef.GetStringByKey("fail_sprite");
        _txtName_1.text = _data.atkerName;
        _txtLevel_1.text = _data.atkerLevel.ToString();
        _imgPlayerIcon_1.spriteName = _data.atkerIcon.ToString();
        // isAtkerWin true gives the first column the victory sprite and the second the fail
        // sprite, and false gives the reverse.
        _imgIsWin_1.spriteName = _data.isAtkerWin ? victory : fail;
        _UpdateHeroPhoto(_data.dotaAtkData, _phxTeam_1);

        _txtName_2.text = _data.dfserName;
        _txtLevel_2.text = _data.dfserLevel.ToString();
        _imgPlayerIcon_2.spriteName = _data.dfserIcon.ToString();
        _imgIsWin_2.spriteName = _data.isAtkerWin ? fail: victory;
        _UpdateHeroPhoto(_data.dotaDfsData, _phxTeam_2);
        #endregion
    }

    /// <summary>
    /// A null team leaves the phalanx as it was. Otherwise the phalanx is reset to one slot per
    /// hero, and each slot's HeroPhoto is filled in order.
    /// </summary>
    private void _UpdateHeroPhoto(HeroDynamicData[] teamData, Phalanx phalanx)
    {
        if (teamData != null)
        {
            phalanx.Reset(1, teamData.Length, teamData.Length);
            for (int i = 0; i < teamData.Length; i++)
            {
                Pool.GetComponent<HeroPhoto>(phalanx.items[i]).UpdateContent(teamData[i]);
            }
        }
    }

    /// <summary>
    /// Both team roots use the same child names, so each root is searched separately. The flag
    /// makes every later call return at once.
    /// </summary>
    private void _InitReference()
    {
        if (_isInitedReference) return;
        _trsTeam1 = UIUtil.GetChildByName<Transform>(gameObject, "trsTeam1");
        _trsTeam2 = UIUtil.GetChildByName<Transform>(gameObject, "trsTeam2");

        _txtLevel_1 = UIUtil.GetChildByName<UILabel>(_trsTeam1.gameObject, "txtPlayerLevel");
        _txtName_1 = UIUtil.GetChildByName<UILabel>(_trsTeam1.gameObject, "txtPlayerName");
        _imgIsWin_1 = UIUtil.GetChildByName<UISprite>(_trsTeam1.gameObject, "imgIsWin");
        _imgPlayerIcon_1 = UIUtil.GetChildByName<UISprite>(_trsTeam1.gameObject, "imgPlayerIcon");
        _phxTeam_1 = UIUtil.GetChildByName<Phalanx>(_trsTeam1.gameObject, "phxTeam");

        _txtLevel_2 = UIUtil.GetChildByName<UILabel>(_trsTeam2.gameObject, "txtPlayerLevel");
        _txtName_2 = UIUtil.GetChildByName<UILabel>(_trsTeam2.gameObject, "txtPlayerName");
        _imgIsWin_2 = UIUtil.GetChildByName<UISprite>(_trsTeam2.gameObject, "imgIsWin");
        _imgPlayerIcon_2 = UIUtil.GetChildByName<UISprite>(_trsTeam2.gameObject, "imgPlayerIcon");
        _phxTeam_2 = UIUtil.GetChildByName<Phalanx>(_trsTeam2.gameObject, "phxTeam");
        _uiRef = GetComponent<GUI_REFERENCES>();
        _isInitedReference = true;
    }
}
