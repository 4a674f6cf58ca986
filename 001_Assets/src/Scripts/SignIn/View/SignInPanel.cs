/*
 * Shows the month's sign-in calendar as a grid of SignInRewardItem cells, five per row, built from
 * SignInProxy's sorted template list. On init it fills the sign count and month labels and builds
 * the grid. If no data is stored yet, it requests the template instead, and the mediator calls
 * UpdateSignInPanel when the reply's UPDATE_SIGNIN_PANEL arrives. The close and info buttons only
 * send notifications to the mediator.
 */
using Basic.Managers;
using Basic.Structure;
using Unity.Linq;
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;

public class SignInPanel : Panel
{
    #region  Members

    //每行最大的数量
    private const int MAXCULUMN = 5;

    private Layout_SignInPanel _mLayout;

    #endregion

    #region  Methods

    #endregion

    #region  Properties
    private Layout_SignInPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_SignInPanel>();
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

    public AsynPhalanx phalanx
    {
        get
        {
            return _layout.phalanx;
        }
    }

    public UILabel txtSignTimeCount
    {
        get
        {
            return _layout.txtSignTimeCount;
        }
    }

    public UILabel txtCurrentMounth
    {
        get
        {
            return _layout.txtCurrentMounth;
        }
    }
    public UIButton btnSignRewardInfo
    {
        get
        {
            return _layout.btnSignRewardInfo;
        }
    }
    public UIButton btnClose
    {
        get
        {
            return _layout.btnClose;
        }
    }

    #endregion

        protected override void _Init()
        {
            Pool.GetComponent<UIEventListener>(btnSignRewardInfo).onClick += _OnClickSignRewardInfo;
            Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickCloseBtn;
        }
        protected override void _Dispose()
        {
            Pool.GetComponent<UIEventListener>(btnSignRewardInfo).onClick -= _OnClickSignRewardInfo;
            Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickCloseBtn;
        }

        protected override void _Inited()
        {
            // The count and month labels are written only on this path; a later reply rebuilds
            // just the grid.
            if (proxy.dailySignData == null)
            {
                proxy.GetDailySignTpl();
                return;
            }
            txtSignTimeCount.text = proxy.dailySignData.get_times.ToString();
            txtCurrentMounth.text = proxy.dailySignData.month.ToString();
            UpdateSignInPanel();
        }

        private void _OnClickCloseBtn(GameObject go)
        {
            Audio.PlayClickClose();
          Facade.Instance.SendNotification(SignInNote.HIDE_SIGNIN_PANEL);
        }
        private void _OnClickSignRewardInfo(GameObject go)
        {
             Audio.PlayClickOk();
         Facade.Instance.SendNotification(SignInNote.SHOW_SIGNINREWARD_PANEL);
      
        }

        /// <summary>
        /// Requires proxy.dailySignData to be set. The row count is the entry count divided by
        /// five, rounded up. The column argument is five once there are at least five entries,
        /// otherwise 0. For example, 31 entries give 7 rows of 5, and 3 entries give 1 row with 0
        /// passed.
        /// </summary>
        public void UpdateSignInPanel()
        {
             int leng = proxy.dailySignData.daily_sign_tpl_list.Length;
             phalanx.Build<SignInRewardItem,Daily_sign_tpl_list>( Mathf.CeilToInt(leng/(float)MAXCULUMN),leng>=MAXCULUMN?MAXCULUMN:0, proxy.dailySignData.daily_sign_tpl_list);
        }
}
