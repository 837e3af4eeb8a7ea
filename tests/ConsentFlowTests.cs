/*
 * Drives the consent flow against a seeded fake server. Each test boots the managers and logs in,
 * then builds the consent scene with its private fields wired by name and steps frames. It then
 * checks which step menu is open, which contracts the server holds as signed, how the migration
 * ends and which player prefs were saved. Build or Boot must run first in every test, because they
 * reset the server state, the static consentDone flag and the time-travel offset that the tests
 * share. The Scene helper reports the single open step and whether the whole flow has closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LANNOLIX.Build;
using LANNOLIX.Localization;
using MS = Platform.Sdk.Models.Migration.TCGOMigrationStatus;
using RainierClientSDK;
using RainierClientSDK.source.Commerce;
using SharedLogicUtils.DataTypes.Consent;
using SharedLogicUtils.source.DataTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using DTP = TimeProvider.source.DateTimeProvider;

public class ConsentFlowTests
{
    /// <summary>
    /// One over-age user whose screen name sn suffixes every pref key below, two cards, and a
    /// migration that is Possible. It carries 6 copies of c1 against maxCards 4, which leaves 2
    /// extra copies; at dustValue 5 that gives the 10 Trade currency MigrationSuccess expects.
    /// </summary>
    const string Seed = @"{ users: [ { userName: 'u', password: 'p', accountID: 'a1', screen_name: 'sn', consent_age: 'over' } ],
        configDocuments: { 'card-database_0.0': { cards: [ { CardID: 'c1' }, { CardID: 'c2' } ] } },
        dust: { c1: { dustValue: 5, maxCards: 4 } }, migration: { status: 'Possible', items: { c1: 6 }, currency: { Soft: 100 } } }";
    /// <summary>
    /// These names must match ConsentStep members exactly, since Boot parses each one into that
    /// enum by reflection; the order is the order the flow moves through.
    /// </summary>
    static readonly string[] Steps = { "Terms", "Analytics", "Migration", "MigrationProcessing" };

    /// <summary>
    /// Handles to the objects Boot wires, so tests can press controls and inspect state without
    /// searching the scene.
    /// </summary>
    class Scene
    {
        public ConsentFlow flow; public Toggle privacy, tos; public Button confirm, accept; public CanvasGroup group; public CustomAnimation bg; public ModalDrawerBuilder builder;
        public Dictionary<string, MenuGroup> menus = new(); public List<Button> buttons = new(); public LeagueTowerController tower; public OverlayAnimations blur;
        /// <summary>
        /// Title loc id of the confirmation drawer, or null while the drawer is closed; tests
        /// compare it with loc keys to tell which popup is up.
        /// </summary>
        public string Popup => builder.Drawer.IsClosed ? null : builder.CurrentSetup.TitleLocId;
        /// <summary>
        /// True only when the named menu is open and every other step menu is closed; Open(null)
        /// therefore means no step menu is open.
        /// </summary>
        public bool Open(string step) => Steps.All(s => menus[s].IsOpen == (s == step));
        /// <summary>
        /// Fully closed means the static done flag is set, the canvas group no longer blocks
        /// raycasts and no step menu is open; any one alone is not enough.
        /// </summary>
        public bool Closed => ConsentFlow.consentDone && !group.blocksRaycasts && Open(null);
    }

    /// <summary>
    /// Reparenting is optional; the bool test on parent uses Unity's object truthiness, so a
    /// destroyed parent counts as none.
    /// </summary>
    static T Add<T>(string name = null, Component parent = null) where T : Component
    {
        var c = TestScene.Add<T>(name);
        if (parent) c.transform.SetParent(parent.transform);
        return c;
    }

    /// <summary>
    /// Each pair sets one field by its name, so a renamed field in the wired class breaks the test
    /// at runtime, not at compile time.
    /// </summary>
    static void Wire(object target, params (string, object)[] fields) { foreach (var (k, v) in fields) EngineHost.SetField(target, k, v); }

    // Boot managers on a seeded server, then load the consent scene as the game does after login.
    static Scene Build(Action<ServerState> seed = null, params (string, int)[] prefs) => Boot(seed, "live", false, prefs);

    /// <summary>
    /// Two build phases: first the managers, initialised before any pref is written, then the
    /// consent scene. As a result, prefs are already in place when ConsentFlow starts and decides
    /// its opening step. When skip is true the login is skipped, and StoredProgress expects no
    /// login data afterwards.
    /// </summary>
    static Scene Boot(Action<ServerState> seed, string env, bool skip, (string key, int value)[] prefs)
    {
        // Reset comes before the seed callback, so each callback edits fresh state and never one
        // left by an earlier test.
        TestScene.Reset(Seed);
        seed?.Invoke(ServerState.Current);
        // The static flag outlives a test, so it is cleared here or Closed would already hold
        // before the flow runs.
        ConsentFlow.consentDone = false;
        DTP.TimeTravelOffset = TimeSpan.Zero;
        var s = new Scene();
        ManagerBase[] managers = null;
        EngineHost.Build(() =>
        {
            var version = Add<GameVersionInfo>("Version");
            // A null env leaves the env name as it is; MigrationFailure uses that case to check
            // that errors stay hidden.
            if (env != null) version.activeServerEnv.envName = env;
            var login = Add<LoginManager>();
            Wire(login, ("userName", "u"), ("password", "p"), ("skip", skip));
            managers = new ManagerBase[] { Add<ConfigManager>(), Add<CardDatabaseManager>(), login, Add<NetworkManager>(), Add<CommandLineOptionsProvider>(), Add<PlayerInventoryManager>() };
            Add<RainierManager>();
            Add<OverlayManager>();
            var hub = Add<MainMenuController>();
            // The tower is kept so tests can check seasonEnded after the flow closes; the shop
            // screen is what MigrationFailure later removes to make the inventory refresh throw.
            hub.leagueTowerController = s.tower = hub.gameObject.AddComponent<LeagueTowerController>();
            hub.shopScreenController = hub.gameObject.AddComponent<ShopScreenController>();
            // Sets the tower's season end; the tests later expect seasonEnded once the flow
            // finishes.
            Wire(s.tower, ("seasonEndUtc", "2000-01-01"));
        });
        TestScene.Initialize(managers);
        // Pref keys carry the screen name, such as STARTUP_sn; writing them here puts them in
        // place before the flow reads them.
        foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
        EngineHost.Build(() =>
        {
            var root = s.group = Add<CanvasGroup>("Consent");
            // The map field is private and its type is not visible to the test, so it is created
            // with Activator and filled through its Add method by reflection.
            var f = typeof(ConsentFlow).GetField("consentMenuMap", BindingFlags.NonPublic | BindingFlags.Instance);
            var map = Activator.CreateInstance(f.FieldType);
            foreach (var n in Steps)
            {
                (s.menus[n] = Add<MenuGroup>(n, root)).gameObject.SetActive(false);
                // Keys are ConsentStep values parsed from the step names; a name missing from the
                // enum makes Enum.Parse throw here.
                f.FieldType.GetMethod("Add").Invoke(map, new object[] { Enum.Parse(typeof(ConsentFlow).GetNestedType("ConsentStep", BindingFlags.NonPublic), n), s.menus[n] });
            }
            var builder = s.builder = Add<ModalDrawerBuilder>("Confirmation");
            var drawer = Add<UIDrawer>("Drawer", builder);
            // Two bottom buttons: tests treat index 1 as the confirming action and index 0 as the
            // cancel, which MigrationFailure expects to be hidden.
            for (int i = 0; i < 2; i++) s.buttons.Add(Add<Button>("Button" + i, drawer));
            var message = EngineHost.CreatePrefab("Message");
            var options = new ModalDrawerOptionMap();
            // The drawer builds StandardMessage entries from this prefab, which needs a LocText to
            // show the message.
            options.Add(ModalDrawerEntryType.StandardMessage, message.AddComponent<SimpleMessageModalOption>());
            Wire(options[ModalDrawerEntryType.StandardMessage], ("messageText", message.AddComponent<LocText>()));
            Wire(builder, ("drawer", drawer), ("optionParent", Add<RectTransform>("Options", drawer)), ("optionPrefabs", options), ("bottomButtons", s.buttons));
            s.flow = root.gameObject.AddComponent<ConsentFlow>();
            // minMigrationProcessSec of 0.3 is the lower bound MigrationSuccess checks against
            // wall-clock time.
            Wire(s.flow, ("privacy", s.privacy = Add<Toggle>("Privacy", root)), ("tos", s.tos = Add<Toggle>("Tos", root)), ("tosConfirm", s.confirm = Add<Button>("Confirm", root)),
                ("acceptAnalytics", s.accept = Add<Button>("Accept", root)), ("denyAnalytics", Add<Button>("Deny", root)), ("migrate", Add<Button>("Migrate", root)),
                ("background", s.bg = Add<CustomAnimation>("Background", root)), ("canvasGroup", root), ("simpleMessage", Add<SimpleMessage>("Message", root)),
                ("noMigrationConfirmation", builder), ("consentMenuMap", map), ("minMigrationProcessSec", 0.3f), ("OverlayAnimationsProvider", s.blur = Add<OverlayAnimations>("Blur")));
        });
        // Five frames let Start run and the flow pick its first step from the server and the
        // prefs.
        Frames(5);
        return s;
    }

    static void Frames(int n) { for (int i = 0; i < n; i++) EngineHost.Step(); }

    static ServerState Server => ServerState.Current;
    /// <summary>
    /// Single throws when the contract is missing or appears twice, so this also asserts that the
    /// contract exists exactly once.
    /// </summary>
    static bool Signed(string id) => Server.consent.Single(c => c.contractId == id).signed;
    static Action<ServerState> Status(MS status) => st => st.migration.status = status;
    /// <summary>
    /// A leading '-' marks an unsigned contract, and the id is stored without it; "-terms_of_use",
    /// for example, becomes terms_of_use with signed false.
    /// </summary>
    static Action<ServerState> Contracts(params string[] ids) => st => st.consent.AddRange(ids.Select(i => new ConsentData { contractId = i.TrimStart('-'), signed = i[0] != '-' }));
    /// <summary>
    /// STARTUP_sn of 2 is the value the under-age path in AcceptTos leaves behind; booting with it
    /// resumes at the migration step.
    /// </summary>
    static readonly (string, int) AtMigration = ("STARTUP_sn", 2);

    [Fact]
    public void FirstStart()
    {
        var s = Build();
        // On a first start only Terms is open, the background is shown and confirm stays disabled
        // until both toggles are on.
        Assert.True(s.Open("Terms") && s.group.blocksRaycasts && s.bg.IsOpen && !s.confirm.interactable);
        s.privacy.isOn = true;
        Assert.False(s.confirm.interactable);
        // The clock is moved three days ahead before accepting, so the signDate check proves the
        // flow uses the time-travelled date.
        DTP.TimeTravelOffset = TimeSpan.FromDays(3);
        s.tos.isOn = true;
        Assert.True(s.confirm.interactable);
        s.flow.AcceptTos();
        Frames(2);
        // Ids are sorted, so the check does not depend on the order in which the server recorded
        // them.
        Assert.Equal(new[] { "privacy_policy", "terms_of_use" }, Server.consent.Select(c => c.contractId).Order());
        Assert.All(Server.consent, c => Assert.True(c.signed && c.signDate == DTP.UtcNowTimeTraveled.ToShortDateString()));
        // Resetting here keeps the offset from leaking; Boot also clears it.
        DTP.TimeTravelOffset = TimeSpan.Zero;
    }

    [Fact]
    public void AcceptTos()
    {
        // NoMigrationAllowed makes the flow close after analytics instead of moving on to
        // Migration.
        var s = Build(Status(MS.NoMigrationAllowed));
        s.privacy.isOn = s.tos.isOn = true;
        s.flow.AcceptTos();
        Frames(2);
        Assert.True(s.Open("Analytics") && s.group.blocksRaycasts && Server.consent.Count(c => c.signed) == 2);
        s.flow.AcceptAnalyicsAll();
        Frames(2);
        Assert.True(Signed("analytics_full") && !Signed("analytics_partial") && !s.accept.interactable && s.Closed && s.tower.seasonEnded);

        // An under-age user never sees Analytics: analytics_partial is signed for them, the flow
        // jumps to Migration and the stored step becomes 2.
        s = Build(st => st.users[0].consent_age = "under");
        s.privacy.isOn = s.tos.isOn = true;
        s.flow.AcceptTos();
        Frames(2);
        Assert.True(!Signed("analytics_full") && Signed("analytics_partial") && Signed("terms_of_use") && s.Open("Migration") && PlayerPrefs.GetInt("STARTUP_sn") == 2);
    }

    [Fact]
    public void StoredProgress()
    {
        // With the terms signed and step 1 stored, Analytics reopens, even when analytics_full is
        // already signed.
        Assert.True(Build(Contracts("privacy_policy", "terms_of_use"), ("STARTUP_sn", 1)).Open("Analytics"));
        Assert.True(Build(Contracts("privacy_policy", "terms_of_use", "analytics_full"), ("STARTUP_sn", 1)).Open("Analytics"));
        // An unsigned terms_of_use sends the user back to Terms whatever else is signed.
        Assert.True(Build(Contracts("privacy_policy", "-terms_of_use", "analytics_full", "-analytics_partial"), ("STARTUP_sn", 1)).Open("Terms"));
        // With no stored step, signed terms plus signed partial analytics resume at Migration.
        Assert.True(Build(Contracts("privacy_policy", "terms_of_use", "-analytics_full", "analytics_partial")).Open("Migration"));
        // A stored step of -1 means the flow is finished and it closes at once.
        Assert.True(Build(null, ("STARTUP_sn", -1)).Closed);
        // Skipping login also ends with the flow closed and no login data.
        Assert.True(Boot(null, "live", true, new (string, int)[0]).Closed && LoginManager.instance.loginData == null);
    }

    [Fact]
    public void MigrationStatus()
    {
        // Completed and NoMigrationAllowed both skip Migration, close the flow and end the season
        // on the tower.
        foreach (var status in new[] { MS.Completed, MS.NoMigrationAllowed })
            Assert.True(Build(Status(status), AtMigration) is var s && s.Closed && s.tower.seasonEnded);
        foreach (var status in new[] { MS.Possible, MS.Unknown })
            Assert.True(Build(Status(status), AtMigration).Open("Migration"));
        // A stored SOFTLAUNCHMIGRATE_sn of 1 closes the flow even though the seeded status is
        // Possible.
        Assert.True(Build(null, AtMigration, ("SOFTLAUNCHMIGRATE_sn", 1)).Closed);
    }

    [Fact]
    public void MigrationSuccess()
    {
        var s = Build(null, AtMigration);
        s.flow.SelectMigrationConfirmation();
        // Asking to migrate first shows a blurred confirmation popup.
        Assert.True(s.blur.IsBlurred && s.Popup == "startup_tcgomigrate_yes_confirm_header");
        var start = DateTime.UtcNow;
        // Confirming opens the processing menu and removes the blur; the start time is taken first
        // for the minimum-duration check.
        s.buttons[1].onClick.Invoke();
        Assert.True(s.Open("MigrationProcessing") && !s.blur.IsBlurred);
        Func<string, int> owned = id => CardDatabaseManager.instance.TryGetCardFromDatabase(id).OwnedQuantity;
        // c1 ends at 4 owned, the seeded 6 capped at maxCards.
        Assert.True(EngineHost.StepUntil(() => owned("c1") == 4));
        // This changes the server while processing runs; seeing c2 at 1 afterwards shows the
        // client reloads the inventory after the migration.
        Server.cards["c2"] = 1;
        Assert.True(EngineHost.StepUntil(() => s.Popup != null));
        // The completion popup appears only after at least minMigrationProcessSec, even though the
        // server answers sooner.
        Assert.True((DateTime.UtcNow - start).TotalSeconds >= 0.3 && s.Popup == "startup_tcgomigrate_migrationcomplete_header" && owned("c2") == 1);
        Assert.True(Server.migration.status == MS.Completed && Server.cards["c1"] == 4);
        // The client's cached Soft currency matches the seeded 100 once the migration is done.
        Assert.True(Server.currencies[CurrencyType.Trade] == 10 && Commerce.GetCachedCurrency()[CurrencyType.Soft] == 100);
        s.buttons[1].onClick.Invoke();
        Assert.True(s.Closed && s.Popup == null && s.tower.seasonEnded);
    }

    [Fact]
    public void MigrationFailure()
    {
        // Each case is (env, ignore-errors pref, whether the failure stays hidden); a pref below
        // zero means no ignore key is written. Live with no key shows the error; a null env or
        // live with pref 1 hides it; LOCAL with pref 0 shows it.
        foreach (var (env, pref, hidden) in new[] { ("live", -1, false), (null, -1, true), ("live", 1, true), ("LOCAL", 0, false) })
        {
            var s = Boot(null, env, false, pref < 0 ? new[] { AtMigration } : new[] { AtMigration, ("STARTUP_IGNORE_MIGRATE_ERRORS_" + env, pref) });
            // The status is set to Completed only after boot, so the Migration step still opens
            // but the migrate request fails.
            Server.migration.status = MS.Completed;
            s.flow.SelectMigrationConfirmation();
            s.buttons[1].onClick.Invoke();
            Frames(2);
            Assert.Equal(hidden, s.Closed);
            if (hidden) continue;
            // The failure popup offers only the confirming button.
            Assert.True(s.Popup == "startup_tcgomigrate_migrationfailed_header" && s.buttons[1].gameObject.activeSelf && !s.buttons[0].gameObject.activeSelf);
            s.buttons[1].onClick.Invoke();
            // Pressing it logs the user out, clearing both the login data and the client user.
            Assert.True(LoginManager.instance.loginData == null && ClientHandler.instance.currentUser == null);
        }

        // The migration succeeds but the inventory refresh after it throws (a hub without a shop screen).
        var f = Build(null, AtMigration);
        // With no shop screen the inventory refresh after the migration throws, and the test
        // expects that to surface as the failure popup.
        RainierManager.instance._mainMenuController.shopScreenController = null;
        f.flow.SelectMigrationConfirmation();
        f.buttons[1].onClick.Invoke();
        Assert.True(EngineHost.StepUntil(() => f.Popup != null));
        Assert.Equal("startup_tcgomigrate_migrationfailed_header", f.Popup);
    }

    [Fact]
    public void MigrationDismissal()
    {
        var s = Build(null, AtMigration);
        s.flow.SelectNotMigrate();
        Assert.True(s.blur.IsBlurred && s.Popup == "startup_tcgomigrate_no_confirm_header");
        // Cancel on the decline popup returns to Migration and saves no pref.
        s.buttons[0].onClick.Invoke();
        Assert.True(!s.blur.IsBlurred && s.Popup == null && s.Open("Migration") && !PlayerPrefs.HasKey("SOFTLAUNCHMIGRATE_sn"));
        s.flow.SelectNotMigrate();
        // Confirming the decline closes the flow and stores SOFTLAUNCHMIGRATE_sn of 1, while the
        // server status stays Possible.
        s.buttons[1].onClick.Invoke();
        Assert.True(s.Closed && PlayerPrefs.GetInt("SOFTLAUNCHMIGRATE_sn") == 1 && Server.migration.status == MS.Possible);
    }

    [Fact]
    public void SetMigrationSettings()
    {
        var s = Build(null, AtMigration, ("SOFTLAUNCHMIGRATE_sn", 1));
        // The status changes after boot, so SetMigrationSettings reads it when called, not at
        // startup.
        Server.migration.status = MS.NoMigrationAllowed;
        var group = new GameObject();
        ConsentFlow.Instance.SetMigrationSettings(group, Add<Button>(null, group.transform));
        Frames(1);
        // A migration that is not allowed hides the settings group.
        Assert.False(group.activeSelf);
        Server.migration.status = MS.Possible;
        var button = Add<Button>(null, group.transform);
        ConsentFlow.Instance.SetMigrationSettings(group, button);
        Frames(1);
        Assert.True(group.activeSelf && s.Closed);
        // The settings button reopens the flow at Migration, even though a decline was stored
        // earlier.
        button.onClick.Invoke();
        Frames(2);
        Assert.True(s.Open("Migration"));
        s.flow.SelectNotMigrate();
        // Declining from that path closes at once, with no confirmation popup.
        Assert.True(s.Closed && s.Popup == null);
    }

    [Fact]
    public void Close()
    {
        var s = Build();
        s.flow.Close();
        // Close stores CONSENT_sn as 1 and hides the background as well as the menus.
        Assert.True(s.Closed && !s.bg.IsOpen && PlayerPrefs.GetInt("CONSENT_sn") == 1);
    }
}
