/*
 * Builds UI screens from bare GameObjects and checks server message modals, the debug number wheel
 * command, reopening the last screen, the news overlay, the friend match overlay and load-error
 * logging. Make creates components under a parent, Set fills serialized fields by name, and Opt
 * and Map assemble drawer option prefabs, so each test wires only the fields the screen reads.
 * Time moves through Step, StepUntil and Frames, which run whole frames of a given length.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LANNOLIX.Localization;
using LANNOLIX.UI.News;
using LANNOLIX.UI.PlaySubGroups;
using MatchLogic;
using RainierClientSDK;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static TestScene;
using static UnityEngine.EngineHost;
using E = ServerModalEntryType;
using H = HUBScreenController.ScreenToReopen;
using M = ModalDrawerEntryType;
using R = DebugCommandDefinition.ResultCode;

public class ScreenTests
{
    // A fresh world and server, and no strings left from another test's localization.
    static T Make<T>(Component parent = null, string n = null) where T : Component
    {
        var c = new GameObject(n).AddComponent<T>();
        // Passing false keeps the local transform values. A null parent leaves the object at the
        // scene root.
        c.transform.SetParent(parent?.transform, false);
        return c;
    }
    static LocText Label(Component parent, string n) => Make<TextMeshProUGUI>(parent, n).gameObject.AddComponent<LocText>();
    /// <summary>
    /// Reads the first text component, including inactive ones, under either the component or its
    /// named child.
    /// </summary>
    static string Text(Component c, string child = null) => (child == null ? c : c.transform.Find(child)).GetComponentInChildren<TMP_Text>(true).text;
    static void Set(object o, params (string, object)[] fields) { foreach (var (n, v) in fields) SetField(o, n, v); }
    static Button Btn(Component parent) { var b = Make<Button>(parent); Label(b, "label"); return b; }
    static IEnumerator Then(IEnumerator e, Action a) { yield return e; a(); }
    /// <summary>
    /// The condition is never true, so exactly n frames of dt seconds each run.
    /// </summary>
    static void Frames(int n, float dt = 1 / 60f) => StepUntil(() => false, n, dt);
    /// <summary>
    /// An event that records its name in raised when invoked, so the order of calls can be checked.
    /// </summary>
    static UnityEvent Raise(List<string> raised, string name) { var e = new UnityEvent(); e.AddListener(() => raised.Add(name)); return e; }

    static ModalDrawerOption Opt<T>(params string[] fields) where T : ModalDrawerOption
    {
        var o = CreatePrefab(typeof(T).Name).AddComponent<T>();
        // valueText gets a plain text component, bannerLoader gets a thumbnail loader, and every
        // other field gets a localized label named after it.
        foreach (var f in fields) Set(o, (f, f == "valueText" ? Make<TextMeshProUGUI>(o) : f == "bannerLoader" ? Make<ThumbnailAssetBundleLoader>(o) : Label(o, f)));
        return o;
    }

    static ModalDrawerOptionMap Map(params (M, ModalDrawerOption)[] options)
    {
        var map = new ModalDrawerOptionMap();
        foreach (var (t, prefab) in options) map.Add(t, prefab);
        return map;
    }

    // RainierManager as the scene wires it, with the generic drawer and popup.
    static RainierManager Rainier()
    {
        // The queue is static and outlives each scene, so it is emptied before each use.
        RainierManager.ServerMessageQueue.Clear();
        ModalDrawerBuilder Builder()
        {
            var b = Make<ModalDrawerBuilder>();
            var d = Make<UIDrawer>(b);
            Set(b, ("drawer", d), ("titleText", Label(d, "title")), ("optionParent", Make<RectTransform>(d)), ("bottomButtons", new[] { Btn(d), Btn(d) }),
                ("blocker", Make<Button>(b)), ("optionPrefabs", Map((M.StandardMessage, Opt<SimpleMessageModalOption>("messageText")),
                (M.LongMessage, Opt<SimpleMessageModalOption>("messageText")), (M.BannerImage, Opt<BannerImageModalOption>("bannerLoader")),
                (M.InfiniteWheel, Opt<InfiniteWheelModalOption>("valueText")))));
            return b;
        }
        RainierManager rm = null;
        // The drawer and the popup are two separate builders wired alike.
        Build(() => Set(rm = Add<RainierManager>(), ("genericModalDrawer", Builder()), ("genericModalPopup", Builder())));
        Initialize(rm);
        return rm;
    }

    static MainMenuNavigation Menu(out List<HUBScreenController> screens)
    {
        var nav = Add<MainMenuNavigation>();
        // screens[0] is Play and screens[1] is Decks.
        Set(nav, ("screens", screens = new[] { H.Play, H.Decks }.Select(s => { var h = Make<HUBScreenController>(); h.screenToReopen = s; return h; }).ToList()));
        Add<MainMenuController>().navigation = nav;
        return nav;
    }

    [Fact]
    public void ServerMessagesShowOneASecondInTheClosedDrawer()
    {
        TestScene.Reset();
        // The TestFps preference sets the target frame rate to 30, as the next assertion checks.
        PlayerPrefs.SetInt("TestFps", 30);
        var rm = Rainier();
        var (drawer, popup) = (rm.genericModalDrawer, rm.genericModalPopup);
        // ok includes inactive buttons, so ok[1] is the popup's hidden second bottom button.
        var (close, ok) = (drawer.Drawer.GetComponentsInChildren<Button>(), popup.Drawer.GetComponentsInChildren<Button>(true));
        Assert.Equal(30, Application.targetFrameRate);
        RainierManager.ServerMessageQueue.Enqueue(new ServerModalMessage("t1", new List<ServerModalEntry> { new(E.SHORT_TEXT, "short"), new(E.LONG_TEXT, "long"), new(E.BANNER_IMAGE, "banner") }));
        RainierManager.ServerMessageQueue.Enqueue(new ServerModalMessage("t2", new List<ServerModalEntry>()));
        Assert.True(StepUntil(() => !drawer.Drawer.IsClosed, 20, 0.1f));
        // The title, the close label key and the LONG_TEXT entry mapped to LongMessage all come
        // from the first message.
        Assert.Equal(("t1", "global_close", M.LongMessage), (Text(drawer.Drawer), Text(close[0]), drawer.ActiveOptions[1].Data.EntryType));
        // A banner entry passes its text to the loader as the asset name.
        Assert.Equal(new[] { "short", "long", "banner" }, drawer.ActiveOptions.Select(o => o is BannerImageModalOption
            ? o.GetComponentInChildren<ThumbnailAssetBundleLoader>().LoadedAssetName : Text(o)));
        // Three seconds with the drawer open leave t2 queued, so the next message waits until the
        // drawer is closed.
        Frames(30, 0.1f);
        Assert.Single(RainierManager.ServerMessageQueue);
        close[0].onClick.Invoke();
        Assert.True(StepUntil(() => !drawer.Drawer.IsClosed, 20, 0.1f));
        Assert.Equal("t2", Text(drawer.Drawer));

        bool closed = false;
        rm.DisplayMessage("err_title", "err_body", () => closed = true);
        // A popup message has one OK button, and the second bottom button stays hidden.
        Assert.Equal(("err_title", "err_body", "global_ok", false), (Text(popup.Drawer), Text(popup.ActiveOptions.Single()), Text(ok[0]), ok[1].gameObject.activeSelf));
        ok[0].onClick.Invoke();
        Assert.True(closed && popup.Drawer.IsClosed);
        // Both landscape orientations give the popup. The other value checked, 1, gives the
        // drawer.
        Assert.Equal((popup, popup, drawer), (rm.GetModalBuilderForOrientation(ScreenOrientation.LandscapeLeft), rm.GetModalBuilderForOrientation(ScreenOrientation.LandscapeRight),
            rm.GetModalBuilderForOrientation((ScreenOrientation)1)));
        rm.DisplayMessage("t", "m");
        rm.CleanUp();
        // CleanUp closes the drawer and the popup together.
        Assert.True(drawer.Drawer.IsClosed && popup.Drawer.IsClosed);
    }

    [Fact]
    public void NumberWheelCommandOpensTheWheel()
    {
        TestScene.Reset();
        var (rm, dm) = (Rainier(), Add<DebugManager>());
        Initialize(dm);
        // Without the TestFps preference in this scene, the frame rate is 60.
        Assert.Equal(60, Application.targetFrameRate);
        // Console output is captured to read the line the wheel logs on selection.
        var (log, console) = (new StringWriter(), Console.Out);
        Console.SetOut(log);
        R Run(string max = null) => dm.CommandRunner.Run("ShowNumberWheel", max == null ? new CommandArgument[0] : new[] { new CommandArgument("MaxVal", max) });
        Assert.Equal(R.SUCCESS, Run("10.4"));
        var d = rm.genericModalDrawer;
        var wheel = Assert.IsType<InfiniteWheelModalOption>(d.ActiveOptions.Single());
        Assert.Equal(("Sample Number Wheel", false), (Text(d.Drawer), d.Drawer.IsClosed));
        // Index 12 shows 1 and logs index 1. With a maximum of 10 the wheel has 11 values, 0 to
        // 10, so 12 − 11 = 1 after wrapping.
        wheel.SelectIndex(12);
        Console.SetOut(console);
        Assert.Equal("1", Text(wheel));
        Assert.Contains("Index 1 selected!", log.ToString());
        Assert.Equal(R.SUCCESS, Run());
        // With no argument, the maximum is 10.
        Assert.Equal(10, ((InfiniteWheelModalOption.InfiniteWheelSetupData)d.ActiveOptions.Single().Data).MaxValue);
        Assert.Equal(R.FAILURE_INVALID_ARGUMENTS, Run("100.5"));
        // Both a missing drawer and a destroyed manager are reported as an invalid context.
        Set(rm, ("genericModalDrawer", null));
        Assert.Equal(R.FAILURE_INVALID_CONTEXT, Run());
        UnityEngine.Object.Destroy(rm.gameObject);
        Step();
        Assert.Equal(R.FAILURE_INVALID_CONTEXT, Run());
    }

    [Fact]
    public void LastOpenedScreenReopensOnceBlockersClear()
    {
        TestScene.Reset();
        var (rm, om, blocker) = (Rainier(), Add<OverlayManager>(), new GameObject("blocker"));
        Set(om, ("blocker", blocker));
        // The blocker stays active until later, and while it is, the reopen coroutine cannot
        // finish.
        Initialize(om);
        var nav = Menu(out var screens);
        nav.OpenScreen(H.Decks);
        Assert.True(StepUntil(() => nav.currentScreen == screens[1] && !nav.busy));
        // Decks is the remembered screen. The menu then moves to Play.
        rm.SetLastOpenedScreen();
        nav.OpenScreen(H.Play);
        Assert.True(StepUntil(() => nav.currentScreen == screens[0] && !nav.busy));
        bool done = false;
        rm.StartCoroutine(Then(rm.ShowLastOpenedScreen(), () => done = true));
        Frames(60);
        Assert.False(done);
        // Once the blocker is off and another navigation has run, the coroutine ends on the
        // remembered Decks screen.
        blocker.SetActive(false);
        nav.OpenScreen(H.Play);
        Assert.True(StepUntil(() => done));
        Assert.Same(screens[1], nav.currentScreen);
        done = false;
        // A second call, with no new remembering in between, returns to Play.
        rm.StartCoroutine(Then(rm.ShowLastOpenedScreen(), () => done = true));
        Assert.True(StepUntil(() => done));
        Assert.Same(screens[0], nav.currentScreen);
    }

    [Fact]
    public void NewsOverlayPagesAndMarksNewsRead()
    {
        // Two news pages with placeholders in the banner names. The deck grid lists deckA, which
        // has a definition, and deckB, which has none.
        const string news = @"{deckDefinitions:{deckA:{deckID:'deckA',deckName:'Leaf Deck'}},configDocuments:{'news_0.0':{news:{news_id:'n1',overflow_label_id:'news_more',overflow_banner_id:'ovf_{0}_{1}',news_pages:[
            {headerLocId:'h1',bannerAssets:['b1_{1}'],entriesInPage:[{titleLocId:'t1',bodyLocId:'x1'},{NewsContentType:1,titleLocId:'d1',deckDefinitionIDs:['deckA','deckB']}]},
            {headerLocId:'h2',bannerAssets:['b2'],entriesInPage:[{titleLocId:'t2',bodyLocId:'x2'}]}]}}}}";
        // Dropping the leading brace puts readNews first in the same document, so the news counts
        // as read.
        TestScene.Reset("{readNews:['n1']," + news[1..]);
        Initialize(Add<ConfigManager>(), Add<NewsDataManager>());
        Assert.True(NewsDataManager.IsRead);
        TestScene.Reset(news);
        Initialize(Add<ConfigManager>(), Add<NewsDataManager>());
        Assert.Equal((2, false), (NewsDataManager.NewsConfigData.news_pages.Count, NewsDataManager.IsRead));
        (NewsOverlay overlay, MainMenuNavigation nav, NewsOverflowButton more) = (null, null, null);
        Build(() =>
        {
            Add<RainierManager>();
            nav = Menu(out _);
            var page = Make<NewsPage>(overlay = Add<NewsOverlay>());
            var deckGrid = Opt<DeckGridModalOption>("title");
            Set(deckGrid, ("deckNamePrefab", CreatePrefab("deck").AddComponent<TextMeshProUGUI>().gameObject.AddComponent<LocText>()));
            Set(page, ("pageContentParent", Make<RectTransform>(page)), ("newsOptionPrefabs", Map((M.TitleBody, Opt<TitleBodyModalOption>("title", "body")),
                (M.DeckGrid, deckGrid), (M.Divider, Opt<ModalDrawerOption>()))));
            Set(overlay, ("newsPage", page), ("bannerArtImageLoader", Make<ThumbnailAssetBundleLoader>(overlay)), ("headerLoc", Label(overlay, "header")),
                ("prevButton", Btn(overlay)), ("nextButton", Btn(overlay)), ("closeButton", Btn(overlay)), ("pipParent", Make<ToggleGroup>(overlay)),
                ("pipPrefab", CreatePrefab("pip").AddComponent<Toggle>()));
            Add<OverlayManager>().newsOverlay = overlay;
            more = Add<NewsOverflowButton>();
            Set(more, ("newsLabel", Label(more, "label")), ("graphicsLoader", Make<ThumbnailAssetBundleLoader>(more)));
        });
        Step();
        // The overflow banner's placeholders are filled with en and landscape.
        Assert.Equal(("news_more", "ovf_en_landscape"), (Text(more), more.GetComponentInChildren<ThumbnailAssetBundleLoader>().LoadedAssetName));
        nav.OpenScreen(H.Play);
        overlay.CheckForUnreadNews();
        // The overlay opens after a screen is opened and does not leave navigation busy.
        Assert.True(StepUntil(() => overlay.IsActive));
        Assert.False(nav.busy);
        var content = overlay.GetComponentInChildren<NewsPage>().transform.GetChild(0);
        string Page()
        {
            Frames(2);
            // The summary has five parts: the header, the banner, each option as its type's first
            // letter plus its texts, the active flags of the prev, next and close buttons, and the
            // pip states.
            return Text(overlay, "header") + "|" + overlay.GetComponentInChildren<ThumbnailAssetBundleLoader>().LoadedAssetName + "|"
                + string.Join(",", content.GetComponentsInChildren<ModalDrawerOption>().Select(e => e.GetType().Name[0] + string.Concat(e.GetComponentsInChildren<TMP_Text>().Select(t => t.text))))
                + "|" + string.Concat(overlay.GetComponentsInChildren<Button>(true).Select(b => b.gameObject.activeSelf ? 1 : 0))
                + "|" + string.Concat(overlay.GetComponentsInChildren<Toggle>().Select(t => t.isOn ? 1 : 0));
        }
        // Page 1 shows Title, the base option M as divider, and DeckGrid, where deckA resolves to
        // Leaf Deck and deckB shows its raw id. Only next is shown there, while page 2 shows prev
        // and close.
        const string page1 = "h1|b1_landscape|Tt1x1,M,Dd1Leaf DeckdeckB|010|10", page2 = "h2|b2|Tt2x2|101|01";
        Assert.Equal(page1, Page());
        // Paging stops at each end. After going back, the content has 3 children, so the page's
        // entries are replaced, not appended.
        overlay.NextClicked(); overlay.NextClicked();
        Assert.Equal(page2, Page());
        overlay.PreviousClicked(); overlay.PreviousClicked();
        Assert.Equal((page1, 3), (Page(), content.childCount));
        overlay.CloseClicked();
        // Closing hides the overlay, clears the current overlay and records n1 as read on the
        // server.
        Assert.Equal((false, null, true), (overlay.gameObject.activeSelf, OverlayManager.instance.currentOverlay, ServerState.Current.readNews.Contains("n1")));
        // Once n1 is read, the check does not reopen the overlay, but the overflow button opens it
        // again at page 1.
        overlay.CheckForUnreadNews();
        Frames(10);
        Assert.False(overlay.IsActive);
        more.OnClickRecentNews();
        Assert.True(StepUntil(() => overlay.IsActive, 10));
        Assert.Equal(page1, Page());
    }

    [Fact]
    public void FriendMatchOverlayShowsChallengeDeck()
    {
        TestScene.Reset("{decks:{d1:{deckID:'d1',deckName:'Fire',deckBox:'t7box'}},activeDecks:{Challenge:'d1'}}");
        // An empty file named after the deck box is enough for the loader to report that bundle
        // name.
        File.WriteAllText(Path.Combine(Directory.CreateDirectory(Application.streamingAssetsPath).FullName, "t7box"), "");
        var raised = new List<string>();
        SendJoinMatchOverlayScreenGroup overlay = null;
        Build(() =>
        {
            Add<OverlayManager>();
            Add<DeckValidationManager>();
            var trio = Make<DeckCustomizationTrio>(overlay = Add<SendJoinMatchOverlayScreenGroup>());
            Set(trio, ("deckBoxLoader", Make<AssetBundleGraphicLoader>(trio)));
            Set(overlay, ("_deckCustomizationTrio", trio), ("deckNameText", Make<TextMeshProUGUI>(overlay, "name")), ("confirmMatchText", Label(overlay, "confirm")),
                ("OnSelectDeck", Raise(raised, "select")), ("OnSendMatchRequest", Raise(raised, "send")), ("OnClose", Raise(raised, "close")));
        });
        Step();
        Assert.False(overlay.gameObject.activeSelf);
        overlay.Setup(true);
        var send = Text(overlay, "confirm");
        overlay.Setup(false);
        // The confirm label key depends on the Setup flag: true gives send and false gives join.
        Assert.Equal(("friend_match_request_send", "friend_match_request_join"), (send, Text(overlay, "confirm")));
        overlay.Activate();
        Frames(2);
        Assert.Equal((true, overlay), (overlay.IsActive, OverlayManager.instance.currentOverlay));
        Assert.Equal(("Fire", "t7box"), (Text(overlay, "name"), overlay.GetComponentInChildren<AssetBundleGraphicLoader>().LoadedBundleName));
        (HUBGameModeController.gameMode, HUBGameModeController.IsChallengeDeckSelection) = (GameMode.Standard, false);
        overlay.OpenDeckManager();
        HUBGameModeController.gameMode = GameMode.Challenge;
        overlay.OpenDeckManager();
        Assert.Equal(GameMode.Standard, HUBGameModeController.backupGameMode);
        overlay.SendMatchRequest();
        overlay.Close();
        Assert.Equal(new[] { "select", "select", "send", "close" }, raised);
        Assert.Equal((false, null), (overlay.gameObject.activeSelf, OverlayManager.instance.currentOverlay));
    }

    [Fact]
    public void LogHandlerRecordsLoadErrorOnlyWhileLoading()
    {
        var err = new StringWriter();
        // Both passes write into the same writer, so the final check counts across them.
        foreach (var loaded in new[] { false, true })
        {
            TestScene.Reset();
            (GameManager game, DebugManager dm) = (null, null);
            Build(() => (game, dm) = (Add<GameManager>(), Add<DebugManager>()));
            // On the second pass the log calls come after loading has finished.
            if (loaded) Assert.True(StepUntil(() => game.finishedLoading));
            var console = Console.Error;
            Console.SetError(err);
            Debug.LogException(new InvalidOperationException("boom"));
            Debug.LogError("dropped");
            Debug.unityLogger.LogFormat(LogType.Exception, "{0} failed", "load");
            Console.SetError(console);
            // Only a log during loading sets the load error code. After loading it stays null.
            Assert.Equal(loaded ? null : "10099", game.loadErrorCode);
            // The debug manager keeps the exception and the exception-type entry, but not the
            // plain error.
            Assert.Equal(new[] { "boom", "load failed" }, dm.logEntries.Select(e => e.message));
        }
        // Each of the two exception texts appears once per pass, 2 × 2 = 4, and the plain error
        // never reaches standard error.
        Assert.Equal((4, false), (err.ToString().Split(new[] { "InvalidOperationException: boom", "load failed" }, 0).Length - 1, err.ToString().Contains("dropped")));
    }
}
