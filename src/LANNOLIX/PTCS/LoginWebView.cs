/*
 * Signs in through ClientHandler with the serialized user name and password and keeps the returned
 * token. A null token yields false and leaves any earlier token unchanged. Logout clears the token
 * after signing out.
 */
using System.Threading.Tasks;
using RainierClientSDK;
using UnityEngine;

namespace LANNOLIX.PTCS
{
    /// <summary>
    /// The sign-in page: signs the account in and keeps its access token.
    /// </summary>
    public class LoginWebView : MonoBehaviour
    {
        [SerializeField] private string userName;
        [SerializeField] private string password;

        public string accessToken { get; private set; }

        public async Task<bool> LoginAsync()
        {
            string token = await ClientHandler.instance.LoginAsync(userName, password);
            if (token == null)
                return false;
            accessToken = token;
            return true;
        }

        public void Logout()
        {
            ClientHandler.instance.Logout();
            accessToken = null;
        }
    }
}
