using System;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using Basic.Managers;
using Basic.Net.Sockets;

namespace Basic.Net.Protocol
{
    // The protocol as text, for whoever plays the server: describes what the client sent, builds replies from JSON.
    public static class ProtocolCodec
    {
        private static readonly JsonSerializerOptions _json = new JsonSerializerOptions
        {
            IncludeFields = true,
            IgnoreReadOnlyProperties = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            UnmappedMemberHandling = JsonUnmappedMemberHandling.Disallow
        };

        // A client payload [int code][body] as "CmdName {json}"; a body that cannot be read shows its size.
        public static string Describe(byte[] payload)
        {
            ByteBuffer buffer = new ByteBuffer();
            buffer.PushByteArray(payload);
            buffer.position = 0;
            int code = PackageConverter.PackageToObject<int>(buffer);
            Type cmd = ProtocolManager.instance.GetCmd(code);
            string name = cmd != null ? cmd.Name : code.ToString();
            int size = buffer.length - buffer.position;
            if (size == 0)
            {
                return name + " {}";
            }
            Type up = _UpType(code, cmd);
            if (up != null)
            {
                try
                {
                    object body = PackageConverter.PackageToObject(up, buffer);
                    if (buffer.position == buffer.length)
                    {
                        return name + " " + JsonSerializer.Serialize(body, up, _json);
                    }
                }
                catch (Exception)
                {
                }
            }
            return name + " (" + size + " bytes)";
        }

        // A server payload [int code][int errCode][body]: the body is the JSON read as the code's reply type;
        // empty, "null" or a code whose reply has no body gives no body.
        public static byte[] BuildReply(string cmdNameOrCode, string json, int errCode = 0)
        {
            int code;
            if (!int.TryParse(cmdNameOrCode, out code))
            {
                code = ProtocolManager.instance.GetCode(cmdNameOrCode);
            }
            PackageOut po = new PackageOut(code);
            PackageConverter.ObjectToPackage(errCode, po);
            string text = json == null ? "" : json.Trim();
            if (text == "" || text == "null")
            {
                return po.ToByteArray();
            }
            Type down = ProtocolManager.instance.GetDownType(code);
            if (down == null)
            {
                if (text != "{}")
                {
                    throw new ArgumentException(cmdNameOrCode + " has no reply body type, cannot carry " + text);
                }
                return po.ToByteArray();
            }
            PackageConverter.ObjectToPackage(JsonSerializer.Deserialize(text, down, _json), po);
            return po.ToByteArray();
        }

        // The body type of a client payload: the type last sent with that code, else XxxUp or Xxx beside XxxCmd.
        private static Type _UpType(int code, Type cmd)
        {
            Type up = ProtocolManager.instance.GetSentType(code);
            if (up != null || cmd == null)
            {
                return up;
            }
            string name = cmd.FullName.EndsWith("Cmd") ? cmd.FullName.Substring(0, cmd.FullName.Length - 3) : cmd.FullName;
            return cmd.Assembly.GetType(name + "Up") ?? cmd.Assembly.GetType(name);
        }
    }
}
