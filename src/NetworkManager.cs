using System;
using System.Collections.Generic;
using RainierClientSDK;

/// <summary>
/// Holds the client session the server services run on; it comes up after login.
/// </summary>
public class NetworkManager : ManagerSingleton<NetworkManager>
{
    public override List<Type> Dependencies => new List<Type> { typeof(LoginManager) };

    public ClientHandler client => ClientHandler.instance;
}
