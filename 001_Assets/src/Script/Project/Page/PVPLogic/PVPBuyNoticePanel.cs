/*
 * Shows the PVPProxy notice text, then returns its own object to the Pool after a delay in seconds
 * given by the caller.
 */
using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// 用法：弹出一个提示，到时间后删掉自身。
/// 调用ShowNotice(）就可以了
/// </summary>
public class PVPBuyNoticePanel : Panel
{
	#region Ui层
	private Layout_PVPBuyNoticePanel _mLayout;
	private Layout_PVPBuyNoticePanel _layout
	{
		get
		{
			if(_mLayout==null)
			{
				_mLayout = GetComponent<Layout_PVPBuyNoticePanel>();
			}
			return _mLayout;
		}
	}
	#endregion

	#region Getter
	public PVPProxy proxy{
		get{
			return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
		}
	}
	public UILabel txtNotice{
		get{
			return _layout.txtNotice;
		}
	}
	#endregion

		public void ShowNotice(float time)
		{
				txtNotice.text = proxy.notice;
				// Invoke finds the method by its name string, so renaming _DestorySelf would stop
				// the timer without any compile error.
				this.Invoke ("_DestorySelf", time);
				
		}
		private void _DestorySelf()
		{
				Log.Debug ("删除自身");
				Pool.Recycle (this.gameObject);
		}
}
