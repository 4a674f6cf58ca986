// Kinds of a fight's reward (MutualDotaData.DotaReward.type): coins are spread over the enemies, items drop one each.
public enum RewardType
{
    Coin = 1,
    Item = 3,
}
