// Stand-in for the game's server SDK: answer of Quest.SetAvailableQuests.
using System.Collections.Generic;
using SharedLogicUtils.DataTypes.Quest;

namespace RainierClientSDK.source.Quest.Responses
{
    public class SetQuestsResponse
    {
        public bool success;
        public List<BaseQuestData> resultList = new List<BaseQuestData>();
    }
}
