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
        // The game started and connected, the shipped tables read, as the loading panel leaves it.
        private static GameHost _Start()
        {
            GameHost host = new GameHost(TextWriter.Null);
            host.Start();
            host.Frames(2);
            SocketWacher.instance.Connect("127.0.0.1", host.server.port);
            TPLManager.instance.InitWhenSimulator();
            host.Frames(2);
            return host;
        }

        private static string _Sent(GameHost host, string cmd)
        {
            host.server.WaitForLines(1);
            return host.server.lines.LastOrDefault(l => l.StartsWith("<- " + cmd));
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
                System.Console.Error.WriteLine(host.Show("GUI_MailBox"));
                host.Tap("GUI_MailBox/phalanx/item0");
                host.Frames(1);
                System.Console.Error.WriteLine(string.Join("\n", host.server.lines));
                host.Server("Get_mail_contentCmd", "{\"mail_id\":5,\"content\":\"A gift\"}");
                host.Frames(2);
                System.Console.Error.WriteLine(host.Show("GUI_MailDetails"));
                host.Tap("GUI_MailDetails/buttonRead");
                host.Frames(1);
                host.Server("Read_mailCmd", "{}");
                host.Frames(2);
                System.Console.Error.WriteLine(string.Join("\n", host.server.lines));
                System.Console.Error.WriteLine(host.Show("GUI_AlertPanel"));
                ModuleManager.instance.RemoveAdditionalModule(typeof(MailModule));
                MailManager.instance.Clear();
            }
        }
    }
}
