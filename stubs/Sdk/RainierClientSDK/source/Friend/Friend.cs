// Stand-in for the game's server SDK: the friend service.
namespace RainierClientSDK.source.Friend
{
    public static class Friend
    {
        public static readonly FriendHelper helper = new FriendHelper();
    }
}
