/*
 * Mock-mode currency controller whose three members each throw NotImplementedException.
 */
using System;
using System.Threading.Tasks;

namespace LANNOLIX.PlayerInventory
{
    public class MockCurrencyInventoryController : ICurrencyInventoryController
    {
        public void AddDebugCommands(DebugLayover debugLayover)
        {
            throw new NotImplementedException();
        }

        public void Debug_RemoveAllCurrency()
        {
            throw new NotImplementedException();
        }

        public async Task Debug_GrantAllCurrencyAsync()
        {
            // Being async, this method places the exception in its returned task rather than
            // throwing at the call.
            throw new NotImplementedException();
        }
    }
}
