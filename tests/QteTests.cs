/*
 * Runs the holy skill panel's QTE and flash card flows in a full GameHost connected to its
 * GameServer. _Run starts the host, waits for the login connection, initializes the player, QTE
 * and template managers, feeds them QTE state and adds LostQteModule before handing the host to
 * the test. Each test pushes packets with host.Server, gives the client frames to handle them,
 * taps buttons by scene path and checks labels or the packets sent back.
 */
using System;
using System.IO;
using Basic.Managers;
using Host;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The QTE skills and flash cards out of battle, from the holy skill panel that the town's button opens.
    public class QteTests
    {
        /// <summary>
        /// ModuleManager is shared across tests, so the finally removes LostQteModule even when the
        /// test throws, before the using disposes the host.
        /// </summary>
        private static void _Run(Action<GameHost> test)
        {
            using (GameHost host = new GameHost(TextWriter.Null))
            {
                try
                {
                    host.Start();
                    host.Frames(2);
                    ProtocolManager.instance.offlineSender = null;
                    host.WaitForLoginConnection();
                    PlayerManager.instance.Init();
                    QTEManager.Instance.Init();
                    TPLManager.instance.Init();
                    // Pushed before LostQteModule is added, with a frame to handle them, so the
                    // panel opens with usingQte at 1.
                    host.Server("16000", "[]");
                    host.Server("14000", "{\"qteIds\":\"AQI=\",\"usingQte\":1}");
                    host.Frames(1);
                    ModuleManager.instance.AddAdditionalModule(typeof(LostQteModule));
                    test(host);
                }
                finally
                {
                    ModuleManager.instance.RemoveAdditionalModule(typeof(LostQteModule));
                }
            }
        }

        [Fact]
        public void A_flash_card_is_asked_received_and_prayed_to()
        {
            _Run(host =>
            {
                // The day is pushed before the panel opens; at day 2 the card request below
                // carries id 2 and type 0.
                host.Server("36000", "{\"day\":2}");
                Facade.Instance.SendNotification("SHOW_HOLLY_SKILL_PANEL");
                host.Frames(2);
                // the QTE's help, closed, then the flash card's: each opens
                host.Tap("GUI_Hollyskill/Holly/btnHelp");
                host.Frames(2);
                Assert.Contains("QTE规则", host.Show("GUI_QTERulePanel"));
                host.Tap("GUI_QTERulePanel/btnClose");
                host.Frames(2);
                host.Tap("GUI_Hollyskill/btnFlashCard");
                host.Frames(1);
                Assert.NotNull(host.LastSent("GetFlashCardInfoCmd"));

                host.Server("36001", "{\"id\":0,\"LeftTime\":0,\"isPrayed\":0}");
                host.Frames(1);
                Assert.Equal("烈焰之卡", GameObject.Find("GUI_Hollyskill/FlashCard/txtFlashCardName").GetComponent<UILabel>().text);
                host.Tap("GUI_Hollyskill/FlashCard/btnHelp");
                host.Frames(2);
                Assert.Contains("闪卡规则", host.Show("GUI_QTERulePanel"));
                host.Tap("GUI_Hollyskill/FlashCard/btnGetFlashCard");
                // LastSent polls for up to two seconds, so no frames are needed between the tap
                // and this check.
                Assert.Equal("<- RecvFlashCardCmd {\"id\":2,\"type\":0}", host.LastSent("RecvFlashCardCmd"));

                // With the card held and isPrayed at 1 the pray button shows; the 36003 reply with
                // a null body hides it.
                host.Server("36001", "{\"id\":2,\"LeftTime\":86400,\"isPrayed\":1}");
                host.Frames(1);
                GameObject pray = GameObject.Find("GUI_Hollyskill/FlashCard/btnPray");
                Assert.True(pray.activeSelf);
                host.Tap("GUI_Hollyskill/FlashCard/btnPray");
                Assert.Equal("<- PrayFlashCardCmd {\"id\":2}", host.LastSent("PrayFlashCardCmd"));
                host.Server("36003", "null");
                host.Frames(1);
                Assert.False(pray.activeSelf);
            });
        }

        [Fact]
        public void After_seven_days_the_card_is_bought()
        {
            _Run(host =>
            {
                // At day 8 the same tap sends id 6 with type 1, where day 2 sent id 2 with type 0,
                // and the diamond label reads 300.
                host.Server("36000", "{\"day\":8}");
                Facade.Instance.SendNotification("SHOW_HOLLY_SKILL_PANEL");
                host.Frames(2);
                host.Tap("GUI_Hollyskill/btnFlashCard");
                host.Server("36001", "{\"id\":0,\"LeftTime\":0,\"isPrayed\":0}");
                host.Frames(1);
                Assert.Equal("300", GameObject.Find("GUI_Hollyskill/FlashCard/txtDiamondNum").GetComponent<UILabel>().text);
                host.Tap("GUI_Hollyskill/FlashCard/btnGetFlashCard");
                Assert.Equal("<- RecvFlashCardCmd {\"id\":6,\"type\":1}", host.LastSent("RecvFlashCardCmd"));
            });
        }

        [Fact]
        public void An_unlocked_qte_skill_is_set_and_asked_again()
        {
            _Run(host =>
            {
                Facade.Instance.SendNotification("SHOW_HOLLY_SKILL_PANEL");
                host.Frames(2);
                GameObject locked = GameObject.Find("GUI_Hollyskill/Holly/txtLocked");
                Assert.True(locked.activeSelf);
                // Setup left usingQte at 1 with txtLocked showing; an update with usingQte 0 hides
                // it, and tapping btnRule asks to set usingQte to 1.
                host.Server("Update_qte_skillCmd", "{\"qteIds\":\"AQI=\",\"usingQte\":0}");
                host.Frames(1);
                Assert.False(locked.activeSelf);
                host.Tap("GUI_Hollyskill/Holly/btnRule");
                Assert.Equal("<- Set_qte_skillCmd {\"usingQte\":1}", host.LastSent("Set_qte_skillCmd"));
                // The null reply to the set makes the client ask for the skill again, and a Get
                // reply with usingQte 1 shows txtLocked once more.
                host.Server("Set_qte_skillCmd", "null");
                host.Frames(1);
                Assert.NotNull(host.LastSent("Get_qte_skillCmd"));
                host.Server("Get_qte_skillCmd", "{\"qteIds\":\"AQI=\",\"usingQte\":1}");
                host.Frames(1);
                Assert.True(locked.activeSelf);
            });
        }
    }
}
