using System;

namespace Basic.Net.Protocol
{
    // Declares a protocol command: its code, the type of the server's reply body (null: no body), a description
    // and a flag kept as declared.
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class CmdAttribute : Attribute
    {
        public readonly int code;
        public readonly Type downType;
        public readonly string description;
        public readonly bool flag;

        public CmdAttribute(int code, Type downType, string description, bool flag)
        {
            this.code = code;
            this.downType = downType;
            this.description = description;
            this.flag = flag;
        }
    }
}
