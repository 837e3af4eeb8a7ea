/// <summary>
/// Value struct counting collectable rewards and giving the first collectable free and paid tiers.
/// </summary>
public struct TierRewardsInfo
{
    public int NumberOfCollectableRewards;
    public int FirstCollectableFreeTier;
    public int FirstCollectablePaidTier;
}
