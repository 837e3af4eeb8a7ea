// Stand-in for the game's server SDK: answer of Quest.GetAllDefinedQuests.
using System.Collections.Generic;
using SharedLogicUtils.DataTypes.Quest;

namespace RainierClientSDK.source.Quest.Responses
{
    public class GetAllDefinedQuestsResponse
    {
        public bool success;
        public List<BaseQuestData> results = new List<BaseQuestData>();
    }
}
