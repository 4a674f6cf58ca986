/*
 * Runs a step-by-step guide overlay. Each step comes from a list of records held on the
 * GUI_Toturial layout component. Show looks up the record for a type and step, may send
 * OVER_TOTURIAL, pauses the match for three types, and passes the record to _InitUI. _InitUI keeps
 * the record in _data and sets up the mask, pointer, hand, portrait, name and text widgets from
 * it. On each left mouse release, Update checks that the release was anywhere (when the step
 * allows it) or inside the hit rectangle. It then sends HIDE_TOTURIAL, performs the click the step
 * pointed at, reports a record id to the server, and either resumes the match or asks for the next
 * step through SHOW_TOTURIAL, sometimes skipping steps based on hero state. _data is written only
 * by _InitUI and read by Update, so a successful Show must come before any release is handled.
 */
using System.Collections.Generic;
using System.Linq;
using Basic.Managers;
using Config;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;
/// <summary>
/// Panel subclass for the guide overlay. Its public properties read straight through to the layout
/// component, while the live step is kept in _data.
/// </summary>
public class Toturial : Panel
{
    /// <summary>
    /// Passed as the step number (10) when the ForgeEquipment chain jumps ahead because the guide
    /// hero's equips[3] is already enabled.
    /// </summary>
    public const int DIAMONDCOUNT = 10;
    /// <summary>
    /// Backing field for _layout. It stays null until the first property access looks up the
    /// component.
    /// </summary>
    private GUI_Toturial _mLayout;
	/// <summary>
	/// The nine overlay objects whose active state _InitUI switches on and off for each step. Awake
	/// rebuilds this list, so the initializer value is replaced before use.
	/// </summary>
	private List<GameObject> _goList = new List<GameObject>();
    /// <summary>
    /// Fetches GUI_Toturial from this same GameObject on first use and caches it. Every wrapper
    /// property below depends on that component being present.
    /// </summary>
    private GUI_Toturial _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<GUI_Toturial>();
            }
            return _mLayout;
        }
    }
    /// <summary>
    /// Casts the layout's integer type to the enum. This reads the layout, not the shown record;
    /// for the record being displayed, use CurrentData.
    /// </summary>
    public ToturialType type
    {
        get
        {
            return (ToturialType)_layout.type;
        }
    }
    /// <summary>
    /// Same cast for the layout's follow-up type. Update chains on _data.nextType instead, so this
    /// property does not drive the chaining.
    /// </summary>
    public ToturialType nextType
    {
        get
        {
            return (ToturialType)_layout.nextType;
        }
    }
    /// <summary>
    /// Step number as stored on the layout; it is not updated when Show displays a different
    /// record.
    /// </summary>
    public int step
    {
        get
        {
            return _layout.step;
        }
    }
    /// <summary>
    /// Layout-level flag. Show checks the record's own overToturialAtOpen when deciding whether to
    /// send OVER_TOTURIAL.
    /// </summary>
    public bool overToturialAtOpen
    {
        get
        {
            return _layout.overToturialAtOpen;
        }
    }
    /// <summary>
    /// Layout-level flag. Update checks _data.overToturialAtClose after a release, not this
    /// property.
    /// </summary>
    public bool overToturialAtClose
    {
        get
        {
            return _layout.overToturialAtClose;
        }
    }
    /// <summary>
    /// Exposes the layout's canHitOther. _InitUI reads the same-named field from the record to
    /// choose between MaskShow and MaskHide.
    /// </summary>
    public bool canHitOtherArea
    {
        get
        {
            return _layout.canHitOther;
        }
    }
    /// <summary>
    /// Layout-level next step. Update computes the step it actually requests from _data.nextStep
    /// and may adjust it.
    /// </summary>
    public int nextStep
    {
        get
        {
            return _layout.nextStep;
        }
    }

    /// <summary>
    /// Reflects the step currently shown, because _InitUI copies the record's canHitOtherContinue
    /// into the layout at the end of every setup.
    /// </summary>
    public bool canHitEveryThingToContinue
    {
        get
        {
            return _layout.canHitOtherContinue;
        }
    }

    /// <summary>
    /// Mask sprite. It is re-anchored from maskArea for every step and wrapped by the NoticeScale
    /// lookup in _InitUI.
    /// </summary>
    public UISprite imgMask
    {
        get
        {
            return _layout.imgMask;
        }
    }

    public UISprite imgPhoto
    {
        get
        {
            return _layout.imgPhoto;
        }
    }

    public UILabel txtContent
    {
        get
        {
            return _layout.txtContent;
        }
    }

    public UILabel txtName
    {
        get
        {
            return _layout.txtName;
        }
    }

    public UISprite imgNameBg
    {
        get
        {
            return _layout.imgNameBG;
        }
    }

    public UISprite imgContent
    {
        get
        {
            return _layout.imgContentBG;
        }
    }

    /// <summary>
    /// Hand pointer. Each step sets its rotation from handRotation, then re-anchors it, then resets
    /// its NoticeMove.
    /// </summary>
    public UISprite imgHand
    {
        get
        {
            return _layout.imgHand;
        }
    }

    /// <summary>
    /// Backed by the layout's imgDir. _InitUI sets its Z rotation and anchors it from dirArea.
    /// </summary>
    public UISprite imgCircle
    {
        get
        {
            return _layout.imgDir;
        }
    }
   
    /// <summary>
    /// The clickable rectangle. _IsInRect tests releases against its position and size when the
    /// step does not accept a release anywhere.
    /// </summary>
    public UISprite imgHitRect
    {
        get
        {
            return _layout.imgHitRect;
        }
    }

    /// <summary>
    /// Records searched by GetToturialData, matched on their integer type and step.
    /// </summary>
    public List<GUI_ToturialData> toturialData
    {
        get
        {
            return _layout.toturialData;
        }
    }
    protected override bool _fixDepth
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// The record currently displayed. It is null until Show first finds a record and _InitUI
    /// stores it.
    /// </summary>
    public GUI_ToturialData CurrentData
    {
        get
        {
            return _data;
        }
    }
    /// <summary>
    /// Calls base.Awake first, then sets the Panel flags and collects the nine widgets. All nine
    /// are reached through _layout, so GUI_Toturial must already be on this object when Awake runs.
    /// </summary>
    protected void Awake()
    {
        base.Awake();
        hasMask = false;
        isPopup = false;
        justHide = true;
        // The list order does not matter: _InitUI checks each entry independently against the
        // record's activeGameObjects.
        _goList = new List<GameObject>();
        _goList.Add(imgMask.gameObject);
        _goList.Add(imgPhoto.gameObject);
        _goList.Add(txtContent.gameObject);
        _goList.Add(txtName.gameObject);
        _goList.Add(imgNameBg.gameObject);
        _goList.Add(imgContent.gameObject);
        _goList.Add(imgHand.gameObject);
        _goList.Add(imgHitRect.gameObject);
        _goList.Add(imgCircle.gameObject);
    }
    /// <summary>
    /// With step &gt; 0, returns the first record matching both type and step. With step 0 or
    /// below, returns the first record of that type in list order, whatever its step is. So a
    /// default call such as GetToturialData(SkillUp) returns whichever SkillUp record is listed
    /// first. A record whose step is 0 can only be reached this way if it is listed first for its
    /// type. If nothing matches, it logs an error and returns null.
    /// </summary>
    public GUI_ToturialData GetToturialData(ToturialType type, int step = 0)
    {
        GUI_ToturialData GuideTo = null;
        if (step > 0)
        {
            GuideTo = toturialData.Find(td => td.type == (int)type && td.step == step);
        }
        else
        {
            GuideTo = toturialData.Find(td => td.type == (int)type);
        }
        if (GuideTo == null)
        {
            Log.Error("向导 " + type + " : " + step + " 不存在");
        }
        return GuideTo;
    }
    /// <summary>
    /// Entry point for displaying a guide step. A missing record logs an error and returns, leaving
    /// the previous step's widgets and _data in place.
    /// </summary>
    public void Show(ToturialType type, int step = 0)
    {
        
        GUI_ToturialData data = GetToturialData(type, step);
        if (data != null)
        {
            // Sends OVER_TOTURIAL before the widgets are built, passing the enum value. The
            // close-time send in Update passes the record's integer type instead.
            if(data.overToturialAtOpen)
            {
                Facade.Instance.SendNotification("OVER_TOTURIAL", type);
            }
            // 如果在副本中需要暂停
            if(type == ToturialType.RuneCombat||type == ToturialType.CopyDotaAnimation||type == ToturialType.CopyDotaTimer)
            {
                // Update resumes the match for exactly these same three types, and only in that
                // branch.
                MatchManager.instance.Pause();
            }
            // Runs only after a record was found, so _data is never overwritten with null here.
            _InitUI(data);
        }
        else
        {
            Log.Error("错误：不存在需要显示的向导！");
            return;
        }
    }
    /// <summary>
    /// The record Update acts on each time a release passes its hit test.
    /// </summary>
    protected GUI_ToturialData _data;
    /// <summary>
    /// Rebuilds the whole overlay from one record: mask choice, direction pointer, hit rectangle,
    /// text, content background, portrait, hand, name, then which widgets are active. Every field
    /// is set again, so nothing from the previous step remains except what the record leaves equal.
    /// </summary>
    protected void _InitUI(GUI_ToturialData data)
    {
        _data = data;
        // canHitOther picks between the inherited MaskShow and MaskHide calls.
        if (data.canHitOther)
        {
            MaskShow();
        }
        else
        {
            MaskHide();
        }
		// Builds the quaternion directly from the stored z and w components with x and y at zero,
		// so the pointer can only turn about the Z axis. For an angle a, the pair is sin(a/2),
		// cos(a/2); for example, z = 0.7071 and w = 0.7071 turns it 90 degrees.
		imgCircle.transform.localRotation = new Quaternion(0, 0, _data.dirRotateZ, _data.dirRotateW);
        // Each area array holds four (absolute, relative) pairs for left, top, right and bottom;
        // see _SetWidgetRect.
        _SetWidgetRect(imgCircle, _data.dirArea);
        _SetWidgetRect(imgMask, _data.maskArea);
        _SetWidgetRect(imgHitRect, _data.hitRectArea);
        // The returned component is not kept; only the lookup on the mask object happens here.
        Pool.GetComponent<NoticeScale>(imgMask);
        txtContent.text = data.content;
        _SetWidgetRect(txtContent, _data.contentArea);
        imgContent.spriteName = _data.contentBG;
        // Scale is applied before the anchors are set, in the same order as for the portrait
        // below.
        imgContent.transform.localScale = _data.contentBGScale;
        _SetWidgetRect(imgContent, _data.contentBGArea);
        imgPhoto.spriteName = _data.photo;
        imgPhoto.transform.localScale = _data.photoScale;
        _SetWidgetRect(imgPhoto, _data.photoArea);
        // The hand is rotated and anchored before its NoticeMove reset, so the reset runs against
        // the hand's new rectangle.
        imgHand.transform.localEulerAngles = _data.handRotation;
        _SetWidgetRect(imgHand, _data.handArea);
        Pool.GetComponent<NoticeMove>(imgHand).ResetPostion();
        // The name text and its background are anchored separately, each from its own area array.
        txtName.text = _data.name;
        _SetWidgetRect(txtName, _data.nameArea);
        _SetWidgetRect(imgNameBg, _data.nameBGArea);
        //GameObjcet 显示或者隐藏
        // 现有列表 名字变成不显示，将显示的加入到显示列表
        for(int i = 0; i < _goList.Count; i++)
        {
	        // Only objects whose current state differs from the wanted one are toggled. After the
	        // loop, each of the nine is active exactly when it appears in data.activeGameObjects.
	        // Objects that are not in _goList are never touched.
	        if(_goList[i].activeSelf)
	        {
		        if(!data.activeGameObjects.Contains(_goList[i]))
		        {
                    _goList[i].SetActive(false);
		        }
	        }
	        else
	        {
		        if(data.activeGameObjects.Contains(_goList[i]))
		        {
			        _goList[i].SetActive(true);
		        }
	        }
        }
        // Written back so canHitEveryThingToContinue reports the step now on screen.
        _layout.canHitOtherContinue = data.canHitOtherContinue;
    }
    /// <summary>
    /// Converts the mouse position through the 2D UI camera into world space, then into this
    /// panel's local space. It compares that point with imgHitRect's box centred on its local
    /// position, which assumes the hit rectangle's position is in this transform's space and its
    /// pivot is centred. Edges count as inside; for example, position (100, 50), width 200 and
    /// height 80 accept x from 0 to 200 and y from 10 to 90.
    /// </summary>
    private bool _IsInRect()
    {
        Vector3 pos = Scene.Instance.uiCamera2D.ScreenToWorldPoint(Input.mousePosition);
        pos = transform.InverseTransformPoint(pos);
        bool flag = false;
        float startX = imgHitRect.transform.localPosition.x - imgHitRect.width / 2;
        float startY = imgHitRect.transform.localPosition.y - imgHitRect.height / 2;
        if (startX <= pos.x && pos.x <= startX + imgHitRect.width && startY <= pos.y && pos.y <= startY + imgHitRect.height)
        {
            flag = true;
        }
        return flag;
    }
    /// <summary>
    /// Needs at least four entries: index 0 is left, 1 is top, 2 is right, 3 is bottom. In each
    /// entry, x is the pixel offset, cast to int by truncation toward zero (12.9 becomes 12, -3.7
    /// becomes -3), and y is the relative factor along the anchor target.
    /// </summary>
    private void _SetWidgetRect(UIWidget widget, Vector2[] data)
    {
        widget.leftAnchor.absolute = (int)data[0].x;
        widget.leftAnchor.relative = data[0].y;
        widget.topAnchor.absolute = (int)data[1].x;
        widget.topAnchor.relative = data[1].y;
        widget.rightAnchor.absolute = (int)data[2].x;
        widget.rightAnchor.relative = data[2].y;
        widget.bottomAnchor.absolute = (int)data[3].x;
        widget.bottomAnchor.relative = data[3].y;
        // Called once all four anchors are written, to apply the new layout right away rather than
        // waiting for the widget's own update.
        widget.Update();
    }
    /// <summary>
    /// Polled every frame. It acts only on a left-button release, and only while touches are
    /// enabled.
    /// </summary>
    void Update()
    {
        if (UICamera.disableTouch== true)
        {
            return;
        }
        if (Input.GetMouseButtonUp(0))
        {
            // A release anywhere counts when the shown step sets canHitOtherContinue. Otherwise
            // the release must land inside imgHitRect.
            if (_data.canHitOtherContinue || _IsInRect())
            {
                // Sent before the step's action, so the panels opened or clicked below run after
                // the overlay has been told to hide.
                Facade.Instance.SendNotification("HIDE_TOTURIAL");
                Debug.Log("------------_data.Type:" + _data.type + " --------------- _data.step"+_data.step); 
                // 新手引导客户端记录  开始  
                switch ((ToturialType)_data.type)
                {
                    // Steps 0 to 5 only report records; the match itself stays paused until the
                    // resume after the switch.
                    case ToturialType.RuneCombat:
                        switch(_data.step)
                        {  
                            case 0:                        
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION2);  
                            break;
                            case 1:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION3);           
                            break;
                            case 2:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION4);               
                            break;
                            case 3:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION5);                
                            break;
                            case 4:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION6);                  
                            break;
                            case 5:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION7);                    
                            break;
                            default:
                            break;
                        }                        
                    break;
                    case ToturialType.FirstLottery:
                        switch (_data.step)
                        {
                            case 1:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION11);
                                Facade.Instance.SendNotification("SHOW_LOTTERY");
                                break;
                            case 2:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION12); 
                                // Sends message id 23002 with goodsId 1 and isToturialLottery set.
                                // The AddLottery branch sends the same message with goodsId 3.
                                ProtocolManager.Send(23002, new LotteryUp() { goodsId = 1 ,isToturialLottery = 1});
                                break;
                            case 3:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION15); 
                                Audio.PlayClip("Close");
                                Facade.Instance.SendNotification("HIDE_LOTTERYGOODS");
                                Facade.Instance.SendNotification("SHOW_GOLD_LOTTERY");
                                break;
                            case 4:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION16);                              
                                Facade.Instance.SendNotification("HIDE_LOTTERY");
                                break;
                        }
                        break;
                    case ToturialType.AddLottery:
                        switch (_data.step)
                        {
                            case 1:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION30); 
                                Facade.Instance.SendNotification("SHOW_LOTTERY");
                                // Invoke finds _ShowGoldLottery by its name string after
                                // popOutTime seconds, so renaming that method would silently stop
                                // the gold lottery from opening.
                                Invoke("_ShowGoldLottery", popOutTime);
                                break;
                            case 2:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION31); 
                                 ProtocolManager.Send(23002, new LotteryUp() { goodsId = 3,isToturialLottery = 1});
                                break;
                            case 3:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION34); 
                                Audio.PlayClip("Close");
                                Facade.Instance.SendNotification("HIDE_LOTTERYGOODS");
                                break;
                            case 4:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION35);                      
                                Facade.Instance.SendNotification("HIDE_LOTTERY");
                                break;
                        }
                        break;
                    case ToturialType.FirstBattle:
                        switch (_data.step)
                        {
                            case 1:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION17);
                                _ShowBattlePanel();
                                break;
                            case 2:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION18);
                                Facade.Instance.SendNotification("TOTURIAL_SHOW_BATTLE_LEVEL_PANEL");
                                break;
                            case 3:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION19);
                                #region 后台协议
                                // 全部阵型保存
                                HeroManager.instance.SaveTeamIDsFromPlayerPrefs(1, new List<int>(), 0);
                                #endregion
                                // onConfirm enters turns[0] of the first chapter group of type
                                // DotaType.Normal. The later battle branches pick turns[1] to
                                // turns[4] in the same way, one per battle.
                                ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation() { type = (int)FormationModuleType.PVE, onConfirm = () =>
                                {
                                    Facade.Instance.SendNotification("BOOK_ENTER_COPY_FIGHT", BookManager.instance.chapters.Find(item => item.type == DotaType.Normal).chapters[0].turns[0]);
                                }});                               
                                break;
                            case 4:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION20);
                                // Steps 4 and 5 press the first item of the first and then the
                                // second phalanx, and step 6 presses Fight.
                                UIUtil.GetPanel<FormationPanel>().firstPhalanx.items[0].GetComponent<FormationItem>().OnClickFormationItem();
                                break;
                            case 5:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION21);
                                UIUtil.GetPanel<FormationPanel>().secondPhalanx.items[0].GetComponent<FormationItem>().OnClickFormationItem();
                                break;
                            case 6:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION22);
                                UIUtil.GetPanel<FormationPanel>().OnClickBtnFight();
                                break;
                        }
                        break;
                    // The step number is not checked. The hero comes from the goods subtype of the
                    // first guide hero template item, and its name fills the localized message.
                    case ToturialType.CopyDotaAnimation:
                        // 引导录制
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION8);
                        HeroData heroData = HeroManager.instance.GetAllHeroByPetid(ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id).subtype);
                        string content = OTManager.Get("Hero_get_single_new_hero",new string[]{heroData.name});
                        // The callbacks are nested, so the new-hero animation panel opens only
                        // after the new-hero panel calls back, and ACTION10 and DOTA_REPLAY_OVER
                        // follow only after the animation's callback. The match resume after the
                        // switch runs in this same frame, before either callback.
                        Pool.GetUI("GUI_GetNewHeroPanel").GetComponent<GetNewHeroPanel>().UpdateGetNewHeroPanel(heroData.tplID, content, delegate()
                        {
                            Pool.GetUI("GUI_NewHeroAnimationPanel").GetComponent<NewHeroAnimationPanel>().SetHeroInfo(heroData.tplID, delegate()
                            {
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION10);
                                PureMVC.Patterns.Facade.Instance.SendNotification("DOTA_REPLAY_OVER");
                            });
                        });                        
                        break;
                    // No records are reported for this type.
                    case ToturialType.MatchVsPlayer:
                        switch (_data.step)
                        {
                            case 1:
                                Facade.Instance.SendNotification("SHOW_PVP_PANEL");
                                break;
                            case 2:
                                #region 服务器录制 切换阵型
                                // With quitWithoutTeamSetting set, the onConfirm callback sends
                                // UPADAE_PVP_PANEL and then requests CopyDotaAnimation step 4
                                // through SHOW_TOTURIAL.
                                ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation() { type = (int)FormationModuleType.PVP,
                                    onConfirm = delegate()
                                    {
                                        Facade.Instance.SendNotification("UPADAE_PVP_PANEL");
                                        Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.CopyDotaAnimation, 4 });
                                    },quitWithoutTeamSetting=true
                                });
                                break;
                                #endregion
                            case 3:
                                // Steps 3, 4 and 5 press the first item of the first, second and
                                // third phalanx respectively.
                                UIUtil.GetPanel<FormationPanel>().firstPhalanx.items[0].GetComponent<FormationItem>().OnClickFormationItem();
                                break;
                            case 4:
                                UIUtil.GetPanel<FormationPanel>().secondPhalanx.items[0].GetComponent<FormationItem>().OnClickFormationItem();
                                break;
                            case 5:
                                UIUtil.GetPanel<FormationPanel>().thirdPhalanx.items[0].GetComponent<FormationItem>().OnClickFormationItem();
                                break;
                        }
                        break;
                    // Only step 4 reports a record here; steps 1 to 3 reuse the right-bar,
                    // hero-panel and guide-hero helpers.
                    case ToturialType.AdvanceHero:
                        switch (_data.step)
                        {
                            case 1:
                                _ShowRightBar();
                                break;
                            case 2:
                                _ShowHeroPanel();
                                break;
                            case 3:
                                FirstHeroClick();
                                break;
                            case 4:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION73);
                                UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.OnAdvanceClick();
                                break;
                        }
                        break;
                    case ToturialType.SkillUp:
                        switch (_data.step)
                        {
                            // Step 0 presses Next on the reward panel, then steps 1 to 3 walk to
                            // the guide hero and step 4 opens skill upgrading.
                            case 0:                            
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION80);                      
                                _OnClickNext();
                                break;
                            case 1:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION81);  
                                _ShowRightBar();
                                break;
                            case 2:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION82);                                  
                                _ShowHeroPanel();
                                break;
                            case 3:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION83);                                 
                                FirstHeroClick();
                                break;
                            case 4:
                                // 点击技能升级按钮
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION84);                      
                                UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.OnSkillUpClick();
                                break;
                            case 5:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION85);                                
                                // Steps 5, 6 and 7 press add on the first skill item, and step 8
                                // on the second. The chaining code after the switch picks the
                                // entry step from current skill levels.
                                UIUtil.GetPanel<SkillItemPanel>().phalanx.items[0].GetComponent<SkillInfo>().OnClickBtnAdd();
                                break;
                            case 6:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION86);                                  
                                UIUtil.GetPanel<SkillItemPanel>().phalanx.items[0].GetComponent<SkillInfo>().OnClickBtnAdd();
                                break;
                            case 7:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION87);                                  
                                UIUtil.GetPanel<SkillItemPanel>().phalanx.items[0].GetComponent<SkillInfo>().OnClickBtnAdd();                                
                                break;
                            case 8:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION88);                                 
                                UIUtil.GetPanel<SkillItemPanel>().phalanx.items[1].GetComponent<SkillInfo>().OnClickBtnAdd();                                
                                break;
                            case 9:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION89);                                 
                                // Step 9 brings up the GUI_ExchangeCoin UI through the pool.
                                Pool.GetUI("GUI_ExchangeCoin");
                                break;
                        }
                        break;
                    case ToturialType.ForgeEquipment:
                        switch (_data.step)
                        {
                            case 1:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION42);                                  
                                _ShowRightBar();
                                break;
                            case 2:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION43);                                  
                                _ShowHeroPanel();
                                break;
                            case 3:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION44);                                 
                                FirstHeroClick();
                                break;
                            case 4:
                                // 主手武器
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION45);                       
                                // Steps 4, 6 and 8 open equipment slots 4, 0 and 3, each followed
                                // by a forge confirm at steps 5, 7 and 9. Step 10 closes the hero
                                // panels.
                                UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.OnEquipMentClick(4);
                                break;
                            case 5:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION46);                                 
                                UIUtil.GetPanel<ForgingPanel>().OnClickConfirmAndForgingBtn();
                                break;
                            case 6:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION47);                       
                                UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.OnEquipMentClick(0);
                                break;     
                            case 7:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION48);                                  
                                UIUtil.GetPanel<ForgingPanel>().OnClickConfirmAndForgingBtn();
                                break;
                            case 8:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION49);                       
                                UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.OnEquipMentClick(3);
                                break;     
                            case 9:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION50);                                 
                                UIUtil.GetPanel<ForgingPanel>().OnClickConfirmAndForgingBtn();
                                break;
                            case 10:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION51);  
                                Facade.Instance.SendNotification("HIDE_ALLHERO_DETAIL_PANEL");
                                Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
                                Facade.Instance.SendNotification("HIDE_HERO_PANEL");
                                break;
                        }
                        break;
                    // Repeats the hero-panel opening sequence inline and reports no records.
                    case ToturialType.RuneShop:
                        switch (_data.step)
                        {
                            case 1:
                                Audio.PlayClickOk();
                                Facade.Instance.SendNotification("SHOW_TOWNUI_RIGHT_BAR");
                                break;
                            case 2:
                                Audio.PlayClickOk();
                                Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
                                Facade.Instance.SendNotification("HIDE_BACKPACK");
                                Facade.Instance.SendNotification("SHOW_HERO_PANEL");
                                break;
                            case 3:
                                Audio.PlayClickOk();
                                UIUtil.GetPanel<HeroPanel>().getPhalanx.items[0].GetComponent<GetHeroItem>().OnClickBtnRead();
                                break;
                        }
                        break;
                    // The step number is not checked. It presses the skill button of the hero
                    // whose index DotaProxy reports as currentFullEnergyHeroIndex.
                    case ToturialType.CopyDotaTimer:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION24);
                        DotaProxy dotaProxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
                        UIUtil.GetPanel<DotaUI>().phalanx.Get(dotaProxy.currentFullEnergyHeroIndex).GetComponent<HeroSkillItem>().OnClickBtn();
                        break;
                    case ToturialType.CopyDotaEnergy:
                        switch (_data.step)
                        {
                            case 1:                            
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION29);  
                                Audio.PlayClickOk();
                                // Only step 1 acts, closing the BattlePanel.
                                UIUtil.GetPanel<BattlePanel>().OnClickBtnClose();
                                break;                          
                        }
                        break;
                    case ToturialType.CopyDotaDragging:
                        switch (_data.step)
                        {
                            case 0:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION36); 
                                // Removes every id equal to the third guide hero's goods subtype
                                // from the saved team before opening the battle panel. If that
                                // hero is absent, the list is saved unchanged.
                                List<int> teamTemp = HeroManager.instance.GetTeamIDsFromPlayerPrefs(1, 0);
                                teamTemp.RemoveAll(item => item == ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[2].id).subtype);
                                HeroManager.instance.SaveTeamIDsFromPlayerPrefs(1, teamTemp, 0);
                                _ShowBattlePanel();
                                break;
                            case 1:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION37); 
                                Facade.Instance.SendNotification("TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_1");
                                break;
                            case 2:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION38);                             
                                // Saves a team of the first two guide heroes; the third is placed
                                // by the step 3 click on the third phalanx.
                                HeroManager.instance.SaveTeamIDsFromPlayerPrefs(1, new List<int> { ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id).subtype, ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[1].id).subtype }, 0);
                                ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation() { type = (int)FormationModuleType.PVE, onConfirm = () =>
                                {
                                    Facade.Instance.SendNotification("BOOK_ENTER_COPY_FIGHT", BookManager.instance.chapters.Find(item => item.type == DotaType.Normal).chapters[0].turns[1]);
                                }});   
                                break;
                            case 3:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION39);                               
                                UIUtil.GetPanel<FormationPanel>().thirdPhalanx.items[0].GetComponent<FormationItem>().OnClickFormationItem();
                                break;
                            case 4:
                                // 结束本次引导
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION40);  
                                UIUtil.GetPanel<FormationPanel>().OnClickBtnFight();
                                break;
                        }
                        break;
                    case ToturialType.SecondBattle:
                        switch (_data.step)
                        {
                            // Step 0 only opens the battle panel and reports nothing. The chaining
                            // code skips to step 1 when that panel is already open.
                            case 0:
                                _ShowBattlePanel();
                                break;
                            case 1:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION52);  
                                Facade.Instance.SendNotification("TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_2");
                                break;
                            case 2:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION53);  
                                // Saves all three guide heroes as the team before the formation
                                // opens for turns[2].
                                HeroManager.instance.SaveTeamIDsFromPlayerPrefs(1, new List<int> { ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id).subtype, ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[1].id).subtype,ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[2].id).subtype }, 0);
                                ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation() { type = (int)FormationModuleType.PVE,
                                    onConfirm = () =>
                                    {
                                        Facade.Instance.SendNotification("BOOK_ENTER_COPY_FIGHT", BookManager.instance.chapters.Find(item => item.type == DotaType.Normal).chapters[0].turns[2]);
                                    }});
                                break;
                            case 3:
                                // 结束本次引导
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION54);  
                                UIUtil.GetPanel<FormationPanel>().OnClickBtnFight();
                                break;
                        }
                        break;
                    case ToturialType.ThirdBattle:
                        switch (_data.step)
                        {
                            case 1:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION56);                                  
                                _ShowRightBar();
                                break;
                            case 2:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION57);                                 
                                _ShowHeroPanel();
                                break;
                            case 3:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION58);                                 
                                FirstHeroClick();
                                break;
                            case 4:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION59);                       
                                // Same walk as ForgeEquipment, opening equipment slot 1 at step 4.
                                // The chaining code can skip straight to step 6 when the guide
                                // hero's equips[1] is already enabled.
                                UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.OnEquipMentClick(1);
                                break;
                            case 5:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION60);                                 
                               UIUtil.GetPanel<ForgingPanel>().OnClickConfirmAndForgingBtn();
                                break;
                            case 6:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION61);  
                                Facade.Instance.SendNotification("HIDE_ALLHERO_DETAIL_PANEL");
                                Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
                                Facade.Instance.SendNotification("HIDE_HERO_PANEL");
                                break;
                        }
                        break;
                    case ToturialType.FourthBattle:
                        switch (_data.step)
                        {
                            case 0:
                                _ShowBattlePanel();
                                break;
                            case 1:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION62);  
                                Facade.Instance.SendNotification("TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_3");
                                break;
                            case 2:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION63);  
                                // Saves all three guide heroes, then opens the formation that
                                // enters turns[3].
                                HeroManager.instance.SaveTeamIDsFromPlayerPrefs(1, new List<int> { ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id).subtype, ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[1].id).subtype, ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[2].id).subtype }, 0);
                                ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation() { type = (int)FormationModuleType.PVE,
                                    onConfirm = () =>
                                    {
                                        Facade.Instance.SendNotification("BOOK_ENTER_COPY_FIGHT", BookManager.instance.chapters.Find(item => item.type == DotaType.Normal).chapters[0].turns[3]);
                                    }});
                                break;
                            case 3:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION64);  
                                UIUtil.GetPanel<FormationPanel>().OnClickBtnFight();
                                break;
                        }
                        break;
                    case ToturialType.FifthBattle:
                        switch (_data.step)
                        {
                            case 1:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION66);                                  
                                _ShowRightBar();
                                break;
                            case 2:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION67);                                
                                _ShowHeroPanel();
                                break;
                            case 3:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION68);                                 
                                FirstHeroClick();
                                break;
                            case 4:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION69);                         
                                // Opens equipment slot 2 at step 4 and slot 5 at step 6, each
                                // followed by a forge confirm.
                                UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.OnEquipMentClick(2);
                                break;
                            case 5:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION70);                                  
                                UIUtil.GetPanel<ForgingPanel>().OnClickConfirmAndForgingBtn();
                                break;
                            case 6:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION71);                      
                                UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.OnEquipMentClick(5);
                                break;
                            case 7:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION72);                                  
                                UIUtil.GetPanel<ForgingPanel>().OnClickConfirmAndForgingBtn();
                                break;
                        }
                        break;
                    case ToturialType.FifthOnlyBattle:
                         switch (_data.step)
                        {
                            case 0:
                                _ShowBattlePanel();
                                break;
                            case 1:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION76);  
                                Facade.Instance.SendNotification("TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_4");
                                break;
                            case 2:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION77);
                                // 保存阵型
                                HeroManager.instance.SaveTeamIDsFromPlayerPrefs(1, new List<int> { ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id).subtype, ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[1].id).subtype, ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[2].id).subtype }, 0);
                                // Saves all three guide heroes, then opens the formation that
                                // enters turns[4].
                                ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation() { type = (int)FormationModuleType.PVE,
                                    onConfirm = () =>
                                    {
                                        Facade.Instance.SendNotification("BOOK_ENTER_COPY_FIGHT", BookManager.instance.chapters.Find(item => item.type == DotaType.Normal).chapters[0].turns[4]);
                                    }});                               
                                break;
                            case 3:
                                // 结束本次引导
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION78);  
                                UIUtil.GetPanel<FormationPanel>().OnClickBtnFight();
                                break;
                        }
                        break;
                    case ToturialType.GoldExchange:
                        switch (_data.step)
                        {
                            case 0:                  
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION90); 
                                // Closes the coin exchange, hero detail and hero panels in that
                                // order. The BattlePanel is closed only when GetPanel finds one.
                                UIUtil.GetPanel<CoinExchangePanel>().OnClickBtnCancel();
                                UIUtil.GetPanel<HeroDetailedInfoPanel>().OnBtnCloseClick();
                                UIUtil.GetPanel<HeroPanel>().OnClickBtnClose();
                                if(UIUtil.GetPanel<BattlePanel>() != null)
                                {
                                     UIUtil.GetPanel<BattlePanel>().OnClickBtnClose();
                                }
                                break;
                            case 1:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION91);  
                                _ShowRightBar();                              
                                break;
                            case 2:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION92);  
                                Audio.PlayClickOk();
                                // Opens the task panel with the argument 2. Step 3 then reads the
                                // second task item, and step 4 confirms the alert.
                                Facade.Instance.SendNotification("SHOW_TASK_PANEL", 2);
                                break;
                            case 3:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION93);  
                                UIUtil.GetPanel<TaskPanel>().phalanx.items[1].GetComponent<Taskitems>().OnClickRead();
                                break;
                            case 4:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION94);  
                                UIUtil.GetPanel<AlertPanel>().OnClickOkBtn();
                                break;
                            case 5:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION95);  
                                Facade.Instance.SendNotification("HIDE_TASK_PANEL");
                                break;
                            case 6:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION96);
                                // Steps 6 and 7 press add-coin on the town top bar, then OK on the
                                // coin exchange panel.
                                UIUtil.GetPanel<TownUI>().center.GetComponent<TownTopBar>().OnClickBtnAddCoin();
                                break;
                            case 7:
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION97);  
                                UIUtil.GetPanel<CoinExchangePanel>().OnClickBtnOK();
                                break;
                        }
                        break;
                    case ToturialType.AdvanceSuccess:
                        switch(_data.step)
                        {
                            case 0:                                                                                     
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION74);                                  
                                // Closes the advance-success panel only when it is found, so a
                                // release with the panel already gone just reports the record.
                                if(UIUtil.GetPanel<AdvanceSuccessPanel>() != null)
                                {
                                     UIUtil.GetPanel<AdvanceSuccessPanel>().OnCloseClick();
                                }                               
                                break;
                        }
                        break;
                    case ToturialType.ChooseSsrHero:
                        switch (_data.step)
                        {
                            case 0:                                                                                     
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION75);                                  
                                Facade.Instance.SendNotification("HIDE_ALLHERO_DETAIL_PANEL");
                                Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
                                Facade.Instance.SendNotification("HIDE_HERO_PANEL");
                                break;
                        }
                        break;
                        #region 广播              
                        // These guide types ignore the step number. Each reports its own record id
                        // and presses Next on the reward panel.
                        case ToturialType.BeforeGoldExchange:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION28);  
                        _OnClickNext();
                        break;
                        case ToturialType.ThirdBattleGuide:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION41);  
                        _OnClickNext();
                        break;
                        case ToturialType.FourthBattleGuide:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION55);  
                        _OnClickNext();
                        break;
                        case ToturialType.FGoldBattleGuide:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION65);  
                        _OnClickNext();
                        break;
                        case ToturialType.FifthBattleGuide:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION80);  
                        _OnClickNext();
                        break;
                        // Reports no records. Step 1 cancels the coin exchange, and step 2 opens
                        // the battle panel.
                        case ToturialType.AddGold:
                        switch(_data.step){
                            case 1:
                                UIUtil.GetPanel<CoinExchangePanel>().OnClickBtnCancel();
                            break;
                            case 2:
                                _ShowBattlePanel();
                            break;
                            default:
                            break;
                        }                      
                        break;                       
                        #endregion
                    default:
                        break;
                }
               
                if (_data.overToturialAtClose)
                {
                    // Sends the record's integer type, unlike the enum value Show sends when
                    // opening.
                    Facade.Instance.SendNotification("OVER_TOTURIAL", _data.type);
                }
                // For these three pausing types the match resumes, and nextType is never followed,
                // even when the record sets one.
                if(_data.type == (int)ToturialType.RuneCombat||_data.type == (int)ToturialType.CopyDotaAnimation||_data.type == (int)ToturialType.CopyDotaTimer)
                {
                     MatchManager.instance.Resume();
                }
                else if (_data.nextType != (int)ToturialType.None)
                {
                    // Step 0 of these three types opens the battle panel through _ShowBattlePanel.
                    // If that panel is already open, the request moves on to step 1; for example,
                    // SecondBattle step 0 becomes SecondBattle step 1.
                    if((_data.nextType == (int)ToturialType.SecondBattle && _data.nextStep == 0)
                        ||(_data.nextType == (int)ToturialType.FourthBattle && _data.nextStep == 0)
                        ||(_data.nextType == (int)ToturialType.FifthOnlyBattle && _data.nextStep == 0))
                    {
                        if(UIUtil.GetPanel<BattlePanel>() == null)
	                    {
		                    Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, _data.nextStep });
	                    }
	                    else
	                    {
		                    Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, _data.nextStep + 1 });
	                    }
                    }
                    else if(_data.nextType == (int)ToturialType.ForgeEquipment && _data.nextStep == 4)
                    {
                        // Looks up the guide hero from the first template item and checks its
                        // equips in the order 3, 0, 4. The first enabled one wins and jumps to
                        // step 10, 8 or 6; if none is enabled, the chain stays at step 4. For
                        // example, with equips[3] disabled and equips[0] enabled, the request is
                        // step 8.
                        HeroData heroData = HeroManager.instance.GetHeroByPetid(ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id).subtype);
                        if(heroData.equips[3].dynamicData.isEnabled == true)
                        {
                             Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, DIAMONDCOUNT });
                        }
                        else if(heroData.equips[0].dynamicData.isEnabled == true)
                        {
                             Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, 8 });
                        }
                        else if(heroData.equips[4].dynamicData.isEnabled == true)
                        {
                             Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, 6 });
                        }
                        else
                        {
                            Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, _data.nextStep });
                        }
                    }
                    else if(_data.nextType == (int)ToturialType.ThirdBattle && _data.nextStep == 4)
                    {
                        // If the guide hero's equips[1] is enabled, the request jumps from step 4
                        // to step 6, skipping that slot's open and forge steps.
                        HeroData heroData = HeroManager.instance.GetHeroByPetid(ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id).subtype);
                        if(heroData.equips[1].dynamicData.isEnabled == true)
                        {
                             Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, 6 });
                        }
                        else
                        {
                            Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, _data.nextStep });
                        }
                    }
                    else if(_data.nextType == (int)ToturialType.FifthBattle && _data.nextStep == 4)
                    {
                        // Same check for equips[2]: if it is enabled, FifthBattle resumes at step
                        // 6 instead of 4.
                        HeroData heroData = HeroManager.instance.GetHeroByPetid(ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id).subtype);
                        if(heroData.equips[2].dynamicData.isEnabled == true)
                        {
                             Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, 6 });
                        }
                        else
                        {
                            Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, _data.nextStep });
                        }
                    }
                    else if (_data.nextType == (int)ToturialType.SkillUp && _data.nextStep == 5)
                    {
                        //新手引导最多两个技能
                        List<HeroData> ducks = (Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy).GetFilterHeroes(HeroProxy.FilterType.All);
                        // Uses the first hero returned by the All filter. count is the number of
                        // levels its first two skills have above 1, and the requested step is 5 +
                        // count held between 5 and 9. Levels 1 and 1 give step 5, levels 2 and 1
                        // give 6, and levels 3 and 3 give 9.
                        int count = ducks[0].dynamicData.skillLvs[0] - 1 + ducks[0].dynamicData.skillLvs[1] - 1;
                       Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, Mathf.Clamp(_data.nextStep+ count, 5, 9) });
                    }
                    else
                    {
                        // Every other follow-up is requested exactly as the record states.
                        Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, _data.nextStep });
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hides the right bar and the backpack before opening the hero panel; RuneShop step 2 repeats
    /// the same three notifications inline.
    /// </summary>
    private static void _ShowHeroPanel()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("HIDE_BACKPACK");
        Facade.Instance.SendNotification("SHOW_HERO_PANEL");
    }

    /// <summary>
    /// Enters the book module first, then asks BookProxy to go to the Normal copy. The proxy lookup
    /// assumes BookProxy is registered with the facade.
    /// </summary>
    private void _ShowBattlePanel()
    {
        Audio.PlayClickOk();
        BookModule.EnterIn(false);
        BookProxy bookProxy = Facade.Instance.RetrieveProxy(BookProxy.NAME) as BookProxy;
        bookProxy.GotoCopy(DotaType.Normal,true);
    }
    /// <summary>
    /// Plays the confirm sound and opens the town right bar; used as step 1 by several equipment
    /// and skill chains.
    /// </summary>
    private void _ShowRightBar()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_TOWNUI_RIGHT_BAR");
    }
    /// <summary>
    /// Scans the hero panel's items for the one whose hero tplID equals the first guide hero's
    /// goods subtype, presses it, and stops at the first match. If no item matches, nothing is
    /// pressed.
    /// </summary>
    private void FirstHeroClick()
    {
        for (int i = 0; i < UIUtil.GetPanel<HeroPanel>().getPhalanx.items.Count; i++)
        {
            if (UIUtil.GetPanel<HeroPanel>().getPhalanx.items[i].GetComponent<GetHeroItem>().currentHeroData.dynamicData.tplID == ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id).subtype)
            {
                UIUtil.GetPanel<HeroPanel>().getPhalanx.items[i].GetComponent<GetHeroItem>().OnClickBtnRead();
                break;
            }
        }
    }
    /// <summary>
    /// Shared by SkillUp step 0 and the broadcast guide types to move past the reward screen.
    /// </summary>
    private void _OnClickNext()
    {
        Audio.PlayClickOk();
        UIUtil.GetPanel<CopyDotaReward>().OnClickBtnNext();
    }

    /// <summary>
    /// Called only by name through Invoke in the AddLottery step 1 branch.
    /// </summary>
    private void _ShowGoldLottery()
    {
        Facade.Instance.SendNotification("SHOW_GOLD_LOTTERY");
    }
    /// <summary>
    /// 新手引导客户端记录
    /// </summary>
    public void SendGuideActionRecord(GuideActionRecord.GuideAction guideStep)
    {
        _SendGuideActionRecord(guideStep);
    }
    /// <summary>
    /// Sends message id 66001 with the enum value cast to short, so enum values must stay within
    /// -32768 to 32767 to arrive unchanged.
    /// </summary>
    private void _SendGuideActionRecord(GuideActionRecord.GuideAction guideStep)
    {   
        ProtocolManager.instance.SendMessage(66001, new Record_guide_actionUp(){step = (short)guideStep});
    }
}
