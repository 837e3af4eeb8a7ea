// Stand-in for the game's server SDK: the quest service over RainierClientSDK.ServerState.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RainierClientSDK.source.Quest.Responses;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.DataTypes.Quest;
using SharedLogicUtils.source.DataTypes.Analytics;
using SharedLogicUtils.source.Quest.Responses;

namespace RainierClientSDK.source.Quest
{
    public static class Quest
    {
        private static ServerState.QuestState State => ServerState.Current.quests;

        public static Task<List<BaseQuestData>> GetQuestsAsync(List<BaseQuestData> results, Action<ErrorResponse> onError)
        {
            results.Clear();
            foreach (var quest in State.active) results.Add(ServerState.Copy(quest));
            return Task.FromResult(results);
        }

        public static Task<bool> RerollQuest(string questEntryId, Action<ErrorResponse> onError)
        {
            var index = State.active.FindIndex(q => q.questEntryId == questEntryId);
            var replacement = index < 0 || State.completed.Contains(questEntryId) ? null : NextUnassignedQuest();
            if (replacement == null)
            {
                onError?.Invoke(new ErrorResponse { message = $"Quest {questEntryId} cannot be rerolled" });
                return Task.FromResult(false);
            }
            State.active[index] = replacement;
            return Task.FromResult(true);
        }

        public static Task<bool> RefreshQuests(Action<ErrorResponse> onError)
        {
            State.active.RemoveAll(q => State.completed.Contains(q.questEntryId));
            State.completed.Clear();
            BaseQuestData next;
            while (State.active.Count < State.slots && (next = NextUnassignedQuest()) != null) State.active.Add(next);
            return Task.FromResult(true);
        }

        public static async Task<CompleteQuestResponse> CompleteQuestAsync(string questEntryId, ActionGroupType actionGroupType, Action<ErrorResponse> onError)
        {
            var response = new CompleteQuestResponse();
            var quest = State.active.Find(q => q.questEntryId == questEntryId);
            response.status = quest == null ? CompleteQuestResponse.Status.CompleteQuestResponseErrorNotFound
                : !quest.GetIsQuestComplete() ? CompleteQuestResponse.Status.CompleteQuestResponseErrorNotComplete
                : !State.completed.Add(questEntryId) ? CompleteQuestResponse.Status.CompleteQuestResponseErrorFailed
                : CompleteQuestResponse.Status.Success;
            if (response.status != CompleteQuestResponse.Status.Success)
            {
                response.message = $"Quest {questEntryId}: {response.status}";
                onError?.Invoke(new ErrorResponse { message = response.message });
            }
            return response;
        }

        public static Task<GetAllDefinedQuestsResponse> GetAllDefinedQuests(Action<ErrorResponse> onError)
        {
            var response = new GetAllDefinedQuestsResponse { success = true };
            foreach (var quest in State.defined) response.results.Add(ServerState.Copy(quest));
            return Task.FromResult(response);
        }

        public static Task<SetQuestsResponse> SetAvailableQuests(List<BaseQuestData> quests, Action<ErrorResponse> onError)
        {
            var response = new SetQuestsResponse();
            var active = new List<BaseQuestData>();
            foreach (var quest in quests)
            {
                if (quest == null) continue;
                var entry = ServerState.Copy(quest);
                entry.questEntryId = Guid.NewGuid().ToString("N");
                active.Add(entry);
            }
            if (active.Count == 0)
            {
                onError?.Invoke(new ErrorResponse { message = "No quests to set" });
                return Task.FromResult(response);
            }
            State.active = active;
            State.completed.Clear();
            response.success = true;
            foreach (var quest in active) response.resultList.Add(ServerState.Copy(quest));
            return Task.FromResult(response);
        }

        private static BaseQuestData NextUnassignedQuest()
        {
            foreach (var quest in State.defined)
            {
                if (State.active.Exists(q => q.questName == quest.questName)) continue;
                var entry = ServerState.Copy(quest);
                entry.questEntryId = Guid.NewGuid().ToString("N");
                return entry;
            }
            return null;
        }
    }
}
