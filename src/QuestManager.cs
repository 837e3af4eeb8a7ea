using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using NewRelicPostAPI;
using SharedLogicUtils.source.Quest.Responses;
using SharedLogicUtils.DataTypes.Quest;
using LANNOLIX.Quest;
using UnityEngine;

/// <summary>
/// Manager for recurring quests
/// </summary>
public class QuestManager : ManagerSingleton<QuestManager>
{
    // Controller serving as a facade of the quest service
    private IQuestController _questController;

    /// <summary>
    /// Event handler for when the controller's active quests are updated.
    /// NOTE: this is just forwarding it on the the inner mechanism
    /// </summary>
    public Action OnQuestsUpdated
    {
        get => _questController.OnQuestsUpdated;
        set => _questController.OnQuestsUpdated = value;
    }

    public override List<Type> Dependencies
    {
        get { return new List<Type>() { typeof(NetworkManager), typeof(DebugManager) }; }
    }

    protected override IEnumerator Initialize()
    {
        _questController = QuestControllerFactory.Create(this);

        if (DebugManager.instance)
        {
            DebugManager.instance.AddManagerModeDebugDropdown(this);
        }

        // Wait for a frame to get out of the start function.
        yield return null;
        
        var activeQuests = new List<BaseQuestData>();
        yield return GetActiveQuests(activeQuests);

        // The text is built and cleared per quest but never logged or returned, so only the last
        // quest's text remains.
        var builder = new StringBuilder();

        foreach (var quest in activeQuests)
        {
            builder.Clear();
            builder.Append("Quest entry id : ")
                .AppendLine(quest.questEntryId)
                .Append("Quest Name  : ")
                .AppendLine(quest.questName)
                .Append("Quest Reward Id : ")
                .AppendLine(quest.questRewardItemSetId)
                .Append("Quest is complete : ")
                .AppendLine(quest.GetIsQuestComplete().ToString());

            foreach (var condition in quest.questGoalConditions)
            {
                builder.Append("  Condition goal action : ")
                    .AppendLine(condition.questGoalAction.ToString())
                    .Append("  Condition goal amount : ")
                    .AppendLine(condition.goalAmount.ToString())
                    .Append("  Condition goal tracked amount : ")
                    .AppendLine(condition.trackedAmountTotal.ToString());
            }
        }
    }

    /// <summary>
    /// Reroll a single quest, and the backend will return what quest replaced it.
    /// </summary>
    public IEnumerator RerollQuest(BaseQuestData questData, List<BaseQuestData> newQuests)
    {
        // If the controller was never created this yields null, which waits one frame and leaves
        // newQuests untouched. The same holds for the other forwarding methods.
        yield return _questController?.RerollQuest(questData, newQuests);
    }

    /// <summary>
    /// Refresh all of the player's quests.
    /// </summary>
    public IEnumerator RefreshQuests(List<BaseQuestData> newQuests)
    {
        yield return _questController?.RefreshQuests(newQuests);
    }

    /// <summary>
    /// Complete a quest with the backend, and provide the response via the argument
    /// </summary>
    public IEnumerator CompleteQuest(BaseQuestData questData, CompleteQuestResponse responseReference)
    {
        yield return _questController?.CompleteQuest(questData, responseReference);
    }

    /// <summary>
    /// Get active quests from the backend, or reuse current active quests list 
    /// </summary>
    /// <param name="useCachedResults">If true, will use previously retrieved results in the controller</param>
    public IEnumerator GetActiveQuests(List<BaseQuestData> results, bool useCachedResults = false)
    {
        // With useCachedResults set, the controller may fill results without a backend call.
        yield return _questController?.GetActiveQuests(results, useCachedResults);
    }

    public IEnumerator GetAllQuests(List<BaseQuestData> results)
    {
        yield return _questController?.GetAllQuests(results);
    }

    #region Debug Commands

    /// <summary>
    /// Set the user's current active quests. Requires a service that will assist for debugging purposes.
    /// </summary>
    public IEnumerator Debug_SetActiveQuests(List<BaseQuestData> results)
    {
        yield return _questController?.Debug_SetActiveQuests(results);
    }
    
    #endregion

}
