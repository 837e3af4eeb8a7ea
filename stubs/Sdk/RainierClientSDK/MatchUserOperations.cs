// Stand-in for the game's server SDK: match operations; messages are delivered to the in-memory match server.
namespace RainierClientSDK
{
    public static class MatchUserOperations
    {
        public static void SendGameMessage(string gameID, ServerMessage message)
        {
            ServerState.Current.matchMessages.Add(new System.Collections.Generic.KeyValuePair<string, ServerMessage>(gameID, message));
        }
    }
}
