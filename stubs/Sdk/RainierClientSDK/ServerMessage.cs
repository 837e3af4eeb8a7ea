// Stand-in for the game's server SDK: a message for the match server.
namespace RainierClientSDK
{
    public class ServerMessage
    {
        public MessageType messageType;
        public object[] data;
        public string accountID;
        public int operationId;
        public string matchID;

        public ServerMessage(MessageType messageType, object[] data, string accountID, int operationId, string matchID)
        {
            this.messageType = messageType;
            this.data = data;
            this.accountID = accountID;
            this.operationId = operationId;
            this.matchID = matchID;
        }
    }
}
