using System.Collections;
using System.Threading.Tasks;
using LANNOLIX.PTCS;
using RainierClientSDK;
using UnityEngine;

/// <summary>
/// Signs the player in to the game server and holds the logged-in user.
/// </summary>
public class LoginManager : ManagerSingleton<LoginManager>
{
    public class LoginData
    {
        public string authToken;
        public UserData UserData;
    }

    /// <summary>
    /// Skips login (and the consent flow) entirely.
    /// </summary>
    public bool skip;

    [SerializeField] private string userName;
    [SerializeField] private string password;

    public LoginData loginData { get; private set; }

    protected override IEnumerator Initialize()
    {
        if (skip)
            yield break;

        Task<string> login = ClientHandler.instance.LoginAsync(userName, password);
        yield return login.AsIEnumerator();
        if (login.IsFaulted || login.Result == null)
        {
            Debug.LogError($"Login failed for user {userName}");
            yield break;
        }
        loginData = new LoginData { authToken = login.Result, UserData = ClientHandler.instance.currentUser };
    }

    public void LogOut()
    {
        ClientHandler.instance.Logout();
        loginData = null;
    }

    /// <summary>
    /// The confirmed logout also ends the sign-in session.
    /// </summary>
    public void ConfirmLogout()
    {
        LogOut();
        var loginWebView = FindObjectOfType<LoginWebView>();
        if (loginWebView)
            loginWebView.Logout();
    }
}
