// Stand-in for the game's server SDK: answer of an expansion challenge call.
using SharedLogicUtils.source.DataTypes.ExpansionChallenge;

namespace RainierClientSDK.source.ExpansionChallenge
{
    public class AddXPToCurrentExpansionChallengeResult
    {
        public bool success;
        public ExpansionChallengeProfileData profileData;
    }
}
