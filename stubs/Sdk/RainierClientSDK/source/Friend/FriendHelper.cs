// Stand-in for the game's server SDK: the friend service's session helper.
namespace RainierClientSDK.source.Friend
{
    public class FriendHelper
    {
        public void SetAuthToken(string token)
        {
            ClientHandler.instance.authToken = token;
        }
    }
}
