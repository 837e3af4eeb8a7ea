// Stand-in for the game's server SDK (migration model).
using System.Collections.Generic;

namespace Platform.Sdk.Models.Migration
{
    public class TCGOMigrationResponse
    {
        public string migrationVersion;
        public int itemsNotMigrated;
        public List<TCGOMigratedItem> itemsMigrated = new List<TCGOMigratedItem>();
        public List<TCGOMigratedCurrency> currencyGranted = new List<TCGOMigratedCurrency>();
    }
}
