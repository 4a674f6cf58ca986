/*
 * Sets up one tutorial step on screen. The panel's settings come from a Layout_BaseToturial
 * component on the same object, which is looked up once and then cached. _InitUI copies one
 * ToturialData record onto the mask, the content text and its background, the portrait, the
 * pointing hand and the name widgets. It also works out _hitRect, the panel-local region a click
 * must fall in before the step can continue. Subclasses test clicks against that region and read
 * the stored record through CurrentData.
 */
using UnityEngine;
using System.Collections.Generic;
using Basic.Message;

public class BaseToturial : Panel
{
    /// <summary>
    /// Zero-size rectangle. Rect.Contains needs x &gt;= xMin and x &lt; xMax, so no point can ever
    /// be inside it; assigning it to _hitRect turns off click-to-continue.
    /// </summary>
    protected Rect _disableHitRect = new Rect(0, 0, 0, 0);
    private Layout_BaseToturial _mTheLayout;
    /// <summary>
    /// Set by _InitUI in the panel's local space, with the origin at the screen centre.
    /// </summary>
    protected Rect _hitRect;
    protected ToturialData _data;
    /// <summary>
    /// GetComponent runs only while the cached field is null; after that, every layout-backed
    /// property reads the cached component.
    /// </summary>
    private Layout_BaseToturial _theLayout { get => _mTheLayout != null ? _mTheLayout : _mTheLayout = GetComponent<Layout_BaseToturial>(); }
    public int step { get => _theLayout.step; }
    public bool overToturialAtOpen { get => _theLayout.overToturialAtOpen; }
    public bool overToturialAtClose { get => _theLayout.overToturialAtClose; }
    public bool canHitOtherArea { get => _theLayout.canHitOtherArea; }
    public int nextStep { get => _theLayout.nextStep; }
    public bool canHitEveryThingToContinue { get => _theLayout.canHitEveryThingToContinue; }
    public int hitWidth { get => _theLayout.hitWidth; }
    public UISprite imgMask { get => _theLayout.imgMask; }
    public UISprite imgPhoto { get => _theLayout.imgPhoto; }
    public UILabel txtContent { get => _theLayout.txtContent; }
    public UILabel txtName { get => _theLayout.txtName; }
    public UISprite imgNameBg { get => _theLayout.imgNameBg; }
    public UISprite imgContent { get => _theLayout.imgContent; }
    public UISprite imgHand { get => _theLayout.imgHand; }
    public List<ToturialData> toturialData { get => _theLayout.toturialData; }
    public Rect hitRect { get => _hitRect; }
    protected override bool _fixDepth => true;
    public ToturialData CurrentData { get { return _data; } }
    protected virtual void _InitUI(ToturialData data)
    {
        // Kept so that CurrentData and subclass click handling can read the active step's record
        // after layout.
        _data = data;
        if (data.canHitOtherArea)
        {
            MaskShow();
        }
        else
        {
            MaskHide();
        }
        imgMask.transform.localPosition = data.maskPosition;
        imgMask.gameObject.SetActive(data.maskEnable);
        imgMask.width = (int)data.maskArea.x;
        imgMask.height = (int)data.maskArea.y;
        // The NoticeScale pulse on the mask is switched on only when the mask itself is shown for
        // this step.
        Pool.GetComponent<NoticeScale>(imgMask).enabled = data.maskEnable;

        txtContent.transform.localPosition = data.contentPosition;
        txtContent.text = data.content;
        txtContent.width = (int)data.contentArea.x;
        txtContent.height = (int)data.contentArea.y;

        imgContent.transform.localPosition = data.imgContentPosition;
        imgContent.width = (int)data.imgContentArea.x;
        imgContent.height = (int)data.imgContentArea.y;
        imgContent.spriteName = data.contentBg;
        imgContent.transform.localEulerAngles = data.imgContentRotation;

        imgPhoto.transform.localPosition = data.photoPosition;
        imgPhoto.transform.localScale = data.photoScale;
        imgPhoto.spriteName = data.photo;

        imgHand.transform.localPosition = data.handPosition;
        imgHand.transform.localEulerAngles = data.handRotation;
        imgHand.gameObject.SetActive(data.handEnable);
        // The oscillation centre is set before the component is enabled, so NoticeMove swings
        // around this step's hand position rather than an older one.
        Pool.GetComponent<NoticeMove>(imgHand).initPos = data.handPosition;
        Pool.GetComponent<NoticeMove>(imgHand).enabled = data.handEnable;

        txtName.text = data.name;
        txtName.gameObject.SetActive(data.isNameShow);
        txtName.transform.localPosition = data.namePosition;
        imgNameBg.transform.localPosition = data.nameBgPosition;
        imgNameBg.gameObject.SetActive(data.isNameBgShow);
        // The flag is written back to the layout so the public canHitEveryThingToContinue property
        // matches the current step.
        _theLayout.canHitEveryThingToContinue = data.canHitEveryThingToContinue;
        if (data.canHitEveryThingToContinue)
        {
            // Example: on a 1280x720 screen this gives Rect(-640, -360, 1280, 720), which covers
            // the whole screen.
            _hitRect = new Rect(-AspectUtility.screenWidth * .5f, -AspectUtility.screenHeight * .5f, AspectUtility.screenWidth, AspectUtility.screenHeight);//可以点击所有区域允许继续下一剧情
        }
        else
        {
            // The rectangle is centred on the mask. Example: maskPosition (100, 50) and maskArea
            // (200, 80) give Rect(0, 10, 200, 80), spanning x 0 to 200 and y 10 to 90.
            _hitRect = new Rect(data.maskPosition.x - data.maskArea.x / 2, data.maskPosition.y - data.maskArea.y / 2, data.maskArea.x, data.maskArea.y);//只能点击指定范围继续下一剧情
        }
    }
}
