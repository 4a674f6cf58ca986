/*
 * Mediates the hero UI screens. It keeps one reference per pooled panel: hero list, all-hero
 * detail, atlas, skill, experience, one-hero detail, soul stone source and skill exchange. SHOW
 * notifications create a panel only when its field is null, and HIDE notifications recycle or
 * close it and null the field, so each panel exists at most once. Opening the atlas, skill or
 * one-hero panel slides the detail panel forward with its TweenPosition. Closing them slides it
 * back unless another side panel is still open. The static currentHeroTplID is set by the detail
 * and soul stone notifications and read by the refresh paths. The hero and backpack events are
 * converted into notifications this same mediator receives.
 */
using Basic;
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class HeroMediator : Mediator
{
    /// <summary>
    /// Hides the base NAME. HeroModule removes this mediator by this string.
    /// </summary>
    public new static string NAME = "HeroMediator";
    public HeroMediator() : base(NAME) { }

    private HeroPanel _panel;
    private HeroDetailedInfoPanel _heroDetailedInfoPanel;
    private HeroAltasPanel _heroAltasPanel;
    private OneHeroDetailedInfoPanel _oneHeroDetaildedInfoPanel;
    private SkillItemPanel _skillItemPanel;
    private GetSoulStonePanel _getSoulStonePanel;
    private ExperiencePanel _expriencePanel;
    /// <summary>
    /// Static, so it is shared by all instances and keeps its value after OnRemove.
    /// </summary>
    public static int currentHeroTplID;
    private ExchangeSkillPanel _exchangeSkillPanel;

    public override void OnRegister()
    {
        // Both events are translated into notifications in the handlers below instead of touching
        // panels directly.
        EventManager.instance.AddEventListener(HeroManager.instance, "UPDATE_HERO", _OnHeroUpdate);
        EventManager.AddListener<System.Action>(ItemManager.instance, "UPDATE_BACKPACK", _OnUpdateBackpack);
    }

  public override void OnRemove()
  {
    EventManager.instance.RemoveEventListener(HeroManager.instance, "UPDATE_HERO", _OnHeroUpdate);
    EventManager.RemoveListener<System.Action>(ItemManager.instance, "UPDATE_BACKPACK", _OnUpdateBackpack);
    // Only the hero list is recycled here. The other fields are just set to null.
    if (_panel != null)
    {
      Pool.Recycle(_panel.gameObject);
    }
    _panel = null;
    _heroDetailedInfoPanel = null;
    _heroAltasPanel = null;
    _oneHeroDetaildedInfoPanel = null;
    _skillItemPanel = null;
    _getSoulStonePanel = null;
  }


    /// <summary>
    /// A backpack change refreshes the detail panel for the current hero and rebuilds the hero
    /// list.
    /// </summary>
    private void _OnUpdateBackpack()
    {
        SendNotification("UPDATE_ALLHERO_DETAIL_PANEL", currentHeroTplID);
        SendNotification("UPDATE_HERO_CONTENT");
    }

    /// <summary>
    /// The event arguments are ignored. Both detail panels refresh for currentHeroTplID.
    /// </summary>
    private void _OnHeroUpdate(params object[] args)
    {
        SendNotification("UPDATE_ALLHERO_DETAIL_PANEL", currentHeroTplID);
        SendNotification("UPDATE_ONE_HERO_DETAIL_PANEL", currentHeroTplID);
    }


    /// <summary>
    /// Only the names listed here reach HandleNotification, so a new case needs a matching entry.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> ret = new List<string>();
        ret.Add("SHOW_HERO_PANEL");
        ret.Add("HIDE_HERO_PANEL");
        ret.Add("UPDATE_HERO_CONTENT");
        ret.Add("SHOW_ALLHERO_DETAIL_PANEL");
        ret.Add("HIDE_ALLHERO_DETAIL_PANEL");
        ret.Add("UPDATE_ALLHERO_DETAIL_PANEL");
        ret.Add("SHOW_HERO_ALTAS_PANEL");
        ret.Add("HIDE_HERO_ALTAS_PANEL");
        ret.Add("SHOW_HERO_SKILL_PANEL");
        ret.Add("HIDE_HERO_SKILL_PANEL");
        ret.Add("SHOW_HERO_UPEXPERIENCE_PANEL");
        ret.Add("HIDE_HERO_UPEXPERIENCE_PANEL");
        ret.Add("SHOW_ONE_HERO_DETAIL_PANEL");
        ret.Add("HIDE_ONE_HERO_DETAIL_PANEL");
        ret.Add("UPDATE_ONE_HERO_DETAIL_PANEL");
        ret.Add("SHOW_HERO_SOULSTONE_SOURCE");
        ret.Add("HIDE_HERO_SOULSTONE_SOURCE");
        ret.Add("UPDATE_SKILL_CONTENT");
        ret.Add("MOVE_SKILL_CONTENT");
        ret.Add("HIDE_COIN_EXCHANGE");
        ret.Add("EXTERNAL_EXIT_DOTA");
        ret.Add("UPDATE_HERO_ALTAS_PANEL");
        ret.Add("SHOW_BUY_SKILL_PANEL");
        ret.Add("HIDE_BUY_SKILL_PANEL");
        return ret;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "SHOW_HERO_PANEL":
                {
                    if (_panel == null)
                    {
                        GameObject go = Pool.GetUI("GUI_HeroPanel");
                        _panel = go.GetComponent<HeroPanel>();
                    }
                    break;
                }
            case "HIDE_HERO_PANEL":
                {
                    if (_panel != null)
                    {
                        Pool.Recycle(_panel.gameObject);
                        _panel = null;
                        // Tells the task system that the hero target panel has closed.
                        SendNotification("TASK_HIDE_TARGET_PANEL", GotoCmd.Type.Hero);
                    }
                    break;
                }

            case "UPDATE_HERO_CONTENT":
                {
                    if (_panel != null)
                    {
                        _panel.UpdateContent();
                        // The scroll view is reset after the rebuild so the list starts from its
                        // top.
                        _panel.uiScrollView.ResetPosition();
                    }
                    break;
                }

            case "SHOW_ALLHERO_DETAIL_PANEL":
                {
                    // The body's hero ID is read only on first show. A later SHOW with another ID
                    // just refreshes the open panel, while UPDATE_ALLHERO_DETAIL_PANEL switches
                    // heroes.
                    if (_heroDetailedInfoPanel == null)
                    {
                        _heroDetailedInfoPanel = Pool.GetUI<HeroDetailedInfoPanel>("GUI_HeroDetailedInfoPanel");
                        _heroDetailedInfoPanel.tplID = (int)notification.Body;
                        currentHeroTplID = (int)notification.Body;
                    }
                    _heroDetailedInfoPanel.UpdateHeroDetailedInfo();


                    break;
                }

            case "UPDATE_ALLHERO_DETAIL_PANEL":
                {
                    if (_heroDetailedInfoPanel != null)
                    {
                        // The body must be a boxed int. Without an open panel, currentHeroTplID is
                        // left unchanged.
                        _heroDetailedInfoPanel.tplID = (int)notification.Body;
                        currentHeroTplID = (int)notification.Body;
                        _heroDetailedInfoPanel.UpdateHeroDetailedInfo();
                    }

                    break;
                }


            case "HIDE_ALLHERO_DETAIL_PANEL":
                {
                    if (_heroDetailedInfoPanel != null)
                    {
                        // The panel is snapped to the tween's start position before closing, so a
                        // reused pooled panel does not open shifted.
                        _heroDetailedInfoPanel.transform.localPosition = _heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().from;
                        _heroDetailedInfoPanel.ToClosePanel();
                        _heroDetailedInfoPanel = null;
                    }

                    break;
                }

            case "SHOW_HERO_ALTAS_PANEL":
                {
                    if (_heroAltasPanel == null)
                    {
                        GameObject go = Pool.GetUI("GUI_HeroAltas");
                        _heroAltasPanel = go.GetComponent<HeroAltasPanel>();
                        // Expects the detail panel to be open, because its tween is played without
                        // a null check.
                        _heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().PlayForward();
                    }

                    // Refreshed with currentHeroTplID, not the notification body, on every SHOW.
                    _heroAltasPanel.UpdataHeroAltas(currentHeroTplID);
                    break;
                }

            case "HIDE_HERO_ALTAS_PANEL":
                {
                    if (_heroAltasPanel != null)
                    {
                        // Slides the detail panel back only if the one-hero panel is not still
                        // covering it.
                        if (_oneHeroDetaildedInfoPanel == null && _heroDetailedInfoPanel != null)
                        {
                            _heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().PlayReverse();
                        }
                        Pool.Recycle(_heroAltasPanel.gameObject);
                        _heroAltasPanel = null;
                    }
                    break;
                }

            case "UPDATE_HERO_ALTAS_PANEL":
                {
                    if (_heroAltasPanel != null)
                    {
                        // Unlike SHOW, this uses the hero ID in the body.
                        _heroAltasPanel.UpdataHeroAltas((int)notification.Body);
                    }
                    break;
                }


            case "SHOW_HERO_SKILL_PANEL":
                {
                    if (_skillItemPanel == null)
                    {
                        GameObject go = Pool.GetUI("GUI_SkillPanel");
                        _heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().PlayForward();
                        _skillItemPanel = go.GetComponent<SkillItemPanel>();
                        // The skill panel is filled with the body's ID only when it is created.
                        // Repeated SHOWs do nothing.
                        _skillItemPanel.Updatetent((int)notification.Body);
                    }

                    break;
                }

            case "HIDE_HERO_SKILL_PANEL":
                {
                    if (_skillItemPanel != null)
                    {
                        if (_oneHeroDetaildedInfoPanel == null && _heroDetailedInfoPanel != null)
                        {
                            _heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().PlayReverse();
                        }
                        Pool.Recycle(_skillItemPanel.gameObject);
                        _skillItemPanel = null;
                    }
                    break;
                }

            case "UPDATE_SKILL_CONTENT":
                {
                    if (_skillItemPanel != null)
                    {
                        // Refreshes both the skill and atlas panels, whichever are open, for the
                        // current hero.
                        _skillItemPanel.Updatetent(currentHeroTplID);
                    }
                    if (_heroAltasPanel != null)
                    {
                        _heroAltasPanel.UpdataHeroAltas(currentHeroTplID);
                    }
                    break;
                }

            case "MOVE_SKILL_CONTENT":
                {
                    if (_skillItemPanel != null)
                    {
                        // Switches the open skill panel to the body's hero ID without changing
                        // currentHeroTplID.
                        _skillItemPanel.Updatetent((int)notification.Body);
                    }
                    break;
                }



            case "SHOW_HERO_UPEXPERIENCE_PANEL":
                {
                    if (_expriencePanel == null)
                    {
                        GameObject go = Pool.GetUI("GUI_ExperiencePanel");
                        _expriencePanel = go.GetComponent<ExperiencePanel>();
                        // The body is read only on creation.
                        _expriencePanel.UpdateExprience((int)notification.Body);
                    }
                    break;
                }

            case "HIDE_HERO_UPEXPERIENCE_PANEL":
                {
                    if (_expriencePanel != null)
                    {
                        // Closed through the panel's own ToClosePanel rather than by recycling
                        // here.
                        _expriencePanel.ToClosePanel();
                        _expriencePanel = null;
                    }
                    break;
                }

            case "SHOW_ONE_HERO_DETAIL_PANEL":
                {
                    if (_oneHeroDetaildedInfoPanel == null)
                    {
                        _oneHeroDetaildedInfoPanel = Pool.GetUI<OneHeroDetailedInfoPanel>("GUI_OneHeroDetailPanel");
                        _heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().PlayForward();
                    }



                    // Refreshed on every SHOW with the hero looked up from currentHeroTplID.
                    _oneHeroDetaildedInfoPanel.UpdateOneHeroDetailedInfo(HeroManager.instance.GetHeroByPetid(currentHeroTplID));

                    break;
                }

            case "UPDATE_ONE_HERO_DETAIL_PANEL":
                {
                    if (_oneHeroDetaildedInfoPanel != null)
                    {
                        _oneHeroDetaildedInfoPanel.UpdateOneHeroDetailedInfo(HeroManager.instance.GetHeroByPetid((int)notification.Body));
                    }
                    break;
                }

            case "HIDE_ONE_HERO_DETAIL_PANEL":
                {

                    if (_oneHeroDetaildedInfoPanel != null)
                    {
                        // Here the skill panel, not the atlas, is what keeps the detail panel slid
                        // forward.
                        if (_skillItemPanel == null && _heroDetailedInfoPanel != null)
                        {
                            _heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().PlayReverse();
                        }
                        Pool.Recycle(_oneHeroDetaildedInfoPanel.gameObject);
                        _oneHeroDetaildedInfoPanel = null;
                    }



                    break;
                }

            case "SHOW_HERO_SOULSTONE_SOURCE":
                {

                    if (_getSoulStonePanel == null)
                    {
                        // The body is an object array with the hero ID at index 0 and a bool at
                        // index 1. The ID becomes currentHeroTplID only when the panel is newly
                        // created.
                        currentHeroTplID = (int)(((object[])(object)notification.Body)[0]);
                        GameObject go = Pool.GetUI("GUI_GetSoulStone");
                        _getSoulStonePanel = go.GetComponent<GetSoulStonePanel>();
                        _getSoulStonePanel.UpdateSoulStonePanel((bool)(((object[])(object)notification.Body)[1]));
                    }
                    break;
                }

            case "HIDE_HERO_SOULSTONE_SOURCE":
                {
                    if (_getSoulStonePanel != null)
                    {
                        _getSoulStonePanel.ToClosePanel();
                        _getSoulStonePanel = null;
                    }
                    break;
                }

            case "HIDE_COIN_EXCHANGE":
                {
                    if (_skillItemPanel != null)
                    {
                        // When a coin exchange closes, the open skill panel refreshes its points.
                        _skillItemPanel.UpdatePoint();
                    }
                    break;
                }

            case "SHOW_BUY_SKILL_PANEL":
                {
                    if (_exchangeSkillPanel == null)
                    {
                        _exchangeSkillPanel = Pool.GetUI("GUI_ExchangeSkillPanel").GetComponent<ExchangeSkillPanel>();
                    }
                    break;
                }

            case "HIDE_BUY_SKILL_PANEL":
                {
                    if (_exchangeSkillPanel != null)
                    {
                        Pool.Recycle(_exchangeSkillPanel.gameObject);
                        _exchangeSkillPanel = null;
                    }
                    break;
                }

            case "EXTERNAL_EXIT_DOTA":
                {
                    // Restores the normal camera when a battle is exited from outside the battle
                    // flow.
                    CameraControl.instance.Change(CameraData.Type.Normal);
                    break;
                }

            default:
                break;
        }
    }
}
