using System;

namespace LANNOLIX.Build
{
    // The server environment this build talks to.
    public class GameVersionInfo : MonoSingleton<GameVersionInfo>
    {
        [Serializable]
        public class ServerEnv
        {
            public string envName;
        }

        public ServerEnv activeServerEnv = new ServerEnv { envName = "local" };
    }
}
