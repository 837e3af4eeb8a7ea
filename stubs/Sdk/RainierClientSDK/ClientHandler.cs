// Stand-in for the game's server SDK: the signed-in client session.
using System.Threading.Tasks;

namespace RainierClientSDK
{
    public class ClientHandler
    {
        public static ClientHandler instance { get; } = new ClientHandler();

        public Platform.Sdk.Client PlatformClient { get; } = new Platform.Sdk.Client();
        public string accountID { get; private set; } = "";
        public string authToken { get; internal set; }
        public UserData currentUser { get; private set; }

        public Task<string> LoginAsync(string userName, string password)
        {
            var user = ServerState.Current.users.Find(u => u.userName == userName && u.password == password);
            if (user == null) return Task.FromResult<string>(null);
            ServerState.Current.accountID = user.accountID;
            currentUser = ServerState.Copy<UserData>(user);
            authToken = System.Guid.NewGuid().ToString("N");
            SyncAfterLogin();
            return Task.FromResult(authToken);
        }

        public void Logout()
        {
            authToken = null;
            currentUser = null;
            accountID = "";
        }

        internal void SyncAfterLogin()
        {
            accountID = ServerState.Current.accountID ?? "";
            Inventory.InventoryService.SyncFromServer();
            source.Commerce.Commerce.SyncFromServer();
            source.Player.Player.SyncFromServer();
        }
    }
}
