/*
 * A list cell that shows one hero, drawn one way when the hero is owned (it has dynamicData) and
 * another, greyed way when it is not. Assigning data or calling UpdateItem redraws the cell, and
 * the widgets come lazily from a Layout_GetHeroItem on the same object. A click on an owned hero
 * loads that hero through VersionHelper and then sends SHOW_ALLHERO_DETAIL_PANEL. A click on an
 * unowned hero calls HeroProxy.HeroUpdate instead. Clicks read _currentHeroData, which only
 * UpdateItem sets, so a cell must be drawn before it is clicked.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;
using Basic.Managers;
using Basic;

public class GetHeroItem : MonoBehaviour, IAsynPhalanxItem<HeroData>
{
    #region private

    /// <summary>
    /// Sprite shown in an equipment slot that is empty but can be filled; it is tinted green or
    /// yellow below.
    /// </summary>
    private const string _addGray = "Add_gray";
    private Layout_GetHeroItem _mLayout = null;
    private HeroData _currentHeroData = null;

    /// <summary>
    /// Fetched on first access and cached, so each widget property costs one GetComponent at most.
    /// </summary>
    private Layout_GetHeroItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GetHeroItem>();
            }

            return _mLayout;
        }
    }

    /// <summary>
    /// Resting local position of the star row, captured on the first UpdateItem while still zero.
    /// Each redraw centres the row relative to it, so offsets do not pile up.
    /// </summary>
    private Vector3 pos = new Vector3(0, 0, 0);
    /// <summary>
    /// Set once a greyed (unowned) hero is drawn. The next UpdateItem restores white colours and
    /// visible widgets before drawing, so a reused cell does not stay grey.
    /// </summary>
    private bool desin = false;
    private bool isSet = false;
    #endregion
    public Phalanx ph { get { return _layout.ph; } }
    public UISprite herokind { get { return _layout.herokind; } }
    public UILabel name { get { return _layout.name; } }
    public UISprite bg { get { return _layout.bg; } }
    public UISprite imgItem { get { return _layout.imgItem; } }
    public UISprite selecticon { get { return _layout.selecticon; } }
    public UILabel level { get { return _layout.level; } }
    public UISprite isCan { get { return _layout.isCan; } }
    public List<GameObject> equip { get { return _layout.equip; } }
    public List<UISprite> icons { get { return _layout.icons; } }
    public UILabel txtGradeLevel { get { return _layout.txtGradeLevel; } }
    public GameObject slider { get { return _layout.slider; } }

    public HeroData currentHeroData { get { return _currentHeroData; } }

    public Color colorYellow { get { return _layout.colorYellow; } }
    public Color colorGreen { get { return _layout.colorGreen; } }

    /// <summary>
    /// Looked up from the PureMVC facade on every access; nothing is cached.
    /// </summary>
    public HeroProxy proxy { get { return Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy;} } 

    /// <summary>
    /// The setter redraws whenever the value is non-null, even if it is the same reference.
    /// Assigning null keeps the old display.
    /// </summary>
    public HeroData data
    {
        get
        {
            return _data;
        }  
        set
        {
            if (_data != value)
            {
                _data = value;
            }

            if (_data != null)
            {
                UpdateItem(_data);
            }
        }
    }


    void Awake()
    {
        
    }

    /// <summary>
    /// Subscribed on enable and removed on disable, so an active cell holds exactly one handler
    /// even when pooled and re-enabled.
    /// </summary>
    void OnEnable()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClickBtnRead;
    }

    void OnDisable()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnClickBtnRead;
    }

    void OnDestroy()
    {
        _currentHeroData = null;
    }

    /// <summary>
    /// Lets other code run the same click path as a tap on the cell.
    /// </summary>
    public void OnClickBtnRead()
    {
        _OnClickBtnRead(gameObject);
    }

    void _OnClickBtnRead(GameObject go)
    {
        Audio.PlayClickOk();
        // Owned heroes open the detail panel; unowned ones go to the proxy.
        if (_currentHeroData.dynamicData != null)
        {
            // The notification is sent only from the load callback, so the detail panel opens
            // after the hero's assets are available.
            VersionHelper.instance.LoadHero(_currentHeroData.tplID, () =>
            {
                Facade.Instance.SendNotification("SHOW_ALLHERO_DETAIL_PANEL", _currentHeroData.tplID);
            });
        }
        else
        {
            proxy.HeroUpdate(_currentHeroData.tplID);
        }        
    }

    HeroData _data = null;
    public void UpdateItem(HeroData itemdata)
    {
        // Capture the row's resting position only once, before ph is moved for centring.
        if (pos.Equals(Vector3.zero))
        {
            pos = ph.transform.localPosition;
        }
        _data = itemdata;
        // Undo the greyed look from a previous unowned draw before drawing this hero.
        if (desin)
        {
            slider.SetActive(false);
            level.gameObject.SetActive(true);
            bg.color = Color.white;
            imgItem.color = Color.white;
            selecticon.color = Color.white; 
            for (int i = 0; i < equip.Count; i++)
			{
                equip[i].gameObject.SetActive(true);
			}
            ph.gameObject.SetActive(true);
        }

        if (_data != null)
        {
            if (_data.dynamicData != null)
            {
                slider.SetActive(false);
                _currentHeroData = _data;
                level.text = _data.dynamicData.level.ToString();
                imgItem.spriteName = _data.icon.ToString();
                // Grade colour index zero-padded to two digits, e.g. colour 3 gives sprite "BG03".
                selecticon.spriteName = "BG" + HeroManager.instance.GetHeroGradeColor(_data.dynamicData.grade).ToString().PadLeft(2, '0');
                if (txtGradeLevel != null)
                {
                    txtGradeLevel.text = HeroManager.instance.GetHeroGradeLevel(_data.dynamicData.grade);
                }
                //根据英雄进阶等级显示 color
                string color = HeroManager.instance.ShowGradeTxtByLevel(_data.dynamicData.grade);
                // NGUI colour markup: the name is shown in white, then the grade text from
                // ShowGradeTxtByLevel follows.
                name.text = string.Format("[ffffff]{0}[-]{1}", _data.name, color);
                switch (_data.type)
                {
                    case HeroType.Agility:
                        herokind.spriteName = "Agility";
                        break;
                    case HeroType.Intelligence:
                        herokind.spriteName = "Intelligence";
                        break;
                    case HeroType.Strength:
                        herokind.spriteName = "Strength";
                        break;
                    default:
                        break;
                }
                herokind.color = Color.white;
                // Hidden first, then shown if any slot below can be equipped or forged.
                isCan.gameObject.SetActive(false);
                // Indexes icons and _data.equips by the equip count, so both need at least that
                // many entries.
                for (int i = 0; i < equip.Count; i++)
                {
                    icons[i].color = Color.white;
                    // Slot states: an enabled equip shows its icon. If the item is held but not
                    // equipped, the slot shows the add sprite, green when forging level and grade
                    // both suffice and yellow otherwise. If the materials to forge are enough, it
                    // shows the add sprite in green. Otherwise the slot is blank.
                    if (_data.equips[i].dynamicData.isEnabled)
                    {
                        icons[i].spriteName = itemdata.equips[i].icon;
                    }
                    else if (ItemManager.instance.IfHasEquipment(_data.tplID, i))
                    {
                        icons[i].spriteName = _addGray;
                        if (ItemManager.instance.IsForgingLevelEnough(_data.tplID, i) && ItemManager.instance.IsForgingGradeEnough(_data.tplID, i))
                        {
                            isCan.gameObject.SetActive(true);
                            icons[i].color = colorGreen;
                        }
                        else
                        {
                            icons[i].color = colorYellow;
                        }
                    }
                    else if (ItemManager.instance.IsForgingMaterialsEnough(_data.tplID, i))
                    {
                        isCan.gameObject.SetActive(true);
                        icons[i].spriteName = _addGray;
                        icons[i].color = colorGreen;
                    }
                    else
                    {
                        icons[i].spriteName = string.Empty;
                    }
                }

                ph.Reset(1, _data.dynamicData.star, 5);
                // Shifts the row left by half its extra width so it stays centred on pos. For
                // example, spacing 30 and 3 stars give x = pos.x - 30*2/2 = pos.x - 30.
                ph.transform.localPosition = new Vector3(pos.x - (ph.spacing * (_data.dynamicData.star - 1) / 2), pos.y, pos.z);
            }
            else
            {
                // Unowned hero: greyed art, slider shown, localized default level text, plain
                // name, equipment hidden, stars from baseStar.
                _currentHeroData = _data;
                // Marks this cell for the colour reset at the start of the next UpdateItem.
                desin = true;
                slider.SetActive(true);
                level.gameObject.SetActive(true);
                level.text = OTManager.Get("Hero_defaultHeroLevel");
                selecticon.spriteName = "BG01";
                name.text = string.Format("{0}", _data.name);
                imgItem.spriteName = _data.icon.ToString();
                switch (_currentHeroData.type)
                {
                    case HeroType.Agility:
                        herokind.spriteName = "Agility";
                        break;
                    case HeroType.Intelligence:
                        herokind.spriteName = "Intelligence";
                        break;
                    case HeroType.Strength:
                        herokind.spriteName = "Strength";
                        break;
                    default:
                        break;
                }
                bg.color = Color.gray;
                imgItem.color = Color.gray;
                selecticon.color = Color.gray;
                herokind.color = Color.gray;
                isCan.gameObject.SetActive(false);
                for (int i = 0; i < equip.Count; i++)
                {
                    equip[i].gameObject.SetActive(false);
                }
                ph.Reset(1, itemdata.baseStar, 5);
                ph.transform.localPosition = new Vector3(pos.x - (ph.spacing * (_data.baseStar - 1) / 2), pos.y, pos.z);
            }
        }
    }
}
