using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Basic.Managers;
using Basic.Net.Protocol;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Does Unity's part and no more: the first scene's GameObject with Main, frames, touches, and the game server stand-in.
    /// </summary>
    public class GameHost : IDisposable
    {
        public readonly TextWriter output;
        public GameServer server;
        private int _settingPort;

        public GameHost(TextWriter output = null)
        {
            this.output = output ?? Console.Out;
        }

        public void Start()
        {
            EngineLoop.Reset();
            _settingPort = GameConfig.PORT;
            server = new GameServer(GameConfig.PORT, ProtocolCodec.Describe, output);
            GameConfig.PORT = server.port;
            new GameObject("Main").AddComponent<Main>();
            EngineLoop.RunFrame();
        }

        public void Frames(int n)
        {
            for (int i = 0; i < n; ++i)
            {
                EngineLoop.RunFrame();
            }
        }

        private GameObject _Require(string path)
        {
            GameObject go = GameObject.Find(path);
            if (go == null) throw new ArgumentException("no GameObject at " + path);
            return go;
        }

        /// <summary>A touch on the GameObject at PATH, as NGUI sends it: OnPress(true), OnPress(false), OnClick.</summary>
        public void Tap(string path)
        {
            GameObject go = _Require(path);
            UICamera.Notify(go, "OnPress", true);
            _Release(go);
        }

        /// <summary>Holds a touch down on the GameObject at PATH: OnPress(true).</summary>
        public void Press(string path)
        {
            UICamera.Notify(_Require(path), "OnPress", true);
        }

        /// <summary>Lets the held touch go: OnPress(false), then OnClick, as NGUI sends on a release over the pressed object.</summary>
        public void Release(string path)
        {
            _Release(_Require(path));
        }

        /// <summary>A finger's drag over the GameObject at PATH by (DX, DY) pixels, as NGUI sends it: OnPress(true), OnDrag, OnPress(false); a touch that moved clicks nothing.</summary>
        public void Drag(string path, float dx, float dy)
        {
            GameObject go = _Require(path);
            UICamera.Notify(go, "OnPress", true);
            UICamera.Notify(go, "OnDrag", new Vector2(dx, dy));
            Input.Release(Scene.Instance.uiCamera2D.WorldToScreenPoint(go.transform.position) + new Vector3(dx, dy, 0f));
            UICamera.Notify(go, "OnPress", false);
        }

        private void _Release(GameObject go)
        {
            Input.Release(Scene.Instance.uiCamera2D.WorldToScreenPoint(go.transform.position));
            UICamera.Notify(go, "OnPress", false);
            UICamera.Notify(go, "OnClick", null);
        }

        /// <summary>Puts TEXT into the UIInput at PATH.</summary>
        public void Type(string path, string text)
        {
            _Input(path).value = text;
        }

        /// <summary>Enter on the UIInput at PATH: selected, it gets OnSubmit, then is left, as NGUI does.</summary>
        public void Submit(string path)
        {
            UIInput input = _Input(path);
            input.isSelected = true;
            UICamera.Notify(input.gameObject, "OnSubmit", null);
            input.isSelected = false;
        }

        private UIInput _Input(string path)
        {
            UIInput input = _Require(path).GetComponentInChildren<UIInput>(true);
            if (input == null) throw new ArgumentException("no UIInput at " + path);
            return input;
        }

        /// <summary>The server stand-in sends that packet, with the error code given; the client has it by its next frame.</summary>
        public void Server(string cmd, string json, int errCode = 0)
        {
            int before = SocketManager.instance.pendingCount;
            server.Send(ProtocolCodec.BuildReply(cmd, json, errCode));
            DateTime end = DateTime.Now.AddSeconds(2);
            while (SocketManager.instance.pendingCount <= before && DateTime.Now < end)
            {
                Thread.Sleep(1);
            }
        }

        /// <summary>The tree under PATH: names, active state, label texts, sprite names.</summary>
        public string Show(string path)
        {
            StringBuilder sb = new StringBuilder();
            _Show(_Require(path).transform, 0, sb);
            return sb.ToString();
        }

        private void _Show(Transform t, int depth, StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(t.name);
            if (!t.gameObject.activeSelf) sb.Append(" (inactive)");
            UILabel label = t.GetComponent<UILabel>();
            if (label != null) sb.Append(" \"").Append(label.text).Append('"');
            UISprite sprite = t.GetComponent<UISprite>();
            if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) sb.Append(" [").Append(sprite.spriteName).Append(']');
            sb.Append('\n');
            for (int i = 0; i < t.childCount; ++i)
            {
                _Show(t.GetChild(i), depth + 1, sb);
            }
        }

        /// <summary>Runs one script line; false when the line is not understood.</summary>
        public bool Run(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return true;
            string[] parts = line.Split(new[] { ' ' }, 2);
            string rest = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            switch (parts[0])
            {
                case "tap": Tap(rest); break;
                case "press": Press(rest); break;
                case "release": Release(rest); break;
                case "submit": Submit(rest); break;
                case "frames": Frames(int.Parse(rest)); break;
                case "show": output.Write(Show(rest)); break;
                case "drag":
                    {
                        string[] args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        Drag(args[0], int.Parse(args[1]), int.Parse(args[2]));
                        break;
                    }
                case "type":
                    {
                        string[] args = rest.Split(new[] { ' ' }, 2);
                        Type(args[0], args.Length > 1 ? args[1] : string.Empty);
                        break;
                    }
                case "server":
                    {
                        string[] args = rest.Split(new[] { ' ' }, 2);
                        Server(args[0], args.Length > 1 ? args[1] : "{}");
                        break;
                    }
                case "error":
                    {
                        string[] args = rest.Split(new[] { ' ' }, 3);
                        Server(args[0], args.Length > 2 ? args[2] : null, int.Parse(args[1]));
                        break;
                    }
                default: return false;
            }
            return true;
        }

        // As Unity quits, the scene's objects are disabled (an open panel disposes) while the game's modules stand; then they end.
        public void Dispose()
        {
            EngineLoop.DisableAll();
            ModuleManager.instance.Clear();
            if (server != null)
            {
                server.Stop();
                GameConfig.PORT = _settingPort;
            }
            EngineLoop.Reset();
        }
    }
}
