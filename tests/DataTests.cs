/*
 * Checks the data layer in two ways. Every reply type found through CmdAttribute is encoded,
 * decoded and encoded again, and the two byte streams must match. PlayerManager is fed raw replies
 * through ProtocolManager while a listener counts its update events, and the player it keeps is
 * read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Basic.Managers;
using Basic.Net.Protocol;
using Basic.Net.Sockets;
using NetProtocol;
using Xunit;

namespace Tests
{
    // The data layer: every reply type through the byte format, and a manager kept by what the server pushes.
    public class DataTests
    {
        [Fact]
        public void Every_reply_type_goes_through_the_byte_format_and_back()
        {
            // Every type in the game assembly, the one holding PlayerManager, that has a
            // CmdAttribute with a downType (a reply type) is checked.
            foreach (CmdAttribute cmd in typeof(PlayerManager).Assembly.GetTypes().Select(t => t.GetCustomAttribute<CmdAttribute>()).Where(c => c != null && c.downType != null))
            {
                Type type = cmd.downType;
                // Array types get a two-element array with only element 0 filled, so the format is
                // checked with a set element and a null one.
                object value = type.IsArray ? Array.CreateInstance(type.GetElementType(), 2) : Activator.CreateInstance(type);
                if (type.IsArray)
                {
                    ((Array)value).SetValue(Activator.CreateInstance(type.GetElementType()), 0);
                }
                ByteBuffer first = new ByteBuffer();
                PackageConverter.ObjectToPackage(value, first);
                // The buffer is rewound to 0 after writing so that PackageToObject reads from the
                // start.
                first.position = 0;
                object back = PackageConverter.PackageToObject(type, first);
                ByteBuffer second = new ByteBuffer();
                PackageConverter.ObjectToPackage(back, second);
                // Comparing the second encoding with the first needs no Equals on the reply types.
                // The message names the code and type that failed.
                Assert.True(first.ToByteArray().SequenceEqual(second.ToByteArray()), cmd.code + " " + type.FullName);
            }
        }

        [Fact]
        public void The_player_manager_keeps_what_the_server_sends_and_tells_the_panels()
        {
            int updates = 0;
            // The delegate is kept in a variable so that the same instance can be removed after
            // the replies.
            Action onUpdate = () => ++updates;
            PlayerManager.instance.Init();
            EventManager.AddListener<Action>(PlayerManager.instance, PlayerManager.UPDATE_PLAYER, onUpdate);
            // 13001 replaces the whole player: id 42, name, level 7 and coin 100.
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("13001", "{\"playerId\":42,\"playerName\":\"Ann\",\"playerLevel\":7,\"playerCoin\":100}"));
            // 13018 sets one named field, so playerCoin goes from 100 to 250.
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("13018", "{\"name\":\"playerCoin\",\"value\":250}"));
            // This 13018 is built with the extra argument 3. Per the assertions below, it neither
            // changes playerCoin nor counts as an update.
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("13018", "{\"name\":\"playerCoin\",\"value\":999}", 3));
            EventManager.RemoveListener<Action>(PlayerManager.instance, PlayerManager.UPDATE_PLAYER, onUpdate);
            // PlayerManager.me is read before Clear, so the asserts look at the data the replies
            // built.
            PlayerData me = PlayerManager.me;
            PlayerManager.instance.Clear();

            // Two updates: one from 13001 and one from the first 13018.
            Assert.Equal(2, updates);
            Assert.Equal(42, me.playerId);
            Assert.Equal("Ann", me.playerName);
            Assert.Equal(7, me.playerLevel);
            Assert.Equal(250, me.playerCoin);
        }
    }
}
