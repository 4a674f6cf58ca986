/*
 * Panel listing the PVP fight history. _Init wires the close button and sends
 * GET_PVP_RECORD_PANEL_INFO. UpdatePVPFightRecordPanel then builds the list from
 * PVPProxy.get_Fight_RecordDown, with one PVPFightRecordItem per record. Closing sends
 * HIDE_PVP_FIGHT_RECORD_PANEL.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;

/// <summary>
/// PVP战斗记录面板
/// </summary>
public class PVPFightRecordPanel : Panel 
{
	#region 变量

	#endregion
	
	#region Ui层
	private Layout_PVPFightRecordPanel _mLayout;
	private Layout_PVPFightRecordPanel _layout
	{
		get
		{
			if(_mLayout==null)
			{
				_mLayout = GetComponent<Layout_PVPFightRecordPanel>();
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

	public AsynPhalanx phalanx{
		get{
			return _layout.phalanx;
		}
	}

	public UIButton btnClose{
		get{
			return _layout.btnClose;
		}
	}
	#endregion

		protected override void _Init ()
		{
				Log.Debug ("初始化PVPFightRecordPanel");
		Pool.GetComponent<UIEventListener>(btnClose).onClick+= _OnBtnCloseClick;
		// The list is not built here. It is built by UpdatePVPFightRecordPanel, which reads the
		// proxy's record array.
		Facade.Instance.SendNotification("GET_PVP_RECORD_PANEL_INFO");
		}

		protected override void _Dispose ()
		{
				Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnCloseClick;
		}

		public void UpdatePVPFightRecordPanel ()
		{
				// The array must be non-null because its Length is read. An empty array gives zero
				// items.
				int num = proxy.get_Fight_RecordDown.Length;
			
				phalanx.Build<PVPFightRecordItem,Get_Fight_RecordDown> (num,1,proxy.get_Fight_RecordDown);
			
		}

	private void _OnBtnCloseClick (GameObject go)
	{
			Audio.PlayClickClose();
				Facade.Instance.SendNotification("HIDE_PVP_FIGHT_RECORD_PANEL");
	}
}
