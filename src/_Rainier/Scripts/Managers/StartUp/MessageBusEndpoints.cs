/*
 * Holds the message bus topic string used for restart messages.
 */
namespace _Rainier.Scripts.Managers.StartUp
{
    public static class MessageBusEndpoints
    {
        public const string MessageRestartMessage = "message/restartMessage";
    }
}
