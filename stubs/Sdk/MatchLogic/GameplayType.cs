// Stands in for the maker's shared match logic library: how a match is played.
namespace MatchLogic
{
    public enum GameplayType { Invalid, RANKED, CASUAL, KIOSK }
}
