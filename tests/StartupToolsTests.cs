/*
 * Checks startup tools against the scene harness: saving and loading board states, loading perf
 * scenes, building the avatar from server data, and logging in through a web view. Each test calls
 * Reset, sometimes with a JSON seed for the fake server state. It then adds components,
 * initializes them and steps frames. Finally it inspects sent server messages, written files or
 * component fields. Private fields and methods are reached by name through SetField and Call, so
 * renaming those members breaks these tests only when they run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using LANNOLIX.Avatar;
using LANNOLIX.PTCS;
using LANNOLIX.Tests.Perf;
using RainierClientSDK;
using UnityEngine;
using Xunit;
using static TestScene;
using static UnityEngine.EngineHost;
using M = NetworkMatchController;

public class StartupToolsTests
{
    /// <summary>
    /// Minimal perf scene. Setting fail makes Initialize throw "boom" so the error-file path can be
    /// checked. ReportResults logs "ran " plus the scene name, which the loader test uses to check
    /// the order in which scenes ran.
    /// </summary>
    public class PerfScene : AbstractPerfTestScene
    {
        public bool fail;
        protected override void Initialize() { if (fail) throw new InvalidOperationException("boom"); }
        protected override void Run() => StartCoroutine(Complete());
        protected override IEnumerator ReportResults() { Debug.Log("ran " + gameObject.scene.name); yield break; }
    }

    /// <summary>
    /// Collects every formatted log line in order. For exceptions it keeps only the message text.
    /// </summary>
    class Logs : List<string>, ILogHandler
    {
        public void LogFormat(LogType t, UnityEngine.Object c, string f, params object[] a) => Add(string.Format(f, a));
        public void LogException(Exception e, UnityEngine.Object c) => Add(e.Message);
    }

    /// <summary>
    /// Each call creates a new directory that is not removed afterwards.
    /// </summary>
    static string Temp() => Directory.CreateTempSubdirectory().FullName;
    /// <summary>
    /// Invokes a private, parameterless instance method by name. A misspelt name leaves GetMethod
    /// with null, and Invoke then throws.
    /// </summary>
    static object Call(object o, string name) => o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, null);
    /// <summary>
    /// Reads the last recorded match message, so it is only valid after at least one send; Last
    /// throws on an empty sequence.
    /// </summary>
    static ServerMessage Sent => ServerState.Current.matchMessages.Last().Value;
    static string Said => RainierManager.ServerMessageQueue.Last().entries[0].value;

    [Fact]
    public void BoardStatesSaveLocallyAndGoToTheMatchServer()
    {
        Reset("{'accountID':'a1'}");
        var docs = Temp();
        Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", docs);
        (M.isPlayer1, M.currentMatch) = (true, null);
        var board = Add<TestSetBoardState>();
        var options = Add<CommandLineOptionsProvider>();
        Initialize(board, options);
        // Saving "1" and then "2" under the same name s1 writes the file once and refuses the
        // second save, so the file still holds "1" and the last queued message reports the
        // duplicate name.
        foreach (var b in new[] { "1", "2" }) board.SetState(new object[] { b, true, "s1" });
        Assert.Equal("1", File.ReadAllText(Path.Combine(docs, "RainierGameStates", "s1.json")));
        Assert.StartsWith("Game State name already exists", Said);

        options.ReadOptions(new[] { "-startSavedState", "-forceMatchmaking" });
        SetField(board, "gameState", "s1");
        board.StartCoroutine(board.DelayedStartSavedState());
        // Five frames pass with no current match, and nothing may be sent yet.
        StepUntil(() => false, 5);
        Assert.Empty(ServerState.Current.matchMessages);
        var timer = Add<ActionTimer>();
        Add<MatchManager>().actionTimer = timer;
        // Once a match exists, a single frame sends the saved state, carrying operation id 7 and
        // match id "m".
        M.currentMatch = new M.MatchInfo { matchID = "m", gameID = "g", currentOperationId = 7, players = { new M.PlayerInfo { isMyTurn = true } } };
        Step();
        // After sending, the start-saved-state option is cleared and the action timer is disabled.
        Assert.False(options.StartSavedState || timer.enabled);
        Assert.Equal((MessageType.LOAD_SAVED_STATE, "a1", 7, "m"), (Sent.messageType, Sent.accountID, Sent.operationId, Sent.matchID));
        Assert.Equal(new[] { "gameStateFolder", "1" }, Sent.data);

        TestSetBoardState.TriggerLoadState(Path.Combine(docs, "RainierGameStates"), "s1.json");
        // Loading the file again adds a second message for game "g", so the count becomes 2.
        Assert.Equal((2, MessageType.LOAD_SAVED_STATE, "1"), (ServerState.Current.matchMessages.Count(m => m.Key == "g"), Sent.messageType, Sent.data[1]));
        TestSetBoardState.TriggerLoadState(docs, "none.json");
        Assert.StartsWith("File could not be found", Said);
        board.SaveGameStateForBytes("s2", 3);
        Assert.Equal(new object[] { MessageType.SEND_SAVED_STATE, "s2", 3, false }, Sent.data.Prepend(Sent.messageType));

        var menu = Add<MainMenuController>();
        menu.rankedController = Add<RankedController>();
        RainierManager.ServerMessageQueue.Clear();
        Add<RainierManager>();
        Step();
        // With a ranked controller present, forcing matchmaking starts a ranked search and clears
        // the option flag.
        board.ForceMatchmaking(null);
        Assert.True(menu.rankedController.searchingForMatch && !options.ForceMatchmaking);
    }

    [Fact]
    public void PerfLoaderInitializesManagersThenRunsEachScene()
    {
        Reset();
        var logs = new Logs();
        Debug.unityLogger.logHandler = logs;
        var scenes = new[] { "PerfA", "PerfB" };
        foreach (var s in scenes) RegisterScene(s, () => Add<PerfScene>());
        var prefabs = new[] { CreatePrefab("login"), CreatePrefab("options") };
        prefabs[0].AddComponent<PTCSLoginManager>();
        prefabs[1].AddComponent<CommandLineOptionsProvider>();
        var loader = Add<PerfMainLoader>();
        SetField(loader, "scenes", scenes);
        SetField(loader, "_managerPrefabs", prefabs);
        // StepUntil reports whether the loader logged its end-of-scenes line before it gave up.
        Assert.True(StepUntil(() => logs.Contains("No More Scenes To Launch")));
        Assert.Equal(2, loader.GetComponentsInChildren<ManagerBase>().Count(m => m.initialized));
        var steps = loader.GetComponentsInChildren<ManagerBase>().SelectMany(m => new[] { $"{m}.Initialize()", $"{m} initialized" });
        // "nitializ" matches both the "Initialize()" and the "initialized" lines. Each manager's
        // pair of lines must therefore come before either scene reports that it ran.
        Assert.Equal(steps.Concat(new[] { "ran PerfA", "ran PerfB" }), logs.Where(l => l.Contains("nitializ") || l.StartsWith("ran")));

        var failing = Add<PerfScene>();
        failing.fail = true;
        // Initialize throws, and the message is expected in error_PerfScene.txt under
        // persistentDataPath, followed by a newline.
        failing.Execute();
        Assert.StartsWith("boom\n", File.ReadAllText(Path.Combine(Application.persistentDataPath, "error_PerfScene.txt")));
        var list = ScriptableObject.CreateInstance<CardListSetAndRange>();
        foreach (var (f, v) in new (string, object)[] { ("_set", "A"), ("_locale", "en"), ("_firstCard", 9), ("_lastCard", 11) }) SetField(list, f, v);
        // The range 9 to 11 is inclusive, and card numbers are zero-padded to three digits, giving
        // "A_en_009".
        Assert.Equal(new[] { "A_en_009", "A_en_010", "A_en_011" }, list.ListOfCards());
    }

    [Fact]
    public void AvatarStartsFromServerDataInControllerOrder()
    {
        // Seed: the player owns h1, t2 and x, and outfit o lists h1 and zz. Groups are head
        // [h1,h2] and top [t1,t2], with defaults head h2 and top t1.
        Reset("{'outfitItems':{'h1':1,'t2':1,'x':1},'outfits':{'o':{'outfitId':'o','items':['h1','zz']}},'configDocuments':{" +
            "'avatar-groups_0.0':{'groups':{'head':['h1','h2'],'top':['t1','t2']}},'avatar-default-items_0.0':{'items':{'head':'h2','top':'t1'}}}}");
        var avatar = Add<AvatarManager>();
        SetField(avatar, "baseAvatarMaterial", new Material());
        Initialize(Add<ConfigManager>(), avatar);
        StepUntil(() => false, 5);
        // Head is h1 rather than the default h2, but top stays the default t1 even though t2 is
        // owned.
        Assert.Equal(new Dictionary<string, string> { ["head"] = "h1", ["top"] = "t1" }, avatar.playerAvatar);
        // Only the four grouped items are cached; x and zz, which belong to no group, are absent.
        Assert.Equal(new[] { "h1", "h2", "t1", "t2" }, avatar.cachedItems.OrderBy(i => i));
        Assert.True(avatar.avatarMaterial && avatar.avatarRoot.transform.parent == avatar.transform);

        var kiosk = Add<AvatarManager>();
        // The kiosk controller runs directly as a coroutine with no config seed. It ends with the
        // two avatar groups and no items or player avatar.
        kiosk.StartCoroutine(AvatarControllerFactory.CreateForMode(ManagerMode.Option.Kiosk).Initialize(kiosk));
        Assert.True(StepUntil(() => kiosk.avatarRoot));
        Assert.Equal((2, 0, 0, 0), (kiosk.avatarGroups.Count, kiosk.itemGroups.Count, kiosk.playerAvatar.Count, kiosk.cachedItems.Count));
    }

    [Fact]
    public void LoginGoesThroughTheFoundWebView()
    {
        Reset("{'users':[{'userName':'u','password':'p','accountID':'a1'}]}");
        var login = Add<PTCSLoginManager>();
        var (web, canvas, cam) = (Add<LoginWebView>(), Add<Canvas>(), Add<Camera>());
        web.transform.SetParent(login.transform);
        canvas.transform.SetParent(login.transform);
        // The MainCamera tag is what lets the canvas be given cam as its world camera.
        cam.gameObject.tag = "MainCamera";
        SetField(web, "userName", "u");
        SetField(web, "password", "p");
        Initialize(login);
        var client = ClientHandler.instance;
        ((Task)Call(login, "LoginAsync")).Wait();
        Assert.Equal((cam, "a1", web.accessToken), (canvas.worldCamera, client.accountID, client.authToken));
        Assert.NotNull(web.accessToken);
        Call(login, "Logout");
        // After logout both tokens are null, while the account id becomes an empty string.
        Assert.Equal((null, null, ""), (web.accessToken, client.authToken, client.accountID));
    }
}
