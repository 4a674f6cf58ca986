/*
 * Shows what the latest daily claim gave, laid out as one or two DownRewardItem cells in a
 * PhalanxBox. It reads SignInProxy's claim reply for the goods id and count. It also reads the
 * stored sign-in data for today's claim count and the VIP requirement of the current template
 * entry, so both must be present when UpdateGetSignInRewardPanel runs. Clicking the mask sends the
 * hide notification, which SignMediator answers by closing the panel.
 */
using Basic.Managers;
using Basic.Structure;
using Unity.Linq;
using UnityEngine;
using Daily_sign_reward_tpl_list = NetProtocol.Daily_sign_reward_tplDown;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;

public class GetSignInRewardPanel : Panel
{
    #region  Methods

    private Layout_GetSignInRewardPanel _mLayout;

    #endregion

    #region  Properties

    private Layout_GetSignInRewardPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GetSignInRewardPanel>();
            }
            return _mLayout;
        }
    }

    public SignInProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(SignInProxy.NAME) as SignInProxy;
        }
    }

    public Vector2 m_vec2InitPosition
    { get { return _layout.m_vec2InitPosition; } }

    public Vector2 m_vec2Spacing
    { get { return _layout.m_vec2Spacing; } }

    public UILabel m_labReminder
    {get { return _layout.m_labReminder;}}
    public PhalanxBox m_phalanxBox
    { get { return _layout.m_phalanxBox; } }
    #endregion

    #region  Methods

    /// <summary>
    /// Subscribed here and removed in _Dispose, so the mask handler does not outlive the panel.
    /// </summary>
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
    }
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
    }

    private void _OnClickMask(GameObject go)
    {
        Facade.Instance.SendNotification(SignInNote.HIDE_GET_SIGNIN_REWARD_PANEL);
    }

    public void UpdateGetSignInRewardPanel()
    {
        // Used as a list index: directly when the claim count is 0, and minus one when it is 1. It
        // must be in range for whichever branch is taken.
        int tempCount = proxy.dailySignData.get_times;

        // Hidden by default; only the single-cell branch for count 0 may show it again.
        m_labReminder.enabled =false;
        if(proxy.dailySignData.today_get_reward_count ==0 )
        {
            GoodsEntity tempGood = ItemManager.instance.GetGoodsEntity(proxy.daily_sign_reward_tplDown.good_id);

            string spName = tempGood.icon;
            string goodsName = tempGood.goods_name;
            // A non-zero requirement that the player meets splits the reward into two cells, the
            // second labelled as the VIP double. For example, count 10, requirement 3 and player
            // VIP 5 give two cells of x5. The halves use integer division, so a count of 7 gives
            // x3.
            if(PlayerManager.me.playerVipLevel>=proxy.dailySignData.daily_sign_tpl_list[tempCount].least_vip
                && proxy.dailySignData.daily_sign_tpl_list[tempCount].least_vip !=0)
            {
                m_phalanxBox.Reset(column: 2, row: 1,count: 2);

                // Two-cell layout starts 60 higher on y than the single-cell start position.
                Vector2 beginPosition = new Vector2(m_vec2InitPosition.x, m_vec2InitPosition.y +60);
            
                m_phalanxBox.ResetPosition(beginPosition,m_vec2Spacing);

                string singleGoodsInfor = goodsName +"x"+ (proxy.daily_sign_reward_tplDown.count/2).ToString();

                string userVipDouble = OTManager.Get("signin_vip_double_reward", proxy.dailySignData.daily_sign_tpl_list[tempCount].least_vip.ToString());

                Pool.GetComponent<DownRewardItem>(m_phalanxBox.items[0]).SetItem(spName, singleGoodsInfor,string.Empty,tempGood.quality,tempGood.part);
                Pool.GetComponent<DownRewardItem>(m_phalanxBox.items[1]).SetItem(spName, singleGoodsInfor,userVipDouble,tempGood.quality,tempGood.part);

            }
            else
            {
                string goodsCount = proxy.daily_sign_reward_tplDown.count.ToString();
            
                 string goodsInfor = goodsName +"x"+ goodsCount; 
            
            
                m_phalanxBox.Reset(column: 1, row: 1,count: 1);
            
                m_phalanxBox.ResetPosition(m_vec2InitPosition,m_vec2Spacing);
            
                Pool.GetComponent<DownRewardItem>(m_phalanxBox.items[0]).SetItem(spName, goodsInfor,string.Empty,tempGood.quality,tempGood.part);

                // Shown only when the day has a VIP requirement, inviting a doubled reward; the
                // text is set either way.
                m_labReminder.enabled = (proxy.dailySignData.daily_sign_tpl_list[tempCount].least_vip > 0);
                m_labReminder.text = OTManager.Get("signin_can_vip_double_reward",proxy.dailySignData.daily_sign_tpl_list[tempCount].least_vip.ToString());
            }
           



        }
        else if(proxy.dailySignData.today_get_reward_count ==1)
        {
             // Count 1 shows one cell with the full count and the VIP double text, taken from
             // entry get_times - 1 rather than get_times as in the count-0 branch. Any other count
             // leaves the box untouched with the reminder hidden.
             GoodsEntity tempGood= ItemManager.instance.GetGoodsEntity(proxy.daily_sign_reward_tplDown.good_id);
            string spName = tempGood.icon;
            string goodsName = tempGood.goods_name;
            string goodsInfor = goodsName +"x"+ proxy.daily_sign_reward_tplDown.count.ToString(); 
            
            
            m_phalanxBox.Reset(column: 1, row: 1,count: 1);
            
            m_phalanxBox.ResetPosition(m_vec2InitPosition,m_vec2Spacing);
            
            string infor = OTManager.Get("signin_vip_double_reward", proxy.dailySignData.daily_sign_tpl_list[tempCount-1].least_vip.ToString());
            Pool.GetComponent<DownRewardItem>(m_phalanxBox.items[0]).SetItem(spName, goodsInfor,infor,tempGood.quality,tempGood.part);
        }

    }


    #endregion
}
