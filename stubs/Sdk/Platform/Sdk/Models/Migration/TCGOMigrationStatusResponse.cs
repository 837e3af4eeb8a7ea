// Stand-in for the game's server SDK (migration model).
namespace Platform.Sdk.Models.Migration
{
    public class TCGOMigrationStatusResponse
    {
        public TCGOMigrationStatus status;
    }
}
