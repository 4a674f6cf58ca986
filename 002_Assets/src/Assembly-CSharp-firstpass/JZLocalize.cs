/*
 * Writes the localized string for key into an NGUI label and/or a tk2d text mesh on the same
 * object, and applies per-language layout. Init must set the static text provider beforehand;
 * otherwise the text becomes a fixed placeholder. On first use, layout settings come from the
 * special entry matching GameConfig.LANGUAGE, falling back to normal. Those settings overwrite the
 * public width, padding, alignment, position and background flag. The text is refreshed at Start,
 * on every later enable, and on each UpdateContent call, and the label width and background size
 * are adjusted each time.
 */
using System;
using UnityEngine;

public class JZLocalize : MonoBehaviour
{
	public string key;

	private bool _isInited;

	public int maxWidth = 200;

	public int lrInterval = 10;

	public JZAlignment alignment = JZAlignment.center;

	private UILabel _lbl;

	public UISprite imgBackground;

	public bool needSprite;

	private UIInput _input;

	public LocalizeData normal;

	public LocalizeData[] special;

	private tk2dTextMesh _tm;

	private static IOTManager _OTManager;

	private bool mStarted;

	public JZLocalize()
	{
	}

	public static void Init(IOTManager manager)
	{
		_OTManager = manager;
	}

	/// <summary>
	/// The body runs only once because of _isInited. Language settings are therefore read on first
	/// use, and a later change of GameConfig.LANGUAGE has no effect here.
	/// </summary>
	private void _InitComponents()
	{
		if (!_isInited)
		{
			_lbl = GetComponent<UILabel>();
			_tm = GetComponent<tk2dTextMesh>();
			_input = NGUITools.FindInParents<UIInput>(gameObject);
			// The background search runs before the language data is applied, so it uses the
			// inspector value of needSprite. It tries the parent's UISprite first, then the first
			// child of the parent that has one, which can include this object.
			if (_lbl != null && needSprite && imgBackground == null)
			{
				if (_lbl.transform.parent != null)
				{
					imgBackground = transform.parent.GetComponent<UISprite>();
				}
				if (imgBackground == null)
				{
					foreach (Transform child in base.transform.parent)
					{
						imgBackground = child.GetComponent<UISprite>();
						if (imgBackground != null)
						{
							break;
						}
					}
				}
			}
			LocalizeData data = null;
			if (special != null)
			{
				data = Array.Find<LocalizeData>(special, (LocalizeData it) => it.language == GameConfig.LANGUAGE);
			}
			// normal must be assigned whenever no special entry matches, because its fields are
			// read without a null check.
			if (data == null)
			{
				data = normal;
			}
			lrInterval = data.lrInterval;
			alignment = data.alignment;
			maxWidth = data.maxWidth;
			base.transform.localPosition = data.localPosition;
			needSprite = data.needSprite;
			_isInited = true;
		}
	}

	public void UpdateContent()
	{
		_InitComponents();
		OnLocalize();
	}

	private void _UpdateContent(string value)
	{
		_InitComponents();
		if (_lbl != null)
		{
			// When this label belongs to a parent UIInput, the text becomes the input's
			// placeholder text rather than being set directly.
			if (_input != null && _input.label == _lbl)
			{
				_input.defaultText = value;
			}
			else
			{
				_lbl.text = value;
			}
			// A label wider than maxWidth is clamped to maxWidth and switched to shrink its
			// content so the text still fits.
			if (_lbl.width > maxWidth)
			{
				_lbl.overflowMethod = UILabel.Overflow.ShrinkContent;
				_lbl.width = maxWidth;
			}
			// The background is only ever grown, never shrunk, so that it exceeds the label by
			// lrInterval on each side. For example, a label of 180, lrInterval 10 and a background
			// of 190 gives a background of 200.
			if (needSprite && imgBackground != null && imgBackground.width - _lbl.width < lrInterval * 2)
			{
				imgBackground.width = _lbl.width + 2 * lrInterval;
			}
		}
		if (_tm != null)
		{
			_tm.text = value;
			_tm.Commit();
			imgBackground = null;
		}
		_AlignmentFont();
	}

	public static void SetDirty(UnityEngine.Object obj)
	{
	}

	/// <summary>
	/// Unity calls OnEnable before Start, so the first enable is skipped and Start does the initial
	/// fill. Without this check, the text would be fetched twice on startup.
	/// </summary>
	private void OnEnable()
	{
		if (mStarted)
		{
			OnLocalize();
		}
	}

	private void Start()
	{
		mStarted = true;
		OnLocalize();
	}

	private void OnLocalize()
	{
		if (!string.IsNullOrEmpty(key))
		{
			_UpdateContent((_OTManager != null ? _OTManager.GetOT(key, new string[0]) : "null OTManager"));
		}
	}

	/// <summary>
	/// Only Left, center and right are handled; any other value leaves the current alignment as it
	/// is.
	/// </summary>
	private void _AlignmentFont()
	{
		switch (alignment)
		{
			case JZAlignment.Left:
			{
				if (_lbl != null)
				{
					_lbl.alignment = NGUIText.Alignment.Left;
				}
				if (_tm != null)
				{
					_tm.anchor = TextAnchor.MiddleLeft;
				}
				break;
			}
			case JZAlignment.center:
			{
				if (_lbl != null)
				{
					_lbl.alignment = NGUIText.Alignment.Center;
				}
				if (_tm != null)
				{
					_tm.anchor = TextAnchor.MiddleCenter;
				}
				break;
			}
			case JZAlignment.right:
			{
				if (_lbl != null)
				{
					_lbl.alignment = NGUIText.Alignment.Right;
				}
				if (_tm != null)
				{
					_tm.anchor = TextAnchor.MiddleRight;
				}
				break;
			}
		}
	}
}

/// <summary>
/// Per-language layout settings. The language defaults to ZH_CN and the alignment to center, and
/// JZLocalize copies all the fields on its first initialization.
/// </summary>
[Serializable]
public class LocalizeData
{
	public Language language = Language.ZH_CN;

	public int maxWidth;

	public int lrInterval;

	public JZAlignment alignment = JZAlignment.center;

	public Vector3 localPosition;

	public bool needSprite;

	public LocalizeData()
	{
	}
}
