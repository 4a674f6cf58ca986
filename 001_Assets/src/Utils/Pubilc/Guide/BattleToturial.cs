/*
 * Shows tutorial steps during a battle, keyed by turn, appear time and step. Show skips any turn
 * and appear-time pair already passed; otherwise it finds the step's record, pauses the match and
 * lays the record out. The _InitUI override swaps the sprite portrait for a texture that is loaded
 * asynchronously, then anchors and mirrors it by screen side. Update waits for a mouse release
 * inside _hitRect, resumes the match, and sends DotaNotes notifications to hide the panel, end the
 * tutorial, open the next step or bring back the hero photo.
 */
using UnityEngine;
using Basic.Managers;
using Basic.Message;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class BattleToturial : BaseToturial
{
    private Layout_BattleToturial _mLayout;
    private Layout_BattleToturial _layout { get => _mLayout != null ? _mLayout : _mLayout = GetComponent<Layout_BattleToturial>(); }
    public UITexture texPhoto { get => _layout.texPhoto; }
    public int turnID { get => _layout.turnID; }
    public AppearTime appearTime { get => _layout.appearTime; }
    public PosRecord leftPos { get => _layout.leftPos; }
    public PosRecord rightPos { get => _layout.rightPos; }
    public UISprite imgSuffix { get => _layout.imgSuffix; }
    /// <summary>
    /// hasMask and isPopup are set before base.Awake runs. _hitRect is then set to the disabled
    /// rectangle, so no click counts until a step has been laid out.
    /// </summary>
    new void Awake()
    {
        hasMask = false;
        isPopup = false;
        base.Awake();
        _hitRect = _disableHitRect;
    }
    public void Show(int turnId, AppearTime appearTime, int step)
    {
        // A pair already passed hides the whole panel object and returns before the match is
        // paused.
        if (DotaModule.IsToturialPassed(turnId, appearTime))
        {
            Log.Debug("该剧情已经显示过");
            gameObject.SetActive(false);
            return;
        }
        var data = GetToturialData(turnId, appearTime, step);
        if (data != null)
        {
            // The match is paused only when a record exists; the accepted click in Update resumes
            // it.
            MatchManager.instance.Pause();
            _InitUI(data);
        }
        else
        {
            Log.Error("不存在该向导");
        }
    }
    protected override void _InitUI(ToturialData data)
    {
        base._InitUI(data);
        // The sprite portrait is hidden because this panel shows the portrait through texPhoto
        // instead.
        imgPhoto.gameObject.SetActive(false);
        texPhoto.transform.localPosition = data.photoPosition;
        texPhoto.transform.localScale = data.photoScale;
        // imgSuffix's current position becomes its NoticeMove oscillation centre.
        Pool.GetComponent<NoticeMove>(imgSuffix).initPos = imgSuffix.transform.localPosition;
        // localScale was just set from data.photoScale, so a portrait on the right gets x scale
        // -photoScale.x and is mirrored. Example: position x 200 with photoScale (1,1,1) gives
        // scale (-1,1,1), anchored right.
        if (texPhoto.transform.localPosition.x > 0)
        {
            texPhoto.GetComponent<UIAnchor>().side = UIAnchor.Side.Right;
            texPhoto.GetComponent<UIAnchor>().enabled = true;
            texPhoto.transform.localScale = new Vector3(texPhoto.transform.localScale.x * -1, data.photoScale.y, data.photoScale.z);
        }
        else
        {
            texPhoto.GetComponent<UIAnchor>().side = UIAnchor.Side.Left;
            texPhoto.GetComponent<UIAnchor>().enabled = true;
            texPhoto.transform.localScale = new Vector3(texPhoto.transform.localScale.x, data.photoScale.y, data.photoScale.z);
        }
        // The hero photo stays hidden while the step shows; Update sends DOTA_SHOW_HERO_PHOTO when
        // there is no next step.
        Facade.Instance.SendNotification(DotaNotes.DOTA_HIDE_HERO_PHOTO);
        // The catch logs the photo name and leaves texPhoto's texture unchanged.
        try
        {
            // The asset key is the prefix plus the photo name; for example, photo "axe" loads
            // "HEROHALFPHOTO_axe". Once loaded, the texture is assigned from the HEROHALFPHOTO
            // group.
            VersionHelper.instance.AsyncLoad(new string[] { $"HEROHALFPHOTO_{data.photo}" }, () => texPhoto.mainTexture = Resourcer.Get<Texture>("HEROHALFPHOTO", data.photo), false);
        }
        catch (System.Exception)
        {
            Debug.LogError("缺少资源" + data.photo);
        }
    }
    void Update()
    {
        // The check runs on the left button's release, not its press.
        if (Input.GetMouseButtonUp(0))
        {
            // The mouse position goes through the 2D UI camera into world space and then into this
            // panel's local space, which is the space _hitRect was built in.
            if (_hitRect.Contains(transform.InverseTransformPoint(Scene.Instance.uiCamera2D.ScreenToWorldPoint(Input.mousePosition))))
            {
                Facade.Instance.SendNotification(DotaNotes.HIDE_DOTA_TOTURIAL);
                MatchManager.instance.Resume();

                // The tutorial ends when the step says so or when no record exists for nextStep.
                // Because this block and the next are independent, a step can both end the
                // tutorial and request its next step.
                if (_data.overToturialAtClose || GetToturialData(_data.turnID, _data.appearTime, _data.nextStep) == null)
                {
                    justHide = false;
                    Facade.Instance.SendNotification(DotaNotes.OVER_DOTA_TOTURIAL);
                }
                // A nextStep of 0 means there is no follow-up. Otherwise the body is the pair
                // {appearTime, nextStep}, and the turn is left to the receiver.
                if (_data.nextStep != 0 && GetToturialData(_data.turnID, _data.appearTime, _data.nextStep) != null)
                {
                    object[] bodys = new object[] { _data.appearTime, _data.nextStep };
                    Facade.Instance.SendNotification(DotaNotes.SHOW_DOTA_TOTURIAL, bodys);
                }
                else
                {
                    Facade.Instance.SendNotification(DotaNotes.DOTA_SHOW_HERO_PHOTO);
                }
            }
        }
    }

    /// <summary>
    /// Linear search with List.Find; it returns the first matching record, or null when none
    /// matches. step defaults to 1.
    /// </summary>
    public ToturialData GetToturialData(int turnId, AppearTime appearTime, int step = 1)
    {
        ToturialData data = null;
        data = toturialData.Find(td => td.turnID == turnId && td.appearTime == appearTime && td.step == step);
        return data;
    }
}
