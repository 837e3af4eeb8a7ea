using System;

namespace LANNOLIX.Build
{
    /// <summary>
    /// The server environment this build talks to.
    /// </summary>
    public class GameVersionInfo : MonoSingleton<GameVersionInfo>
    {
        [Serializable]
        public class ServerEnv
        {
            public string envName;
        }

        public ServerEnv activeServerEnv = new ServerEnv { envName = "LOCAL" };
    }
}
