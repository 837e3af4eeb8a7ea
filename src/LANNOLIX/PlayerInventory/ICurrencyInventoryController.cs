/*
 * Declares debug hooks for currency: registering layover commands, removing all, and granting all
 * asynchronously.
 */
using System.Threading.Tasks;

namespace LANNOLIX.PlayerInventory
{
    public interface ICurrencyInventoryController
    {
        void AddDebugCommands(DebugLayover debugLayover);

        void Debug_RemoveAllCurrency();

        Task Debug_GrantAllCurrencyAsync();
    }
}
