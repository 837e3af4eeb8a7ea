/*
 * Checks managers that queue calls to backend services for quests, inbox, player stats and the
 * expansion challenge. Each test starts several coroutine calls together, as screens do, steps
 * frames until all end, and compares results, events and the scripted ServerState. Start builds
 * the manager with any extra managers it needs, Run runs the calls together, and EmptyService
 * replaces the challenge service so that every call returns no result or a cancelled task.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using MatchLogic;
using Platform.Sdk.Models.Inbox;
using RainierClientSDK;
using RainierClientSDK.source.Commerce;
using RainierClientSDK.source.ExpansionChallenge;
using SharedLogicUtils.DataTypes.Quest;
using static SharedLogicUtils.source.DataTypes.CurrencyType;
using SharedLogicUtils.source.DataTypes.Analytics;
using SharedLogicUtils.source.DataTypes.ExpansionChallenge;
using SharedLogicUtils.source.DataTypes.Inbox;
using SharedLogicUtils.source.DataTypes.PlayerStats;
using SharedLogicUtils.source.Quest.Responses;
using UnityEngine;
using Xunit;

public class QueuedServiceTests
{
    const ActionGroupType Buy = ActionGroupType.ExpansionChallenge_Purchase;
    /// <summary>
    /// Tracked amount equals goal amount, so a quest carrying this fragment has its goal met.
    /// </summary>
    const string Done = "questGoalConditions:[{questGoalAction:'WinGame',goalAmount:1,trackedAmountTotal:1}]";
    /// <summary>
    /// Scripted challenge state: 500 Hard, pass cost 300, tier cost 50, and a profile in ec1 with
    /// 600 XP, tier 6 unlocked, free tiers claimed through 5 and paid tiers through 2. The item set
    /// for pass costs 300, while the plus item id nope has no item set entry.
    /// </summary>
    const string Expansion = "{currencies:{Hard:500},expansionChallenge:{archive:['ec0'],passCost:{Hard:300},tierCost:{Hard:50},profile:{currentExpansionChallengeId:'ec1'," +
        "expansionChallengeTotalXP:600,rewardsProgress:[{challengeId:'ec1',currentUnlockedTier:6,claimedFreeTier:5,claimedPaidTier:2}]}},configDocuments:{" +
        "ec1:{data:{serverId:'ec1',expansionPassItemId:'pass',expansionPassPlusItemId:'nope',expansionTiers:[{},{},{},{freeTierRewardIds:['f'],paidTierRewardIds:['p']}," +
        "{freeTierRewardIds:['-'],paidTierRewardIds:['p']},{freeTierRewardIds:['f'],paidTierRewardIds:['-']},{freeTierRewardIds:['f'],paidTierRewardIds:['p']},{freeTierRewardIds:['f']}]}}," +
        "'item-set-database_0.0':{itemsets:{pass:{id:'pass',costs:{hard:300}}}},'item-set-database-avatar_0.0':{itemsets:{}}," +
        "'item-set-database-deck-customization_0.0':{itemsets:{}},'set-manifest_0.0':{manifest:{sets:[]}}}}";

    static T Start<T>(params Type[] more) where T : ManagerBase
    {
        var manager = TestScene.Add<T>();
        // The extra types each get their own GameObject and are initialized ahead of the target
        // manager, in the order given.
        TestScene.Initialize(more.Select(t => (ManagerBase)new GameObject(t.Name).AddComponent(t)).Append(manager).ToArray());
        return manager;
    }

    // Starts the calls together, as screens do, and steps frames until all have finished.
    static void Run(MonoBehaviour owner, params IEnumerator[] calls)
    {
        // A shared countdown that each wrapper lowers when its call ends. StepUntil gives up after
        // 2000 frames and returns false, so a call that never ends fails the assertion instead of
        // hanging.
        int left = calls.Length;
        foreach (var call in calls) owner.StartCoroutine(Then(call, () => left--));
        Assert.True(EngineHost.StepUntil(() => left == 0, 2000));
    }

    /// <summary>
    /// The call runs as a nested coroutine, so done runs only after it has fully finished.
    /// </summary>
    static IEnumerator Then(IEnumerator call, Action done) { yield return call; done(); }

    /// <summary>
    /// The pass purchase writes its outcome into the data object set here.
    /// </summary>
    static PurchaseChallengePassResult Pass() => new PurchaseChallengePassResult { data = new PurchaseProExpansionResult() };

    /// <summary>
    /// A null quest shows as an empty name, so A followed by a null reads as "A,".
    /// </summary>
    static string Names(IEnumerable<BaseQuestData> quests) => string.Join(",", quests.Select(q => q?.questName));

    [Fact]
    public void QuestManagerRunsQueuedCallsInOrderAgainstTheQuestService()
    {
        // The server has 5 Hard and four defined quests. A is active with its goal met, and B is
        // active with a PlayGame goal of 2 not yet reached.
        TestScene.Reset($"{{currencies:{{Hard:5}},quests:{{defined:[{{questName:'A',{Done}}},{{questName:'B'}},{{questName:'C'}},{{questName:'D'}}]," +
            $"active:[{{questEntryId:'a',questName:'A',{Done}}},{{questEntryId:'b',questName:'B',questGoalConditions:[{{questGoalAction:'PlayGame',goalAmount:2}}]}}]}}}}");
        var quests = Start<QuestManager>(typeof(DebugManager));
        int updates = 0;
        quests.OnQuestsUpdated += () => updates++;

        var active = new List<BaseQuestData>();
        Run(quests, quests.GetActiveQuests(active));
        // The first fetch gives A,B and fires OnQuestsUpdated once.
        Assert.Equal(("A,B", 1), (Names(active), updates));

        // Raising the server balance to 9 before completing lets the test see that completion
        // refreshes the cached currency.
        ServerState.Current.currencies[Hard] = 9;
        var response = new CompleteQuestResponse();
        // all starts with a null entry. Getting exactly A,B,C,D shows that GetAllQuests replaces
        // the list's contents.
        List<BaseQuestData> rerolled = new List<BaseQuestData>(), refreshed = new List<BaseQuestData>(), all = new List<BaseQuestData> { null };
        // The four calls run together. Completion, reroll and refresh each fire one update, 1 + 3
        // = 4, and reroll and refresh both report the final active list C,A.
        Run(quests, quests.GetAllQuests(all), quests.CompleteQuest(active[0], response), quests.RerollQuest(active[1], rerolled), quests.RefreshQuests(refreshed));
        Assert.Equal("A,B,C,D", Names(all));
        Assert.Equal((CompleteQuestResponse.Status.Success, 9L), (response.status, Commerce.GetCachedCurrency()[Hard]));
        Assert.Equal(("C,A", "C,A", "C,A", 4), (Names(ServerState.Current.quests.active), Names(refreshed), Names(rerolled), updates));
        // The active A after the refresh carries a new entry id, not the completed entry a.
        Assert.NotEqual("a", refreshed[1].questEntryId);

        var set = new List<BaseQuestData> { all[3], all[1], all[0] };
        // The list is written as the server's active quests, its items get the server's entry ids,
        // and one more update fires.
        Run(quests, quests.Debug_SetActiveQuests(set));
        Assert.Equal(("D,B,A", ServerState.Current.quests.active[0].questEntryId, 5), (Names(set), set[0].questEntryId, updates));
    }

    [Fact]
    public void QuestsUpdateOnlyOnTwoQuestsAndAFaultedCompletionReportsTheException()
    {
        TestScene.Reset("{quests:{active:[{questName:'A'},{questName:'B'},{questName:'C'}]}}");
        var quests = Start<QuestManager>();
        int updates = 0;
        quests.OnQuestsUpdated += () => updates++;
        var active = new List<BaseQuestData>();
        // Neither a three-quest list nor a two-entry list with a null second entry fires
        // OnQuestsUpdated, unlike the A,B list in the test above.
        Run(quests, quests.GetActiveQuests(active));
        ServerState.Current.quests.active.RemoveAt(2);
        ServerState.Current.quests.active[1] = null;
        Run(quests, quests.GetActiveQuests(active));
        Assert.Equal(("A,", 0), (Names(active), updates));

        // With the server's quests null, completion throws. The response reports a failed status
        // with the exception type in its message.
        ServerState.Current.quests = null;
        var response = new CompleteQuestResponse();
        Run(quests, quests.CompleteQuest(active[0], response));
        Assert.Equal(CompleteQuestResponse.Status.CompleteQuestResponseErrorFailed, response.status);
        Assert.Contains("NullReferenceException", response.message);
    }

    [Fact]
    public void InboxManagerCachesPagesAndMarksMessages()
    {
        // The page size is 2 over three messages, sent at times 3, 2 and 1.
        TestScene.Reset("{inbox:{pageSize:2,messages:[{messageId:'m1',sentOn:3},{messageId:'m2',sentOn:2},{messageId:'m3',sentOn:1}]}}");
        var inbox = Start<InboxManager>(typeof(DebugManager));
        var calls = new List<List<InboxResponse>>();
        Action<List<InboxResponse>> listener = calls.Add;
        // The same listener is added twice, yet the first cache fill brings only one call, so the
        // repeated add has no effect.
        inbox.AddCacheUpdateListener(listener);
        inbox.AddCacheUpdateListener(listener);
        Assert.True(EngineHost.StepUntil(() => calls.Count > 0, 1000));
        // The first cache fill comes without any request, and no earlier than frame 500.
        Assert.True(Time.frameCount >= 500 && calls.Count == 1);
        // Each page becomes its message ids, then '>' and its pagination key, with pages joined by
        // '|'.
        string Ids(List<InboxResponse> pages) => string.Join("|", pages.Select(p => string.Join(",", p.inboxData.Select(m => m.messageId)) + ">" + p.paginationKey));
        // Newest first: a full page m1,m2 with key 2, then m3 on the last page with an empty key.
        Assert.Equal("m1,m2>2|m3>", Ids(calls[0]));
        // Clearing a page in the returned list leaves the cache untouched, so each call hands out
        // a separate copy.
        inbox.GetCachedInboxResponses()[0].inboxData.Clear();
        Assert.Equal("m1,m2>2|m3>", Ids(inbox.GetCachedInboxResponses()));

        InboxResponse received = new InboxResponse(), seen = new InboxResponse(), byId = new InboxResponse(), missing = new InboxResponse();
        Run(inbox, inbox.MarkMessageAsReceived("m3", received));
        // Marking m3 as received notifies the listener again, with receivedOn set on m3 in the
        // second page, matching the server and the response.
        Assert.True(calls.Count == 2 && calls[1][1].inboxData[0].receivedOn > 0);
        Assert.Equal(ServerState.Current.inbox.messages[2].receivedOn, received.inboxData[0].receivedOn);
        Run(inbox, inbox.MarkMessageAsSeen("m1", seen), inbox.GetMessageById("m2", byId), inbox.GetMessageById("zz", missing));
        Assert.True(ServerState.Current.inbox.messages[0].seenOn > 0 && seen.status == Status.OK);
        Assert.Equal("m2", byId.inboxData.Single().messageId);
        // An unknown id gives BAD_RESULT and this fixed message, not an exception.
        Assert.Equal((Status.BAD_RESULT, ResponseType.GetMessageById, "Inbox Service Returned a null response"), (missing.status, missing.responseType, missing.message));

        // The new message has the latest sentOn, so after the refresh it heads the first page.
        ServerState.Current.inbox.messages.Add(new InboxMessageInfo { messageId = "m4", sentOn = 4 });
        Run(inbox, inbox.UpdateCachedMessages());
        Assert.Equal("m4", inbox.GetCachedInboxResponses()[0].inboxData[0].messageId);

        // One removal is enough, since the listener was registered only once.
        inbox.RemoveCacheUpdateListener(listener);
        int before = calls.Count;
        Run(inbox, inbox.MarkMessageAsReceived("m4", received));
        Assert.Equal(before, calls.Count);
    }

    [Fact]
    public void PlayerStatsManagerFetchesModeThenOverallStats()
    {
        // The keys join gameplay type and mode. The test reads the Invalid_Invalid entry through
        // GameplayType.Invalid and GameMode.Invalid.
        TestScene.Reset("{stats:{RANKED_Standard:{stats:{Wins:3}},Invalid_Invalid:{stats:{Wins:10}}}}");
        var stats = Start<PlayerStatsManager>(typeof(DebugManager));
        object Wins(GameplayType type, GameMode mode) => stats.GetStat(type, mode, TrackedStatType.Wins);
        Assert.True(EngineHost.StepUntil(() => Wins(GameplayType.RANKED, GameMode.Standard) != null));
        // A loaded stat comes back as a long, and a pair with no server entry reads as null.
        Assert.True(Wins(GameplayType.RANKED, GameMode.Standard) is 3L && Wins(GameplayType.CASUAL, GameMode.Standard) == null);

        ServerState.Current.stats["RANKED_Standard"].stats[TrackedStatType.Wins] = 4;
        ServerState.Current.stats["Invalid_Invalid"].stats[TrackedStatType.Wins] = 11;
        var seen = new List<string>();
        stats.OnStatsUpdated += () => seen.Add($"{Wins(GameplayType.RANKED, GameMode.Standard)}/{Wins(GameplayType.Invalid, GameMode.Invalid)}");
        (NetworkMatchController.gameplayType, NetworkMatchController.gameMode) = (GameplayType.RANKED, GameMode.Standard);
        stats.UpdateEndGameStats();
        Assert.True(EngineHost.StepUntil(() => seen.Count == 2));
        // Two events fire in order: the mode stats first, while the Invalid pair still reads 10,
        // then the Invalid pair with 11.
        Assert.Equal(new[] { "4/10", "4/11" }, seen);

        NetworkMatchController.gameplayType = GameplayType.CASUAL;
        // CASUAL Standard has no server entry. Within 10 frames exactly one more event fires, and
        // the value stays null.
        stats.UpdateEndGameStats();
        EngineHost.StepUntil(() => false, 10);
        Assert.True(seen.Count == 3 && Wins(GameplayType.CASUAL, GameMode.Standard) == null);
    }

    [Fact]
    public void ExpansionChallengeManagerLoadsBuysRedeemsAndUpdatesTheProfile()
    {
        TestScene.Reset(Expansion);
        var challenge = Start<ExpansionChallengeManager>(typeof(DebugManager), typeof(ItemSetDatabaseManager));
        Assert.Equal(("ec0", "ec1"), (challenge.ArchivedChallenges.Single(), challenge.LoadedChallengeData.serverId));
        var info = challenge.GetTierRewardsInfoForExpansionChallenge();
        // Without the pass, free tier 6 (one past claimed tier 5, up to unlocked tier 6) is the
        // only reward, and the paid track reports int.MaxValue.
        Assert.Equal((1, 6, int.MaxValue), (info.NumberOfCollectableRewards, info.FirstCollectableFreeTier, info.FirstCollectablePaidTier));
        int updates = 0;
        challenge.OnUpdateProfile += () => updates++;

        var pass = Pass();
        Run(challenge, challenge.PurchaseChallengePass(pass, false, Buy));
        Assert.True(pass.data.success && challenge.ProfileData.hasChallengePass);
        // 500 − 300 = 200, on the server and in the client cache alike.
        Assert.Equal((200L, 200L), (ServerState.Current.currencies[Hard], Commerce.GetCachedCurrency()[Hard]));

        Run(challenge, challenge.GetProfileData());
        info = challenge.GetTierRewardsInfoForExpansionChallenge();
        // With the pass, the first paid tier to collect is 3, one past claimed paid tier 2, and
        // the collectable count rises from 1 to 4.
        Assert.Equal((4, 6, 3), (info.NumberOfCollectableRewards, info.FirstCollectableFreeTier, info.FirstCollectablePaidTier));

        RedeemTierRewardResult paid = new RedeemTierRewardResult(), free = new RedeemTierRewardResult();
        var tier = new PurchaseTierResult();
        // Four calls run together. Afterwards paid is claimed through 3, free through 6, tier 7 is
        // unlocked, XP has gone from 600 to 700 and Hard has gone from 200 to 150. Each of the six
        // profile-changing calls since the subscription fired OnUpdateProfile once.
        Run(challenge, challenge.RedeemTierRewards(3, TierRewardType.Paid, paid), challenge.RedeemTierRewards("ec1", 6, TierRewardType.Free, free),
            challenge.PurchaseTier(7, Buy, tier), challenge.SetWelcomeSeen(true));
        var server = ServerState.Current.expansionChallenge.profile;
        Assert.Equal((3, 6, 7), (server.rewardsProgress[0].claimedPaidTier, server.rewardsProgress[0].claimedFreeTier, server.rewardsProgress[0].currentUnlockedTier));
        Assert.True(paid.data.success && free.data.success && tier.data.success && server.welcomeSeen && challenge.ProfileData.welcomeSeen);
        Assert.Equal((700, 150L, 6), (challenge.ProfileData.expansionChallengeTotalXP, ServerState.Current.currencies[Hard], updates));

        var loaded = challenge.LoadedChallengeData;
        // A refresh with an unchanged challenge id keeps the same loaded object.
        Run(challenge, challenge.UpdateArchiveProfileAndChallengeData());
        Assert.Same(loaded, challenge.LoadedChallengeData);
        (server.currentExpansionChallengeId, ServerState.Current.configDocuments["ec2"]) = ("ec2", Newtonsoft.Json.Linq.JObject.Parse("{data:{serverId:'ec2'}}"));
        Run(challenge, challenge.UpdateArchiveProfileAndChallengeData());
        Assert.Equal("ec2", challenge.LoadedChallengeData.serverId);

        // A challenge whose config fails to load is loaded on a later refresh; a profile without a challenge refreshes too.
        server.currentExpansionChallengeId = "ec3";
        Run(challenge, challenge.UpdateArchiveProfileAndChallengeData());
        Assert.Null(challenge.LoadedChallengeData);
        ServerState.Current.configDocuments["ec3"] = Newtonsoft.Json.Linq.JObject.Parse("{data:{serverId:'ec3'}}");
        Run(challenge, challenge.UpdateArchiveProfileAndChallengeData());
        Assert.Equal("ec3", challenge.LoadedChallengeData.serverId);
        // With no current challenge, two refreshes started together must both finish for Run to
        // pass.
        server.currentExpansionChallengeId = null;
        Run(challenge, challenge.UpdateArchiveProfileAndChallengeData(), challenge.UpdateArchiveProfileAndChallengeData());
    }

    // A service whose every call ends with no result, or cancelled.
    public class EmptyService : DispatchProxy
    {
        /// <summary>
        /// When true, every call returns a cancelled task. When false, every call returns a
        /// completed task with a null result.
        /// </summary>
        public bool cancel;
        protected override object Invoke(MethodInfo m, object[] a)
        {
            // Every proxied method is taken to return Task<T>. T is its only generic argument.
            var type = m.ReturnType.GetGenericArguments()[0];
            // The generic FromCanceled overload is found by name, and it needs a token that is
            // already cancelled.
            return cancel
                ? typeof(Task).GetMethods().First(f => f.Name == nameof(Task.FromCanceled) && f.IsGenericMethod).MakeGenericMethod(type).Invoke(null, new object[] { new CancellationToken(true) })
                : typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(type).Invoke(null, new object[] { null });
        }
    }

    [Fact]
    public void ChallengeRequestsGoOnAfterAServiceCallWithNoResult()
    {
        TestScene.Reset(Expansion);
        var challenge = Start<ExpansionChallengeManager>(typeof(ItemSetDatabaseManager));
        var profile = challenge.ProfileData;
        var service = DispatchProxy.Create<IExpansionChallenge, EmptyService>();
        // The manager's controller holds the service in a private field, so the proxy is set there
        // by reflection.
        EngineHost.SetField(typeof(ExpansionChallengeManager).GetField("_expansionChallengeController", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(challenge), "_expansionChallenge", service);
        foreach (var cancel in new[] { false, true })
        {
            ((EmptyService)(object)service).cancel = cancel;
            PurchaseChallengePassResult pass = Pass();
            RedeemTierRewardResult redeem = new RedeemTierRewardResult();
            PurchaseTierResult tier = new PurchaseTierResult();
            Run(challenge, challenge.PurchaseChallengePass(pass, false, Buy), challenge.RedeemTierRewards(3, TierRewardType.Free, redeem),
                challenge.PurchaseTier(7, Buy, tier), challenge.GetProfileData());
            // Every call ends even though no result comes back. The results stay empty, no pass is
            // recorded, and the profile object is not replaced.
            Assert.True(redeem.data == null && tier.data == null && !challenge.ProfileData.hasChallengePass);
            Assert.Same(profile, challenge.ProfileData);
        }
    }

    [Fact]
    public void ChallengePassIsCheckedOnTheClientBeforeBuying()
    {
        // The client caches 120 Hard, while the server is then given 500. A refusal here therefore
        // comes from the client's cached balance.
        TestScene.Reset(Expansion.Replace("Hard:500", "Hard:120"));
        var challenge = Start<ExpansionChallengeManager>(typeof(ItemSetDatabaseManager));
        ServerState.Current.currencies[Hard] = 500;
        PurchaseChallengePassResult pass = Pass(), plus = Pass();
        Run(challenge, challenge.PurchaseChallengePass(pass, false, Buy), challenge.PurchaseChallengePass(plus, true, Buy));
        // The cost of 300 against the cached 120 leaves 180 missing. The plus purchase fails with
        // error because nope has no item set, and the server balance stays 500.
        Assert.Equal((PurchaseProExpansionResult.Status.insufficientFunds, 180L, PurchaseProExpansionResult.Status.error, 500L),
            (pass.data.status, pass.data.missingFunds[Hard], plus.data.status, ServerState.Current.currencies[Hard]));
        Assert.False(ServerState.Current.expansionChallenge.profile.hasChallengePass || challenge.ProfileData.hasChallengePass);
    }
}
