/*
 * Defines command 30104, tagged with GetGuildSetting, which holds a frame id and an icon string.
 */
using Basic.Net.Protocol;
using System;

namespace NetProtocol
{
    [Cmd(30104, typeof(GetGuildSetting), "获取公会常用设置", true)]
    public class Guild_usedSettingCmd : Command
    {

    }

    public class GetGuildSetting
    {
        public int guildFrameId;
        public String guildIcon;
        /// <summary>
        /// These fields are private, so only code inside GetGuildSetting can read or set needLv and
        /// joinMode.
        /// </summary>
        private int needLv;
        private byte joinMode;
    }
}
