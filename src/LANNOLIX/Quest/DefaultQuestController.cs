/*
 * Runs quest service requests as coroutines that yield null once per step while they wait. Each
 * request adds a new Guid to a shared queue and waits until that Guid reaches the head, so
 * requests from one instance run one at a time in call order. Once at the head, a request starts
 * its SDK task, polls it until complete, removes its own Guid and may raise OnQuestsUpdated.
 * Reroll and refresh chain into GetActiveQuests on success, after releasing their own slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.DataTypes.Quest;
using SharedLogicUtils.source.DataTypes.Analytics;
using SharedLogicUtils.source.Quest.Responses;
using RainierClientSDK.source.Commerce;
using RainierClientSDK.source.Quest;

namespace LANNOLIX.Quest
{
    public class DefaultQuestController : IQuestController
    {
        /// <summary>
        /// Raised after a successful quest completion, a valid active-quest fetch or a successful
        /// debug set. It is null-checked before each call.
        /// </summary>
        public System.Action OnQuestsUpdated { get; set; }

        public IEnumerator RerollQuest(BaseQuestData questData, List<BaseQuestData> newQuests)
        {
            // The queue is first-in first-out: a request waits until every earlier one has
            // dequeued. For example, if A is called and then B, B keeps yielding until A removes
            // its Guid. Each method dequeues only while its own Guid is at the head, so Dequeue
            // always removes the caller's own entry.
            Guid requestGuid = Guid.NewGuid();
            //  Add the current request to queue
            _requestQueue.Enqueue(requestGuid);

            //  Wait for it's our turn
            while (_requestQueue.Peek() != requestGuid)
            {
                yield return null;
            }

            // Started only after reaching the head of the queue, so two service calls from this
            // controller never overlap.
            Task<bool> rerollQuestTask = RainierClientSDK.source.Quest.Quest.RerollQuest(questData.questEntryId, OnQueryServiceError);

            while (rerollQuestTask.IsCompleted == false)
            {
                yield return null;
            }

            //  Dequeue this request since we are done with it
            _requestQueue.Dequeue();

            // The Guid has already been dequeued at this point, which matters here. The nested
            // GetActiveQuests enqueues its own Guid and would otherwise wait forever behind this
            // one. Result is read only when the task did not fault.
            if (!rerollQuestTask.IsFaulted && rerollQuestTask.Result == true)
            {
                // Yields the nested coroutine to the runner so the refreshed active quests are
                // written into newQuests.
                yield return GetActiveQuests(newQuests);
            }
        }

        public IEnumerator RefreshQuests(List<BaseQuestData> newQuests)
        {
            Guid requestGuid = Guid.NewGuid();
            //  Add the current request to queue
            _requestQueue.Enqueue(requestGuid);

            //  Wait for it's our turn
            while (_requestQueue.Peek() != requestGuid)
            {
                yield return null;
            }

            Task<bool> refreshQuestTask = RainierClientSDK.source.Quest.Quest.RefreshQuests(OnQueryServiceError);

            while (refreshQuestTask.IsCompleted == false)
            {
                yield return null;
            }

            //  Dequeue this request since we are done with it
            _requestQueue.Dequeue();

            // Same flow as the reroll: the slot is released first, and the active list is then
            // fetched only on a true result.
            if (!refreshQuestTask.IsFaulted && refreshQuestTask.Result == true)
            {
                yield return GetActiveQuests(newQuests);
            }
        }

        public IEnumerator CompleteQuest(BaseQuestData questData, CompleteQuestResponse responseReference)
        {
            Guid requestGuid = Guid.NewGuid();
            //  Add the current request to queue
            _requestQueue.Enqueue(requestGuid);
            //  Wait for it's our turn
            while (_requestQueue.Peek() != requestGuid)
            {
                yield return null;
            }

            // Completion is tagged with the gameplay quest-complete action group.
            Task<CompleteQuestResponse> completeQuestTask = RainierClientSDK.source.Quest.Quest.CompleteQuestAsync(questData.questEntryId, ActionGroupType.Gameplay_Quest_Complete, OnQueryServiceError);

            while (completeQuestTask.IsCompleted == false)
            {
                yield return null;
            }

            // On a faulted task the caller's response object, if given, is marked failed and given
            // the exception text. OnQuestsUpdated is not raised in this case.
            if (completeQuestTask.IsFaulted)
            {
                if (responseReference != null)
                {
                    responseReference.status = CompleteQuestResponse.Status.CompleteQuestResponseErrorFailed;
                    responseReference.message = completeQuestTask.Exception.ToString();
                }
            }
            else
            {
                // Only a Success status raises the event, but the response is copied into
                // responseReference for every status.
                if (completeQuestTask.Result.status == CompleteQuestResponse.Status.Success)
                {
                    OnQuestsUpdated?.Invoke();
                }

                responseReference?.CopyFrom(completeQuestTask.Result);
            }

            // update currency
            Task<System.Collections.ObjectModel.ReadOnlyDictionary<SharedLogicUtils.source.DataTypes.CurrencyType, long>> currencyTask = 
                Commerce.GetCurrencyAsync(OnQueryServiceError);

            // The currency fetch runs whether completion succeeded or failed, and its result is
            // not read here. The queue slot is held until it finishes, so the next request also
            // waits for it.
            while (currencyTask.IsCompleted == false)
            {
                yield return null;
            }

            //  Dequeue this request since we are done with it
            _requestQueue.Dequeue();
        }

        public IEnumerator GetActiveQuests(List<BaseQuestData> results, bool useCachedResults = false)
        {
            Guid requestGuid = Guid.NewGuid();
            //  Add the current request to queue
            _requestQueue.Enqueue(requestGuid);

            //  Wait for it's our turn
            while (_requestQueue.Peek() != requestGuid)
            {
                yield return null;
            }

            // The validity check below reads results after this call; it does not read the task's
            // returned list.
            Task<System.Collections.Generic.List<BaseQuestData>> getActiveQuestsTask = RainierClientSDK.source.Quest.Quest.GetQuestsAsync(results, OnQueryServiceError);
            while (getActiveQuestsTask.IsCompleted == false)
            {
                yield return null;
            }

            // Don't fire OnQuestUpdated if we had to fallback to default quests or didn't find any quest with a proper game rank.
            bool isInvalid = false;
            // An update counts only with exactly two non-null entries. For example, a count of 2
            // with a null second entry raises no event, and neither does a count of 3. The queue
            // is released in every case.
            if (results.Count != 2)
                isInvalid = true;
            else
            {
                if (results[0] == null)
                    isInvalid = true;
                if (results[1] == null)
                    isInvalid = true;
            }

            if (!isInvalid)
                OnQuestsUpdated?.Invoke();

            //  Dequeue this request since we are done with it
            _requestQueue.Dequeue();
        }

        public IEnumerator GetAllQuests(List<BaseQuestData> results)
        {
            Guid requestGuid = Guid.NewGuid();
            //  Add the current request to queue
            _requestQueue.Enqueue(requestGuid);

            //  Wait for it's our turn
            while (_requestQueue.Peek() != requestGuid)
            {
                yield return null;
            }

            Task<RainierClientSDK.source.Quest.Responses.GetAllDefinedQuestsResponse> allQuestsTask = RainierClientSDK.source.Quest.Quest.GetAllDefinedQuests(OnQueryServiceError);
            while (allQuestsTask.IsCompleted == false)
            {
                yield return null;
            }
            // Cleared before the fault and success checks, so a faulted or unsuccessful request
            // leaves the caller with an empty list.
            results.Clear();
            if(allQuestsTask.IsFaulted)
            {
                // The faulted path must release the slot before leaving, or every later request
                // would wait forever.
                _requestQueue.Dequeue();
                yield break;
            }
            if (allQuestsTask.Result.success)
            {
                results.AddRange(allQuestsTask.Result.results);               
            }

            // Waits one more step before freeing the queue slot.
            yield return null;

            //  Dequeue this request since we are done with it
            _requestQueue.Dequeue();
        }

        public IEnumerator Debug_SetActiveQuests(List<BaseQuestData> results)
        {
            Guid requestGuid = Guid.NewGuid();
            //  Add the current request to queue
            _requestQueue.Enqueue(requestGuid);

            //  Wait for it's our turn
            while (_requestQueue.Peek() != requestGuid)
            {
                yield return null;
            }

            Task<RainierClientSDK.source.Quest.Responses.SetQuestsResponse> setActiveQuestsTask = RainierClientSDK.source.Quest.Quest.SetAvailableQuests(results, OnQueryServiceError);
            while (setActiveQuestsTask.IsCompleted == false)
            {
                yield return null;
            }

            if (!setActiveQuestsTask.IsFaulted && setActiveQuestsTask.Result.success)
            {
                // Writes indexes 0 and 1 of both lists, so results and resultList must each hold
                // at least two entries.
                results[0] = setActiveQuestsTask.Result.resultList[0];
                results[1] = setActiveQuestsTask.Result.resultList[1];
                OnQuestsUpdated?.Invoke();
            }
            //  Dequeue this request since we are done with it
            _requestQueue.Dequeue();
        }

        /// <summary>
        /// Service errors are dropped here; each coroutine judges the outcome from the task's fault
        /// state and result instead.
        /// </summary>
        private static void OnQueryServiceError(ErrorResponse response)
        {
        }

        /// <summary>
        /// Shared by every coroutine of this instance. Ordering holds only among requests made
        /// through the same controller.
        /// </summary>
        private readonly Queue<Guid> _requestQueue = new Queue<Guid>();
    }
}
