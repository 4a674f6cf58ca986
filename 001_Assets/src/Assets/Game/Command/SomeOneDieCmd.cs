/*
 * Turns an enemy hero's death into on-screen reward drops in the normal, elite, activity and
 * prediction modes. Rewards are looked up in DotaProxy's heroDotaDynamicData by the dead hero's
 * dynamic id. A coin amount spawns one coin pickup carrying that amount, and a goods count spawns
 * that many box pickups, each aimed at its pickup point on the dota UI. Both stored values are
 * zeroed after spawning, so a later notification for the same id drops nothing.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SomeOneDieCmd : SimpleCommand
{
    /// <summary>
    /// Counts coin drops made through this command instance; each coin gets the new count as its
    /// shiftCount.
    /// </summary>
    private int coinIndex = 0;
    public override void Execute(INotification notification)
    {

        Hero dieHero = notification.Body as Hero;
        DotaProxy dotaProxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        
        //非公会战掉东西
        if (dotaProxy.type == DotaType.Normal || dotaProxy.type == DotaType.Elite || dotaProxy.type == DotaType.Activity || dotaProxy.type == DotaType.Prediction)
        {
            if (!dieHero.isRealMine && dotaProxy.heroDotaDynamicData.ContainsKey(dieHero.dynamicData.id))
            {
                DotaMediator mDotaMediator = Facade.RetrieveMediator(DotaMediator.NAME) as DotaMediator;

                if (dotaProxy.heroDotaDynamicData[dieHero.dynamicData.id].dropCoin > 0)
                {
                    // WorldToScreenPoint gives pixels from the bottom-left corner, and subtracting
                    // half the screen size makes them relative to the centre. For example,
                    // (1200,700) on a 1920x1080 screen becomes (240,160), which is the position
                    // handed to Pool.Get under the dota UI object.
                    UnityEngine.Vector3 screenPos = UnityEngine.Camera.main.WorldToScreenPoint(dieHero.position);
                    screenPos.x -= UnityEngine.Screen.width / 2;
                    screenPos.y -= UnityEngine.Screen.height / 2;
                    UnityEngine.GameObject itemRewardObj = Pool.Get("GUI_DotaCoinReward", mDotaMediator.dotaUI.gameObject.transform, screenPos, UnityEngine.Quaternion.identity);
                    ItemRewardDroper itemRewardDroper = Pool.GetComponent<ItemRewardDroper>(itemRewardObj);
                    coinIndex++;
                    itemRewardDroper.shiftCount = coinIndex;
                    itemRewardDroper.pickupedPos = mDotaMediator.dotaUI.coinPickupPos.localPosition;
                    itemRewardDroper.type = PickUpType.Gold;
                    itemRewardDroper.Drop();
                    itemRewardDroper.rewardCount = dotaProxy.heroDotaDynamicData[dieHero.dynamicData.id].dropCoin;
                    dotaProxy.heroDotaDynamicData[dieHero.dynamicData.id].dropCoin = 0;

                    
                }

                if (dotaProxy.heroDotaDynamicData[dieHero.dynamicData.id].dropCount > 0)
                {
                    UnityEngine.Vector3 screenPos = UnityEngine.Camera.main.WorldToScreenPoint(dieHero.position);
                    screenPos.x -= UnityEngine.Screen.width / 2;
                    screenPos.y -= UnityEngine.Screen.height / 2;
                    // The z from WorldToScreenPoint is the distance from the camera; the goods
                    // clear it to 0, while the coin above keeps it.
                    screenPos.z = 0;

                    for (int i = 0; i < dotaProxy.heroDotaDynamicData[dieHero.dynamicData.id].dropCount; i++)
                    {
                        UnityEngine.GameObject itemRewardObj = Pool.Get("GUI_DotaGoodReward", mDotaMediator.dotaUI.gameObject.transform, screenPos, UnityEngine.Quaternion.identity);
                        ItemRewardDroper itemRewardDroper = Pool.GetComponent<ItemRewardDroper>(itemRewardObj);
                        // shiftCount runs from 0 to dropCount-1, so with dropCount 3 the boxes get
                        // 0, 1 and 2.
                        itemRewardDroper.shiftCount = i;
                        itemRewardDroper.pickupedPos = mDotaMediator.dotaUI.itemPickupPos.localPosition;
                        itemRewardDroper.type = PickUpType.Goods;
                        itemRewardDroper.rewardIcon.SetDimensions(70, 56);
                        itemRewardDroper.rewardIcon.spriteName = "crusade_box_gold_closed";
                        itemRewardDroper.Drop();
                        
                    }
                    dotaProxy.heroDotaDynamicData[dieHero.dynamicData.id].dropCount = 0;
                }
            }
        }
    }
}
