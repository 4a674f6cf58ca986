using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Basic.Interfaces;
using Basic.Net.Protocol;
using Basic.Net.Sockets;

namespace Basic.Managers
{
    // Sends protocol packages and hands the server's replies to the listeners of their code.
    // A reply payload is [int code][int errCode][body of the code's downType].
    public class ProtocolManager
    {
        public static readonly ProtocolManager instance = new ProtocolManager();

        // Sends for SendMessage when set (queues while the socket is down, reconnects).
        public IProtocolSender offlineSender;

        private readonly Dictionary<int, Type> _cmds = new Dictionary<int, Type>();
        private readonly Dictionary<string, int> _codes = new Dictionary<string, int>();
        private readonly ConcurrentDictionary<int, Type> _sentTypes = new ConcurrentDictionary<int, Type>();
        private readonly Dictionary<int, List<Delegate>> _listeners = new Dictionary<int, List<Delegate>>();
        private readonly List<Action<int>> _receiveHandlers = new List<Action<int>>();

        private ProtocolManager()
        {
            Init(typeof(ProtocolManager).Assembly);
        }

        // Reads the [Cmd] classes of the assembly: code -> reply type and command name.
        public void Init(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes())
            {
                CmdAttribute cmd = type.GetCustomAttribute<CmdAttribute>();
                if (cmd != null && !_cmds.ContainsKey(cmd.code))
                {
                    _cmds[cmd.code] = type;
                    _codes[type.Name] = cmd.code;
                }
            }
        }

        #region 发送
        public void SendMessage(int code, object data = null)
        {
            if (data != null)
            {
                _sentTypes[code] = data.GetType();
            }
            if (offlineSender != null)
            {
                offlineSender.Send(code, data);
                return;
            }
            PackageOut po = new PackageOut(code);
            if (data != null)
            {
                PackageConverter.ObjectToPackage(data, po);
            }
            NetManager.sendFunction(po);
        }

        public static void Send(int code, object data)
        {
            instance.SendMessage(code, data);
        }

        public static void Send<T>(int code, T data)
        {
            instance.SendMessage(code, data);
        }
        #endregion

        #region 监听
        // Handlers are PtAction (errCode), PtAction<T> (errCode, body) or void(params object[] args) with
        // args[0] = errCode and args[1] = body.
        public void AddProtocolListent<T>(int code, T handler) where T : Delegate
        {
            List<Delegate> list;
            if (!_listeners.TryGetValue(code, out list))
            {
                _listeners[code] = list = new List<Delegate>();
            }
            if (!list.Contains(handler))
            {
                list.Add(handler);
            }
        }

        public void RemoveProtocolListent<T>(int code, T handler) where T : Delegate
        {
            List<Delegate> list;
            if (_listeners.TryGetValue(code, out list))
            {
                list.Remove(handler);
            }
        }

        public static void AddListener<T>(int code, T handler) where T : Delegate
        {
            instance.AddProtocolListent(code, handler);
        }

        public static void AddListener(int code, PtAction handler)
        {
            instance.AddProtocolListent(code, handler);
        }

        public static void AddListener(int code, Action<object[]> handler)
        {
            instance.AddProtocolListent(code, handler);
        }

        public static void RemoveListener<T>(int code, T handler) where T : Delegate
        {
            instance.RemoveProtocolListent(code, handler);
        }

        public static void RemoveListener(int code, PtAction handler)
        {
            instance.RemoveProtocolListent(code, handler);
        }

        public static void RemoveListener(int code, Action<object[]> handler)
        {
            instance.RemoveProtocolListent(code, handler);
        }

        // The handler hears the code of every payload received, before its listeners.
        public void RegistReceiveHandler(Action<int> handler)
        {
            _receiveHandlers.Add(handler);
        }
        #endregion

        #region 接收
        // Decodes a server payload and calls the handlers of its code (main thread).
        public void Receive(byte[] payload)
        {
            ByteBuffer buffer = new ByteBuffer();
            buffer.PushByteArray(payload);
            buffer.position = 0;
            int code = PackageConverter.PackageToObject<int>(buffer);
            int errCode = PackageConverter.PackageToObject<int>(buffer);
            Type downType = GetDownType(code);
            int start = buffer.position;

            foreach (Action<int> handler in _receiveHandlers.ToArray())
            {
                handler(code);
            }
            List<Delegate> list;
            if (!_listeners.TryGetValue(code, out list))
            {
                return;
            }
            foreach (Delegate handler in list.ToArray())
            {
                if (list.Contains(handler)) // not removed by an earlier handler
                {
                    // each listener gets its own decoded reply
                    buffer.position = start;
                    object body = downType != null && start < buffer.length ? PackageConverter.PackageToObject(downType, buffer) : null;
                    _Invoke(handler, errCode, body);
                }
            }
        }

        private static void _Invoke(Delegate handler, int errCode, object body)
        {
            ParameterInfo[] ps = handler.GetType().GetMethod("Invoke").GetParameters();
            object[] args;
            if (ps.Length == 1 && ps[0].ParameterType == typeof(object[]))
            {
                args = new object[] { new object[] { errCode, body } };
            }
            else if (ps.Length == 1)
            {
                args = new object[] { errCode };
            }
            else
            {
                // a listener that names the reply by another class hears its error code only
                args = new object[] { errCode, ps[1].ParameterType.IsInstanceOfType(body) ? body : null };
            }
            try
            {
                handler.DynamicInvoke(args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
        #endregion

        #region 协议表
        // The [Cmd] class of a code, or null.
        internal Type GetCmd(int code)
        {
            Type type;
            return _cmds.TryGetValue(code, out type) ? type : null;
        }

        internal int GetCode(string cmdName)
        {
            int code;
            if (!_codes.TryGetValue(cmdName, out code))
            {
                throw new ArgumentException("no [Cmd] class named " + cmdName);
            }
            return code;
        }

        // The reply type of a code: its [Cmd]'s downType, or for a code with no [Cmd] the T of its first
        // PtAction<T> listener.
        internal Type GetDownType(int code)
        {
            Type cmd = GetCmd(code);
            if (cmd != null)
            {
                return cmd.GetCustomAttribute<CmdAttribute>().downType;
            }
            List<Delegate> list;
            if (_listeners.TryGetValue(code, out list))
            {
                foreach (Delegate handler in list)
                {
                    Type type = handler.GetType();
                    if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(PtAction<>))
                    {
                        return type.GetGenericArguments()[0];
                    }
                }
            }
            return null;
        }

        // The body type last sent with a code, or null.
        internal Type GetSentType(int code)
        {
            Type type;
            return _sentTypes.TryGetValue(code, out type) ? type : null;
        }
        #endregion
    }
}
