// Stand-in for the game's server SDK: the signed-in user's record the game reads (screen name, consent age).
namespace RainierClientSDK
{
    public class UserData
    {
        public string screen_name;
        public string consent_age;
    }
}
