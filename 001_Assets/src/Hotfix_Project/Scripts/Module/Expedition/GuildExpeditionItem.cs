/*
 * Renders one expedition chapter card in an async phalanx. Setting data stores the full chapter
 * list and this card's index, then fills in the name, suggested hero portraits, drop item icons
 * and boss icon. The card is tinted white when the chapter's openDay list contains BookManager's
 * today, and gray otherwise. A click on the background either requests activity data and asks for
 * the detail panel, or, on a closed day, opens a notice panel with the chapter's open days.
 */
using System.Collections.Generic;
using Basic.Managers;
using Config;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;


public class GuildExpeditionItem : MonoBehaviour, IAsynPhalanxItem<GuildExpeditionItem.Data>
{
    private UILabel _txtHeroName;
    private UISprite _imgBossIcon;
    private UIButton _btnBG;
    private Phalanx _heroPhalanx;
    private Phalanx _goodPhalanx;

    private Data _data;

    /// <summary>
    /// The whole chapter list plus this card's position; every lookup reads _chapter[_index] rather
    /// than _data.chapter.
    /// </summary>
    private List<BookChapter> _chapter;
    private int _index;

    public Data data
    {
        get { return _data; }
        set
        {
            _data = value;
            // Setting data rebuilds the card immediately, so the value must carry a non-null
            // chapter and chapters list.
            _UpdateContent(_data.chapter.chapter.name, _data.chapters.chapters, _data.index);
        }
    }

    public class Data
    {
        public BookChapter chapter;
        public BookChapters chapters;
        public int index;
    }

    public ActivityProxy proxy
    {
        get
        {
            // Looked up from the facade on each access rather than cached.
            return Facade.Instance.RetrieveProxy(ActivityProxy.NAME) as ActivityProxy;
        }
    }

    private void Awake()
    {
        _InitReference();
    }

    private void _InitReference()
    {
        // The null checks let this run from both Awake and _UpdateContent without searching for
        // the children a second time.
        if (_imgBossIcon == null)
            _imgBossIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgBossIcon");
        if (_txtHeroName == null)
            _txtHeroName = UIUtil.GetChildByName<UILabel>(gameObject, "txtNameLabel");
        if (_heroPhalanx == null)
            _heroPhalanx = UIUtil.GetChildByName<Phalanx>(gameObject, "ItemHero");
        if (_goodPhalanx == null)
            _goodPhalanx = UIUtil.GetChildByName<Phalanx>(gameObject, "ItemGood");
        if (_btnBG == null)
            _btnBG = UIUtil.GetChildByName<UIButton>(gameObject, "btnBG");
    }

    private void Start()
    {
        Pool.GetComponent<UIEventListener>(_btnBG).onClick += _OnClickItem;
    }

    private void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(_btnBG).onClick -= _OnClickItem;
    }

    private void _OnClickItem(GameObject go)
    {
        Audio.PlayClickOk();

        if (_chapter[_index].chapter.openDay.Exists(item => (int)item == BookManager.instance.today))
        {
            // The activity type is narrowed to a byte for the request, and the detail panel
            // notification carries this chapter.
            proxy.SendToGetActivityLevelData((byte)_chapter[_index].chapter.activityType);
            Facade.Instance.SendNotification("SHOW_GUILD_EXPEDITION_DETAIL_PANEL", _chapter[_index]);
        }
        else
        {
            var panel = Pool.GetUI<ActivityNoticePanel>("GUI_ActivityNoticePanel");
            // The notice panel receives the first turn's description, the open days, the name and
            // the drop goods.
            panel.UpdateActivityNoticePanel(((ActivityTurn)_chapter[_index].chapter.turns[0]).desc, _chapter[_index].chapter.openDay, _chapter[_index].chapter.name, _chapter[_index].chapter.dropGoods);
        }
    }

    private void _UpdateContent(string name, List<BookChapter> bookChapter, int index)
    {
        _InitReference();
        _chapter = bookChapter;
        _index = index;

        if (!string.IsNullOrEmpty(name))
        {
            _txtHeroName.text = name;
        }
        else
        {
            // An empty name keeps the previous label text and only logs an error.
            Debug.LogError("预言之池表没有配Boss名字!");
        }

        if (_chapter[_index].chapter.referHeros.Count > 0)
        {
            // The row count is the ceiling of heroes over columns: 7 heroes with 3 columns gives
            // (7 - 1) / 3 + 1 = 3 rows.
            _heroPhalanx.Reset((_chapter[_index].chapter.referHeros.Count - 1) / _heroPhalanx.maxColumns + 1, _heroPhalanx.maxColumns, _chapter[_index].chapter.referHeros.Count);
            for (var i = 0; i < _chapter[_index].chapter.referHeros.Count; i++)
            {
                var heroTpl = HeroManager.instance.GetHeroTplItem(_chapter[_index].chapter.referHeros[i]);

                // A hero id without a template leaves that portrait slot as it was.
                if (heroTpl != null)
                {
                    Pool.GetComponent<HeroPhoto>(_heroPhalanx.items[i]).UpdateContent(heroTpl.icon.ToString());
                }
            }
        }

        if (_chapter[_index].chapter.dropGoods.Count > 0)
        {
            // Drop goods always go in a single row sized to the goods count.
            _goodPhalanx.Reset(1, _goodPhalanx.maxColumns, _chapter[_index].chapter.dropGoods.Count);

            for (var i = 0; i < _chapter[_index].chapter.dropGoods.Count; i++)
            {
                var sprite = UIUtil.GetChildByName<UISprite>(_goodPhalanx.items[i], "imgIcon");
                sprite.spriteName = ItemManager.instance.GetGoodsEntity(_chapter[_index].chapter.dropGoods[i]).icon;
            }
        }

        // Tinting runs after the phalanxes are rebuilt, so the fresh cells also get the open or
        // closed color.
        if (_chapter[_index].chapter.openDay.Exists(item => (int)item == BookManager.instance.today))
        {
            var uiWidget = GetComponentsInChildren<UIWidget>();

            for (var i = 0; i < uiWidget.Length; i++)
            {
                uiWidget[i].color = Color.white;
            }

            UIUtil.SetButtonColor(_btnBG, Color.white);

        }
        else
        {
            var uiWidget = GetComponentsInChildren<UIWidget>();

            for (var i = 0; i < uiWidget.Length; i++)
            {
                uiWidget[i].color = UIUtil.GrayColor;
            }

            UIUtil.SetButtonColor(_btnBG, UIUtil.GrayColor);
        }

        UIUtil.SetPlayerIconSprite(_imgBossIcon, _chapter[_index].chapter.tpl.bossIcon.ToString());
    }
}
