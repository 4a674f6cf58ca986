/*
 * Share-jump view that exposes three layout buttons. A click listener on btnRead is attached in
 * Start and removed in OnDestroy; the other two buttons get no handler here.
 */
using UnityEngine;
using Basic.Adaptive;
/// <summary>
/// 分享跳转界面
/// </summary>
public class GotoShare : MonoBehaviour
{
	private Layout_GotoShare _mLayout;
	/// <summary>
	/// The layout component is looked up on first use and cached.
	/// </summary>
	private Layout_GotoShare _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_GotoShare>();
			}
			return _mLayout;
		}
	}
	public UIButton btnRead
	{
		get { return _layout.btnRead; }
	}
	public UIButton btnAuthorization
	{
		get { return _layout.btnAuthorization; }
	}
	public UIButton btnInformation
	{
		get { return _layout.btnInformation; }
	}

	void Start()
	{
		Pool.GetComponent<UIEventListener>(btnRead).onClick += OnCclikBtnRead;
	}
	private void OnCclikBtnRead(GameObject go)
	{
	}
	void OnDestroy()
	{
		Pool.GetComponent<UIEventListener>(btnRead).onClick -= OnCclikBtnRead;
	}
}
