// Stands in for the maker's shared logic library: free or paid reward track of an expansion challenge.
namespace SharedLogicUtils.source.DataTypes.ExpansionChallenge
{
    public enum TierRewardType { Free, Paid }
}
