/*
 * Guild settings popup with a mask and four buttons. _Init first resolves labels, sprites and
 * buttons by name and then attaches click handlers, so the fields exist before the listeners use
 * them; _Dispose detaches the same four. Close recycles the panel to the pool, and the icon button
 * sends a SHOW_GUILD_MOTIFY_ICON notification for another part of the program to act on.
 */
using Basic.Managers;
using NetProtocol;
using UnityEngine;
using PureMVC.Patterns;

public class GuildSettingPanel : Panel {
	// buttons
	// UIButton
	private UIButton _btnClose;

	private UIButton _btnChangIcon;

	private UIButton _btnChangFrame;

	private UIButton _btnChange;

	// images
	// UISprite
	private UISprite _imgGuildIcon;

	private UISprite _imgGuildFrame;

	private UISprite _imgBg;

	private UISprite _imgFrame;

	// labels
	// UILabel
	private UILabel _txtIcon;

	//GetGuildSetting
	private GetGuildSetting _data;

	protected override void _PreStart()
	{
		isPopup = true;
		hasMask = true;
	}

	protected override void _Init()
	{
		// Order matters: _InitListener reads the button fields that _InitReference fills, and
		// would get null without it.
		_InitReference();
		_InitListener();
	}

	private void _InitReference()
	{
		// Passing true includes inactive children, so widgets disabled at this point are still
		// found by name.
		var temp_uiLabels = GetComponentsInChildren<UILabel>(true);
		_txtIcon = UIUtil.GetComponentByName<UILabel>(temp_uiLabels, "txtIcon");

		var temp_uiSprites = GetComponentsInChildren<UISprite>(true);
		_imgGuildIcon = UIUtil.GetComponentByName<UISprite>(temp_uiSprites, "imgGuildIcon");
		_imgGuildFrame = UIUtil.GetComponentByName<UISprite>(temp_uiSprites, "imgGuildFrame");
		_imgBg = UIUtil.GetComponentByName<UISprite>(temp_uiSprites, "imgBg");
		_imgFrame = UIUtil.GetComponentByName<UISprite>(temp_uiSprites, "imgFrame");

		var temp_uiButtons = GetComponentsInChildren<UIButton>(true);
		_btnClose = UIUtil.GetComponentByName<UIButton>(temp_uiButtons, "btnClose");
		_btnChangIcon = UIUtil.GetComponentByName<UIButton>(temp_uiButtons, "btnChangIcon");
		_btnChangFrame = UIUtil.GetComponentByName<UIButton>(temp_uiButtons, "btnChangFrame");
		_btnChange = UIUtil.GetComponentByName<UIButton>(temp_uiButtons, "btnChange");
	}

	private void _InitListener()
	{
		Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;
		Pool.GetComponent<UIEventListener>(_btnChangIcon).onClick += _OnClickBtnChangIcon;
		Pool.GetComponent<UIEventListener>(_btnChangFrame).onClick += _OnClickBtnChangFrame;
		Pool.GetComponent<UIEventListener>(_btnChange).onClick += _OnClickBtnChange;
	}

	/// <summary>
	/// Returns the panel's GameObject to the pool instead of closing it through ToClosePanel.
	/// </summary>
	private void _OnClickBtnClose(GameObject go)
	{
		Pool.Recycle(gameObject);
	}

	private void _OnClickBtnChangIcon(GameObject go)
	{
		Facade.Instance.SendNotification("SHOW_GUILD_MOTIFY_ICON");
	}

	private void _OnClickBtnChangFrame(GameObject go)
	{
	}

	private void _OnClickBtnChange(GameObject go)
	{
	}

	/// <summary>
	/// Must list the same handlers as _InitListener, or the listeners keep calling into this panel.
	/// </summary>
	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
		Pool.GetComponent<UIEventListener>(_btnChangIcon).onClick -= _OnClickBtnChangIcon;
		Pool.GetComponent<UIEventListener>(_btnChangFrame).onClick -= _OnClickBtnChangFrame;
		Pool.GetComponent<UIEventListener>(_btnChange).onClick -= _OnClickBtnChange;
	}
}
