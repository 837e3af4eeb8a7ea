// Stand-in for the game's server SDK: match message kinds sent to the match server.
namespace RainierClientSDK
{
    public enum MessageType
    {
        SEND_SAVED_STATE,
        LOAD_SAVED_STATE
    }
}
