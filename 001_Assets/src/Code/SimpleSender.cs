/*
 * Queues outgoing protocol packages and sends them over the socket, reconnecting when it is down.
 * Send queues one package per code and flushes at once if connected. Otherwise it drops codes in
 * the ignore set and, if anything is left and no reconnect is running, asks the socket watcher to
 * reconnect. After reconnecting, an entered player sends a code 10001 reconnect package. The 10001
 * handler then either resends core requests and flushes the queue or shows a relogin alert. Sent
 * packages outside the ignore set stay in _sendingPkgs until a reply with the same code arrives,
 * and ReSend queues them again.
 */
using UnityEngine;
using Basic.Interfaces;
using System.Collections.Generic;
using Basic.Net.Sockets;
using Basic.Net.Protocol;
using NetProtocol;
using Basic.Managers;

public class SimpleSender : IProtocolSender
{

    private List<PackageOut> _pkgOuts; // 保存每次请求发送的数据的list
    private List<PackageOut> _sendingPkgs;//  记录在一次发送的数据

    private HashSet<int> _ignorePackageType;
    /// <summary>
    /// Codes here are ignored only until their first send, which removes them from both sets. After
    /// that they are tracked and kept while offline. Codes only in _ignorePackageType stay ignored
    /// for good.
    /// </summary>
    private HashSet<int> _ignoreFirstTimeType; // 忽略前置口令

    private bool _isConnecting;


    public bool existUnsendPkg { get { return _pkgOuts.Count > 0; } }

    /// <summary>
    /// 构造方法
    /// </summary>
    public SimpleSender()
    {
        // 初始化发送和忽略中的请求
        _pkgOuts = new List<PackageOut>();
        _sendingPkgs = new List<PackageOut>();

        // 初始化忽略某些口令
        _ignorePackageType = new HashSet<int>() { 
            10006,
            66000,
            66001,
            28005,
            37004,
            28001,
            37005,
            10005,
            17004,
            65001,
            27000,
            19004,
            23001,
            14000,
            36001,
            35001,
            36000,
            15514,
            30000,
            30040,
            27004,
            30030,
            30045
        };

        // 忽略前置口令：首次发送后不再忽略
        _ignoreFirstTimeType = new HashSet<int>() { 
            19004,
            23001,
            14000,
            36001,
            35001,
            36000,
            15514,
            30000,
            30040,
            27004,
            30030
        };

        // 处理 接收到的信息，调用_OnReceive方法 
        ProtocolManager.instance.RegistReceiveHandler(_OnReceive);

        // 服务器推送的消息，重连背后要做的事情
        ProtocolManager.AddListener(10001, _OnReConnect);
    }

    #region 重新连接
    private void _OnReConnect(params object[] args)
    {
        // Any non-zero status goes to the failure branch.
        if ((int)args[0] == 0) // Network connect success
        {
            if (PlayerManager.instance.player != null) // 玩家本人存在
            {
                // These four requests bypass the queue and are sent directly, so they are neither
                // deduplicated nor tracked.
                NetManager.sendFunction(_BuildPackageOut(13001, null));
                NetManager.sendFunction(_BuildPackageOut(19004, null));
                NetManager.sendFunction(_BuildPackageOut(16000, null));
                NetManager.sendFunction(_BuildPackageOut(31001, null));
            }

            _Send();
        }
        else
        {
            Log.Error("重连失败"); // Network connect fail
            // The relogin alert appears only while touch is disabled, and pressing OK quits the
            // app.
            if (UICamera.disableTouch)
            {
                UICamera.ResetDisableTouch();
                Alert alert = Pool.GetUI<Alert>("GUI_Alert_BtnOK", true);
                alert.content = OTManager.Get("alert_relogin");
                alert.RegisterOnOK(Application.Quit);
            }
        }
    }
    #endregion

    #region 添加包进待发送的包列表_pkgOuts
    /// <summary>
    /// 调用发送：_pkgOuts中不存在当前口令对应的数据时，添加进待发送列表并发送
    /// </summary>
    /// <param Name="code">协议口令</param>
    /// <param Name="data">数据</param>
    public void Send(int code, object data)
    {
        // 如果待发送列表中没有该协议则添加
        if (_pkgOuts.Exists(it => it.code == code) == false)
        {
            // A code already waiting in _pkgOuts is not queued again, so a second Send with new
            // data for that code is dropped until the first leaves the queue.
            _pkgOuts.Add(_BuildPackageOut(code, data));
            _SendPackage();
        }
    }
    #endregion

    public void ReSend()
    {
        // Packages that were sent but never answered become the queue again, and tracking starts
        // from an empty list.
        _pkgOuts = _sendingPkgs;
        _sendingPkgs = new List<PackageOut>();
        _SendPackage();
    }

    #region 包发送方式
    /// <summary>
    /// 根据网络连接情况，打完包之后的包发送方式
    /// </summary>
    private void _SendPackage()
    {
        // 网络链接状态一切正常的情况下，发送_pkgOuts所有内容并清空
        if (SocketManager.instance.socket.Connected)
        {
            _Send();
        }
        // 如果待发送的列表里面有东西，就需要重新链接发送了
        else if (_pkgOuts.Count > 0)
        {
            // 网络链接没有成功，移除需要忽略的口令对应的数据包
            for (int i = _pkgOuts.Count - 1; i >= 0; --i)
            {
                // Walking backwards keeps indexes valid while removing. For example, offline queue
                // [10006, 13001] keeps only 13001.
                if (_ignorePackageType.Contains(_pkgOuts[i].code))
                {
                    _pkgOuts.RemoveAt(i);
                }
            }

            // 还有待发送的数据包，且当前没有在重连
            if (_pkgOuts.Count > 0 && _isConnecting == false)
            {
                // This flag stops later Sends during the reconnect from subscribing again. It is
                // cleared in the connected handler.
                _isConnecting = true;
                SocketWacher.instance.socketConnected += _instance_socketConnected;
                SocketWacher.instance.Reconnect(); // 重新尝试链接
            }
        }
    }
    #endregion

    #region 打包：送入（口令 + ）数据 => 得到（口令 + ）包

    /// <summary>
    /// 创建Package，用于接下来需要发送的数据
    /// </summary>
    /// <param Name="code">协议口令</param>
    /// <param Name="data">需要发送的数据</param>
    /// <returns></returns>
    private PackageOut _BuildPackageOut(int code, object data)
    {
        PackageOut po = new PackageOut(code);
        
        if(data != null)
        {
            PackageConverter.ObjectToPackage(data, po);
        }

        return po;
    }
    #endregion

    #region 重新连接
    void _instance_socketConnected()
    {
        // The handler unsubscribes itself, so each reconnect request leads to one relogin.
        SocketWacher.instance.socketConnected -= _instance_socketConnected;
        _isConnecting = false;
        _ReLogin();
    }

    private void _ReLogin()
    {
        // An entered player must re-authenticate first. The queue is then flushed by the 10001
        // handler rather than here.
        if (PlayerManager.instance.isEnter) // 角色登陆
        {
            PackageOut po = _BuildPackageOut(10001, new ReconnectUp()
                {
                    sn = AccountManager.instance.gameServer.serverNo,
                    playerId = PlayerManager.instance.playerId,
                    gameId = AccountManager.instance.mainPlatformId,
                    loginWay = GameConfig.LOGINWAY,
                    accName = AccountManager.instance.mainUserId,
                    ticket = AccountManager.instance.gameTick,
                    BindPlatform = GameConfig.PLATFORM_GAMEID,
                    BindUserId = GameConfig.PLATFORMACCOUNT,
                    UserName = SDKHelper.instance.socialUserName,
                    FromDevice = AccountManager.instance.devicesInfo
                });
            NetManager.sendFunction(po);
        }
        else
        {
            _Send();
        }
    }

    private void _Send()
    {
        // Walking from the end sends the newest package first. For example, queue [A, B] sends B,
        // then A.
        for (int i = _pkgOuts.Count - 1; i >= 0; --i)
        {
            if (_ignorePackageType.Contains(_pkgOuts[i].code) == false)
            {
                _sendingPkgs.Add(_pkgOuts[i]);
                SenderWatcher.instance.OnSend();
            }

            // The first-time check runs before the send, so a code in both sets is skipped by
            // tracking this time but tracked on later sends.
            _RemoveFirstIgnoreType(_pkgOuts[i].code);
            NetManager.sendFunction(_pkgOuts[i]);
            _pkgOuts.RemoveAt(i);
        }
    }

    #region 控制发送口令
    // 对部分忽略口令进行筛选
    private void _RemoveFirstIgnoreType(int code)
    {
        if (_ignoreFirstTimeType.Contains(code))
        {
            _ignoreFirstTimeType.Remove(code);

            if (_ignorePackageType.Contains(code))
            {
                _ignorePackageType.Remove(code);
            }
        }
    }
    #endregion
    #endregion

    #region 外部数据处理
    private void _OnReceive(int code)
    {
        // Only the first tracked package with the received code is cleared. For example, two
        // tracked 13001 packages need two replies.
        PackageOut po = _sendingPkgs.Find(it => it.code == code);

        if (po != null)
        {
            _sendingPkgs.Remove(po);
            SenderWatcher.instance.OnReceive();
        }

        if (Log.isDebug)
        {
            string codes = "have not receive: ";
            for (int i = 0; i < _sendingPkgs.Count; ++i)
            {
                codes += _sendingPkgs[i].code + ",";
            }
            Debug.Log(codes);
        }
    }

    /// <summary>
    /// Empties both the queue and the tracking list, but leaves the reconnect flag and the ignore
    /// sets unchanged.
    /// </summary>
    public void Clear()
    {
        _pkgOuts.Clear();
        _sendingPkgs.Clear();
    }
    #endregion
}
