/*
 * Kiosk-mode currency controller with empty debug members. Debug_GrantAllCurrencyAsync hands back
 * an already completed task.
 */
using System.Threading.Tasks;

namespace LANNOLIX.PlayerInventory
{
    public class KioskCurrencyInventoryController : ICurrencyInventoryController
    {
        public void AddDebugCommands(DebugLayover debugLayover)
        {
        }

        public void Debug_RemoveAllCurrency()
        {
        }

        public async Task Debug_GrantAllCurrencyAsync()
        {
        }
    }
}
