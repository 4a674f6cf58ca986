/*
 * Renders one row of the guild activity ranking for the list in AllRankContainer5ActivityRank. The
 * list hands each row its GuildRankItemInfo through the data property, whose setter redraws the
 * row from that entry. Awake caches the widgets by child name, Start attaches a click listener,
 * and OnDestroy removes it.
 */
using UnityEngine;
using PureMVC.Patterns;
using Basic.Managers;
using NetProtocol;

public class AllRankContainer5ActivityRankItem : MonoBehaviour, IAsynPhalanxItem<GuildRankItemInfo>
{
    private UILabel _txtRank;

    private UILabel _txtName;

    private UILabel _txtActivity;

    private UISprite _imgBest;

    private UISprite _imgBg;

    private UISprite _imgPlayerIco;

    private UISprite _imgPlayerIcon_Frame;

    private UISprite _imgSpritebg;

    private GuildProxy _proxy;

    private GuildRankItemInfo _data;

    void Awake()
    {
        _InitReference();
    }

    private void _OnClick(GameObject go)
    {

    }

    void Start()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClick;
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnClick;
    }

    void _InitReference()
    {
        _txtRank = UIUtil.GetChildByName<UILabel>(gameObject, "txtRank");

        _txtName = UIUtil.GetChildByName<UILabel>(gameObject, "txtName");

        _txtActivity = UIUtil.GetChildByName<UILabel>(gameObject, "txtActivity");

        _imgBest = UIUtil.GetChildByName<UISprite>(gameObject, "imgSpBest");
        _imgBg = UIUtil.GetChildByName<UISprite>(gameObject, "imgBg");
        _imgPlayerIco = UIUtil.GetChildByName<UISprite>(gameObject, "imgPlayerIco");
        _imgPlayerIcon_Frame = UIUtil.GetChildByName<UISprite>(gameObject, "imgPlayerIcon_Frame");
        _imgSpritebg = UIUtil.GetChildByName<UISprite>(gameObject, "imgSpritebg");   

        _proxy = Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
    }

    void _UpdataData(GuildRankItemInfo tData)
    {
        _data = tData;

        // Ranks 1–3 hide the number and show a badge; other ranks show the number.
        if (data.rank_index > 3 || data.rank_index < 1)
        {
            _txtRank.gameObject.SetActive(true);
            _imgBest.gameObject.SetActive(false);
        }
        else
        {
            _txtRank.gameObject.SetActive(false);
            _imgBest.gameObject.SetActive(true);
        }

        // Every case sets the background, so a row given a new entry never keeps an old top-three
        // background. The badge sprite is set only for ranks 1–3 and stays hidden otherwise, so a
        // stale name is never visible. Example: rank 2 uses SECONDSP and SECOND_BG, while rank 7
        // uses FOURTH_BG.
        switch (data.rank_index)
        {
            case 1:
                _imgBest.spriteName = AllRankPanel.FIRSTSP;
                _imgBg.spriteName = AllRankPanel.FIRST_BG;
                break;
            case 2:
                _imgBest.spriteName = AllRankPanel.SECONDSP;
                _imgBg.spriteName = AllRankPanel.SECOND_BG;
                break;
            case 3:
                _imgBest.spriteName = AllRankPanel.THIRDSP;
                _imgBg.spriteName = AllRankPanel.THIRD_BG;
                break;
            default :
                _imgBg.spriteName = AllRankPanel.FOURTH_BG;
                break;
        }

        // The number is written for every rank, even when the label is hidden.
        _txtRank.text = data.rank_index.ToString();
        _txtName.text = data.guild_name;
        _txtActivity.text = OTManager.Get("guild_activity_value") + data.others.ToString();

        _imgPlayerIco.spriteName = data.icon;
    }

    #region IAsynPhalanxItem<GuildRankItemInfo> implementation

    public GuildRankItemInfo data
    {
        get
        {
            return _data;
        }
        // A null value clears _data and leaves the widgets as they were. Any non-null value
        // redraws the row, even when the same object is set again.
        set
        {
            if (value != _data)
            {
                _data = value;
            }
            if (_data != null)
            {
                _UpdataData(_data);
            }
        }
    }

    #endregion
}
