// Stand-in for the game's server SDK: the platform client, answering from RainierClientSDK.ServerState.
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Platform.Sdk.Models;
using Platform.Sdk.Models.Migration;
using RainierClientSDK;

namespace Platform.Sdk
{
    public class Client
    {
        public Task GetTCGOMigrationStatusAsync(ResponseHandler<TCGOMigrationStatusResponse> handler, ErrorHandler errorHandler)
        {
            handler?.Invoke(this, new TCGOMigrationStatusResponse { status = ServerState.Current.migration.status });
            return Task.CompletedTask;
        }

        public Task StartTCGOMigrationAsync(bool dryRun, ResponseHandler<TCGOMigrationResponse> handler, ErrorHandler errorHandler)
        {
            var state = ServerState.Current;
            var migration = state.migration;
            if (migration.status != TCGOMigrationStatus.Possible && migration.status != TCGOMigrationStatus.Unknown)
            {
                errorHandler?.Invoke(this, new HttpResponseMessage(HttpStatusCode.Conflict), new ErrorResponse());
                return Task.CompletedTask;
            }

            var response = new TCGOMigrationResponse { migrationVersion = migration.version, itemsNotMigrated = migration.itemsNotMigrated };
            foreach (var item in migration.items)
            {
                response.itemsMigrated.Add(new TCGOMigratedItem { itemId = item.Key, quantity = item.Value });
                if (!dryRun) ServerState.AddCount(state.cards, item.Key, item.Value);
            }
            foreach (var currency in migration.currency)
            {
                response.currencyGranted.Add(new TCGOMigratedCurrency { currencyName = currency.Key.ToString(), quantity = currency.Value });
                if (!dryRun) state.Credit(currency.Key, currency.Value);
            }
            if (!dryRun) migration.status = TCGOMigrationStatus.Completed;
            handler?.Invoke(this, response);
            return Task.CompletedTask;
        }
    }
}
