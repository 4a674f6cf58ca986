/*
 * Shows the list of expedition rewards just received. UpdateExpeditionGetRewardPanel reads the
 * proxy's reward array, sizes the phalanx box to one cell per entry, fills each cell through
 * ExpeditionGetRewardItem and centres the row horizontally. The close button only sends a hide
 * notification; its handler is added in _Init and removed in _Dispose.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;


public class ExpeditionGetRewardPanel : Panel
{
	private Layout_ExpeditionGetRewardPanel _mLayout;
	
	private Layout_ExpeditionGetRewardPanel _layout
	{
		get 
		{
			if ( _mLayout == null )
			{
				_mLayout = GetComponent< Layout_ExpeditionGetRewardPanel >();
			}
			return _mLayout;
		}
	}

    /// <summary>
    /// 服务器获得的远征数据
    /// </summary>
    public ExpeditionProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy( ExpeditionProxy.NAME ) as ExpeditionProxy; }
    }
    /// <summary>
    /// 关闭按钮
    /// </summary>
	public UIButton btnClose
	{
		get
		{
			return _layout.btnClose;
		}
	}
	public PhalanxBox phalanxBox
	{
		get
		{
			return _layout.phalanxBox;
		}
	}
	public Vector2 vec2InitPosition
	{
		get
		{
			return _layout.vec2InitPosition;
		}
	}
	public Vector2 vec2Spacing
	{
		get
		{
			return _layout.vec2Spacing;
		}
	}
	protected override void _Init()
	{
        UIEventListener.Get( btnClose .gameObject ).onClick += _OnCloseBtnClick;
        Audio.PlayClip("OpenReward");

	}
	protected override void _Dispose()
	{
        UIEventListener.Get( btnClose .gameObject ).onClick -= _OnCloseBtnClick;
	}
    private void _OnCloseBtnClick( GameObject go )
    {
        Facade.Instance.SendNotification("HIDE_GET_EXPEDITION_REWARD_PANEL");
    }
    public void UpdateExpeditionGetRewardPanel()
    {
        // A null reward array leaves the box exactly as it was.
        if (proxy.getExpeditionRewardDown != null)
        {
            int itemCount = proxy.getExpeditionRewardDown.Length;
            phalanxBox.Reset(1, itemCount, itemCount);
            for (int i = 0; i < itemCount; i++)
            {
                Pool.GetComponent<ExpeditionGetRewardItem>(phalanxBox.items[i]).UpdateExpeditionGetRewardItem(proxy.getExpeditionRewardDown[i]);
            }
            int row = phalanxBox.items.Count;
            Vector2 offV2 = Vector2.zero;
            // The start x works out to twice vec2InitPosition.x minus half the spacing span. With
            // init x 0, spacing x 100 and 3 items, offV2.x is -100 and the start passed on is
            // (-100, init y), since offV2.y stays 0.
            offV2.x = vec2InitPosition.x - ((row - 1) / 2.000f) * vec2Spacing.x;

            phalanxBox.ResetPosition(vec2InitPosition + offV2, vec2Spacing);
        }
    }
}
