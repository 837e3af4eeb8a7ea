// Stand-in for the game's server SDK (migration model).
namespace Platform.Sdk.Models.Migration
{
    public enum TCGOMigrationStatus
    {
        Unknown,
        Possible,
        Completed,
        NoMigrationAllowed
    }
}
