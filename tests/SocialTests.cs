using System.IO;
using System.Linq;
using Basic.Managers;
using Host;
using PureMVC.Patterns;
using Xunit;

namespace Tests
{
    // Mail, sign-in, events, notices, horn and announcements: from the panel's button to the packet sent, and
    // from the reply to what the panel shows.
    public class SocialTests
    {
        // The game started, connected, its texts and shipped tables read, as InitializeModule and the loading
        // panel (not built yet) leave it.
        private static GameHost _Start()
        {
            GameHost host = new GameHost(TextWriter.Null);
            host.Start();
            host.Frames(2);
            OTManager.instance.AddOT(Resourcer.Get<UnityEngine.TextAsset>("OT_" + GameConfig.LANGUAGE).text);
            SocketManager.instance.Init();
            SocketWacher.instance.Connect("127.0.0.1", host.server.port);
            TPLManager.instance.InitWhenSimulator();
            host.Frames(2);
            return host;
        }

        // The last packet of that command that the server stand-in got (waits for it a moment).
        private static string _Sent(GameHost host, string cmd)
        {
            for (int i = 0; i < 200 && !host.server.lines.Any(l => l.StartsWith("<- " + cmd + " ")); i++)
            {
                System.Threading.Thread.Sleep(10);
            }
            return host.server.lines.LastOrDefault(l => l.StartsWith("<- " + cmd + " "));
        }

        [Fact]
        public void Mail_list_open_read_and_take_the_attachments()
        {
            using (GameHost host = _Start())
            {
                MailManager.instance.Init();
                ModuleManager.instance.AddAdditionalModule(typeof(MailModule));
                host.Server("Update_mailsCmd", "[{\"mail_id\":5,\"title\":\"Hello\",\"sender\":\"GM\",\"stamp\":86400,\"status\":0,\"mail_attach_items\":[{\"tplId\":77,\"count\":300}]}]");
                host.Frames(1);
                Facade.Instance.SendNotification(MailNotes.SHOW_MAIL_PANEL);
                host.Frames(2);
                Assert.Contains("labelTitle \"Hello\"", host.Show("GUI_MailBox/phalanx/item0"));

                host.Tap("GUI_MailBox/phalanx/item0");
                Assert.Equal("<- Get_mail_contentCmd {\"mail_id\":5}", _Sent(host, "Get_mail_contentCmd"));
                host.Server("Get_mail_contentCmd", "{\"mail_id\":5,\"content\":\"A gift\"}");
                host.Frames(2);
                string details = host.Show("GUI_MailDetails");
                Assert.Contains("labelContent \"A gift\"", details);
                Assert.Contains("labelRead \"领取\"", details);
                Assert.Contains("numLabel \"X300\"", details);

                host.Tap("GUI_MailDetails/buttonRead");
                Assert.Equal("<- Read_mailCmd {\"mails\":[5]}", _Sent(host, "Read_mailCmd"));
                host.Server("Read_mailCmd", "{}");
                host.Frames(2);
                string alert = host.Show("GUI_AlertPanel");
                Assert.Contains("\"已领取邮件附件\"", alert);
                Assert.Contains("num \"x300\"", alert);
                ModuleManager.instance.RemoveAdditionalModule(typeof(MailModule));
                MailManager.instance.Clear();
            }
        }
    }
}
