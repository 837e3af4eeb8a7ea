/*
 * Holds game settings keys for the friend and friend-request polling intervals.
 */
namespace _Rainier.Scripts.Managers.StaticEndpoint
{
    public static class GameSettingsEndpointEntries
    {
        public const string POLL_INTERVAL_FRIENDS = "poll_interval_friends";
        public const string POLL_INTERVAL_FRIENDS_REQUESTS = "poll_interval_friends_requests";
    }
}
