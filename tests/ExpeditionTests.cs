using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using PureMVC.Patterns;
using Xunit;

namespace Tests
{
    // The expedition's proxy, registered as ExpeditionModule registers it: what it keeps of the server's data.
    public class ExpeditionTests
    {
        [Fact]
        public void The_expedition_data_keeps_the_used_heroes_and_drops_the_dead_from_the_team()
        {
            Facade.Instance.RegisterProxy(new ExpeditionProxy());
            try
            {
                HeroManager.instance.SaveTeamIDsFromPlayerPrefs((byte)DotaType.Expedition, new List<int> { 2001, 2002 }, 0);
                ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("26000",
                    "{\"currentLevel\":3,\"usedHeroList\":[{\"heroTplId\":2001,\"heroHp\":0,\"maxHp\":900},{\"heroTplId\":2002,\"heroHp\":50,\"heroMp\":10,\"maxHp\":800}],\"levelRewardMoney\":[]}"));
                ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("26001", "{\"currentLevel\":4,\"getRewardCount\":1}"));

                ExpeditionProxy proxy = Facade.Instance.RetrieveProxy(ExpeditionProxy.NAME) as ExpeditionProxy;
                Assert.Equal(4, proxy.getExpeditionDataDown.currentLevel);
                Assert.Equal(1, proxy.getExpeditionDataDown.getRewardCount);
                Assert.Equal(800, HeroManager.instance.usedHeroData[2002].maxHp);
                Assert.Equal(new List<int> { 2002 }, HeroManager.instance.GetTeamIDsFromPlayerPrefs((byte)DotaType.Expedition, 0));
            }
            finally
            {
                Facade.Instance.RemoveProxy(ExpeditionProxy.NAME);
            }
        }
    }
}
