// Stand-in for the game's server SDK: answer of an expansion challenge call.
namespace RainierClientSDK.source.ExpansionChallenge
{
    public class AddXPToCurrentExpansionChallengeResult
    {
    }
}
