// Stand-in for the game's server SDK: answer of an expansion challenge call.
using System.Collections.Generic;
using SharedLogicUtils.source.DataTypes.ExpansionChallenge;

namespace RainierClientSDK.source.ExpansionChallenge
{
    public class ExpansionChallengeArchiveAndProfileDataResult
    {
        public bool success;
        public List<string> archivedChallenges = new List<string>();
        public ExpansionChallengeProfileData profileData;
    }
}
