/*
 * Tests the telemetry wrapper, manager, endpoints, built-in events and the New Relic manager. A
 * loopback Collector receives their real HTTP posts and records them. Boot seeds game settings
 * with a telemetry URL and environment "qa", or leaves the settings empty when the URL is null. It
 * then initializes ConfigManager, GameSettingsEndpoint and the wrapper in that order. Posts
 * complete without frames being stepped, so tests wait on the collector's queue with a timeout.
 * Stepping frames is what makes queued events get polled and heartbeats and inspections accumulate
 * time.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using LANNOLIX.Commands;
using LANNOLIX.NetworkSystem;
using LANNOLIX.NewRelic;
using LANNOLIX.Telemetry;
using MatchLogic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class TelemetryTests
{
    // A collector on this machine that records what it was sent.
    sealed class Collector : IDisposable
    {
        readonly HttpListener http = new HttpListener();
        /// <summary>
        /// One entry per request, in arrival order: request path, content type, X-Insert-Key header
        /// and parsed JSON body.
        /// </summary>
        public readonly ConcurrentQueue<(string path, string type, string key, JToken body)> got = new();
        public readonly string Url;
        /// <summary>
        /// Read again for every request, so changing it affects only responses sent after the
        /// change.
        /// </summary>
        public int status = 200;

        public Collector()
        {
            // Binding port 0 lets the system pick a free port. The probe is stopped so the
            // HttpListener can bind the same port under its prefix.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            http.Prefixes.Add(Url);
            http.Start();
            // Background loop: it reads each body, parses it as JSON, records the entry and then
            // replies with the current status.
            Task.Run(async () =>
            {
                while (http.IsListening)
                {
                    var c = await http.GetContextAsync();
                    var body = new StreamReader(c.Request.InputStream).ReadToEnd();
                    got.Enqueue((c.Request.Url.AbsolutePath, c.Request.ContentType, c.Request.Headers["X-Insert-Key"], JToken.Parse(body)));
                    c.Response.StatusCode = status;
                    c.Response.Close();
                }
            });
        }

        // Requests reach the collector without frames being stepped.
        public List<(string path, string type, string key, JToken body)> Wait(int count)
        {
            // Spins for up to 5000 ms, and on failure reports how many requests arrived. It
            // returns a snapshot of every request so far, not just the newest ones.
            Assert.True(SpinWait.SpinUntil(() => got.Count >= count, 5000), $"{got.Count} of {count} requests");
            return got.ToList();
        }

        public void Dispose() => http.Close();
    }

    /// <summary>
    /// Queue event whose firing decision gets the 1-based count of times it has been asked. For
    /// example, n =&gt; n == 2 fires on the second frame, and stay decides whether it remains
    /// queued after firing.
    /// </summary>
    sealed class Queued : CustomEvent, IQueuedTelemetryEvent
    {
        readonly Func<int, bool> fire;
        readonly bool stay;
        public int asked;
        public Queued(string name, Func<int, bool> fire, bool stay) : base(name, new Dictionary<string, object>()) { this.fire = fire; this.stay = stay; }
        public bool ShouldIFireNow() => fire(++asked);
        public bool ShouldIStayInQueueAfterFiring() => stay;
    }

    /// <summary>
    /// Records the worker handed to the completion callback, so a test can wait until it is
    /// non-null.
    /// </summary>
    sealed class OnDone : IParamCommand<RestWorkerBase>
    {
        public RestWorkerBase worker;
        public void Execute(RestWorkerBase param) => worker = param;
    }

    /// <summary>
    /// before runs after Reset but before the wrapper is added, so it can set PlayerPrefs or place
    /// a component in the scene first.
    /// </summary>
    static TelemetryManagerWrapper Boot(string url, Action before = null)
    {
        TestScene.Reset(new JObject { ["configDocuments"] = new JObject { ["game-settings_0.0"] = new JObject { ["settings"] =
            url == null ? new JObject() : new JObject { ["telemetry_url"] = url, ["telemetry_environment"] = "qa" } } } }.ToString());
        before?.Invoke();
        var wrapper = TestScene.Add<TelemetryManagerWrapper>();
        TestScene.Initialize(TestScene.Add<ConfigManager>(), TestScene.Add<GameSettingsEndpoint>(), wrapper);
        return wrapper;
    }

    static Dictionary<string, object> Data(params (string, object)[] pairs) => pairs.ToDictionary(p => p.Item1, p => p.Item2);

    [Fact]
    public void WrapperTakesTheComponentAndPrefsAndSendsThroughItsManager()
    {
        using var c = new Collector();
        TelemetryComponent found = null;
        // The TelemetryComponent is added before the wrapper, and the wrapper is expected to use
        // that component rather than adding one to itself.
        var wrapper = Boot(c.Url, () => { PlayerPrefs.SetInt("TELEMETRY_EVENT_VERBOSITY", (int)Verbosity.Verbose); PlayerPrefs.SetInt("TELEMETRY_LOG_VERBOSITY", (int)Verbosity.Default); found = TestScene.Add<TelemetryComponent>(); });
        Assert.Null(wrapper.GetComponent<TelemetryComponent>());
        var manager = found.manager;
        Assert.Equal((Verbosity.Verbose, Verbosity.Default), (manager.EventVerbosityBar, manager.LoggingVerbosityBar));
        Assert.Equal(manager.sessionId, wrapper.SessionId);
        Assert.Same(manager.DataCache, wrapper.DataCache);

        PlayerPrefs.DeleteKey("TELEMETRY_LOG_VERBOSITY");
        // With the key deleted, setting Default stores nothing. Setting Verbose writes the pref
        // and also raises the manager's logging bar.
        wrapper.logVerbosity = Verbosity.Default;
        Assert.False(PlayerPrefs.HasKey("TELEMETRY_LOG_VERBOSITY"));
        wrapper.logVerbosity = Verbosity.Verbose;
        Assert.Equal((int)Verbosity.Verbose, PlayerPrefs.GetInt("TELEMETRY_LOG_VERBOSITY", -1));
        Assert.Equal(Verbosity.Verbose, manager.LoggingVerbosityBar);

        // The event bar is Verbose, so the verbose Ping is sent. The queued Pong fires on the
        // first frame it is asked.
        wrapper.Send(new CustomEvent("Ping", Data(), Verbosity.Verbose));
        wrapper.AddToQueue(new Queued("Pong", n => true, false));
        EngineHost.Step();
        Assert.Equal(new[] { "/events/ping", "/events/pong" }, c.Wait(2).Select(r => r.path).OrderBy(p => p));
    }

    [Fact]
    public void ManagerSendsByVerbosityToEveryEndpointAndAsksTheQueueEachFrame()
    {
        using var c = new Collector();
        var wrapper = Boot(c.Url);
        // Endpoint "a" has no bucket, which is reported as "unset". Quiet, at Verbose, falls below
        // the default bar and is expected to go nowhere, while Loud goes to both endpoints.
        var manager = new TelemetryManager(new Endpoint_ProdPipeline("a", null), new Endpoint_ProdPipeline("b", "b7"));
        manager.Send(new CustomEvent("Quiet", Data(), Verbosity.Verbose));
        manager.Send(new CustomEvent("Loud", Data()));
        var sent = c.Wait(2);
        Assert.All(sent, r => Assert.Equal("/events/loud", r.path));
        Assert.Equal(new[] { "a unset", "b b7" }, sent.Select(r => $"{r.body["environment"]} {r.body["game_bucket"]}").OrderBy(s => s));

        var kept = new Queued("Kept", n => n == 2 || n == 4, true);
        var dropped = new Queued("Dropped", n => n == 2, false);
        wrapper.AddToQueue(kept);
        wrapper.AddToQueue(dropped);
        // Over six frames, kept is asked every frame and fires on frames 2 and 4, staying queued.
        // Dropped is removed after firing on frame 2, so it was asked only twice.
        for (int i = 0; i < 6; i++) EngineHost.Step();
        Assert.Equal((6, 2), (kept.asked, dropped.asked));
        // Skip(2) drops the two Loud posts, which had already arrived before the queue was used.
        Assert.Equal(new[] { "/events/dropped", "/events/kept", "/events/kept" }, c.Wait(5).Skip(2).Select(r => r.path).OrderBy(p => p));

        // A trailing "_" plus GUID is removed; names without one come back unchanged.
        Assert.Equal("ash", TelemetryManager.RemoveRedundantGuidFromPlayerName("ash_" + Guid.NewGuid()));
        Assert.Equal("misty-2", TelemetryManager.RemoveRedundantGuidFromPlayerName("misty-2"));
    }

    [Fact]
    public void ProdPipelinePostsTheEventInUrlAndSnakeCaseAndVoidPostsNothing()
    {
        using var c = new Collector();
        var wrapper = Boot(c.Url);
        wrapper.Send(new CustomEvent("Deck_SavedNow", Data(("deckName", "Fire"), ("cardCount", 40))));
        var r = c.Wait(1).Single();
        // "Deck_SavedNow" becomes the path segment deck-saved-now, and data keys are converted to
        // snake_case.
        Assert.Equal(("/events/deck-saved-now", "application/json; charset=utf-8"), (r.path, r.type));
        Assert.Equal(("qa", "unset", "01"), ((string)r.body["environment"], (string)r.body["game_bucket"], (string)r.body["version"]));
        var e = r.body["events"].Single();
        // The original event name is added to the data under "name".
        Assert.True(JToken.DeepEquals(new JObject { ["deck_name"] = "Fire", ["card_count"] = 40, ["name"] = "Deck_SavedNow" }, e["data"]), e.ToString());
        Assert.True(Guid.TryParse((string)e["event_uuid"], out _));
        Assert.InRange(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - (long)e["event_timestamp"], 0, 60000);

        wrapper = Boot(null);
        wrapper.Send(new CustomEvent("Ping", Data()));
        // With no URL the void endpoint is used, so after 50 frames the collector still holds only
        // the first request.
        EngineHost.StepUntil(() => false, 50);
        Assert.Single(c.got);
        Assert.True(new Endpoint_Void().SendEvent("Ping", Data()).IsCompletedSuccessfully);
    }

    [Fact]
    public void EventsCarryTheMatchTheFramesAndTheInspectedCard()
    {
        using var c = new Collector();
        var wrapper = Boot(c.Url);
        NetworkMatchController.currentMatch = new NetworkMatchController.MatchInfo { matchID = "m1", players = {
            new NetworkMatchController.PlayerInfo { playerName = "ash_" + Guid.NewGuid(), playerId = "p1" },
            new NetworkMatchController.PlayerInfo { playerName = "gary", playerId = "p2" } } };
        // Not being player 1 makes the second player, gary/p2, the local player and ash the
        // opponent, with the GUID stripped from ash's name.
        NetworkMatchController.isPlayer1 = false;
        NetworkMatchController.gameplayType = GameplayType.RANKED;
        NetworkMatchController.gameMode = GameMode.Standard;
        var ranked = new MatchEndEvent(true).Data;
        // Ranked uses the GameMode name. A true result names the local player as winner, and an
        // empty cache gives the placeholder deck name.
        Assert.Equal(("Standard", "gary", "no_deck_name_cached"), (ranked["game_mode"], ranked["winner"], ranked["deck_name"]));
        wrapper.DataCache["deck_name"] = "Fire";
        // In kiosk play, game_mode carries the lobby code instead. A false result makes the
        // opponent the winner, and the deck name comes from DataCache.
        NetworkMatchController.gameplayType = GameplayType.KIOSK;
        NetworkMatchController.lobbyCode = "L42";
        wrapper.Send(new MatchEndEvent(false));
        var end = c.Wait(1)[0];
        Assert.Equal("/events/match-end", end.path);
        Assert.True(JToken.DeepEquals(new JObject { ["player_name"] = "gary", ["opponent_name"] = "ash", ["player_id"] = "p2", ["opponent_id"] = "p1", ["match_id"] = "m1",
            ["gameplay_type"] = (int)GameplayType.KIOSK, ["game_mode"] = "L42", ["winner"] = "ash", ["deck_name"] = "Fire", ["name"] = "match-end" }, end.body["events"][0]["data"]), end.body.ToString());

        var renderer = TestScene.Add<MeshRenderer>();
        wrapper.AddToQueue(new CardInspectedEvent("Pikachu", "cards_base", CardInspectedEvent.FromLocation.AddCardOverlay, renderer));
        // Four 0.5 s frames with the renderer enabled add up to 2.0 s. The frame after the
        // renderer is disabled sends the event without adding to that time.
        for (int i = 0; i < 4; i++) EngineHost.Step(0.5f);
        renderer.enabled = false;
        EngineHost.Step(0.5f);
        var inspected = c.Wait(2)[1].body["events"][0]["data"];
        Assert.Equal(("Pikachu", "cards_base", "AddCardOverlay", 2.0), ((string)inspected["card_name"], (string)inspected["asset_bundle_name"], (string)inspected["from_location"], (double)inspected["time_inspected"]));

        var heartbeat = new PerformanceHeartbeatEvent(0.25f);
        wrapper.AddToQueue(heartbeat);
        // The heartbeat interval is 0.25 s, so three 0.1 s frames produce a beat with frame_count
        // 3 and an average of 0.1.
        for (int i = 0; i < 3; i++) EngineHost.Step(0.1f);
        c.Wait(3);
        // After the scene change, the next frame sends a one-frame beat still labelled "Main".
        EngineHost.SetActiveScene("Match");
        EngineHost.Step(0.1f);
        var beats = c.Wait(4).Skip(2).Select(r => r.body["events"][0]["data"]).ToList();
        Assert.Equal(new[] { (3, "Main"), (1, "Main") }, beats.Select(d => ((int)d["frame_count"], (string)d["scene"])));
        Assert.Equal(0.1, (double)beats[0]["frame_time_average"], 3);
        Assert.True((double)beats[0]["ram_allocated_mb_platform"] > 0);
        var copy = heartbeat.GetCachableVersion();
        // The cachable copy is a plain CustomEvent with the same name and the same seven data
        // values.
        Assert.True(copy is CustomEvent && copy.Name == heartbeat.Name && copy.Data.Count == 7 && copy.Data.All(p => Equals(p.Value, heartbeat.Data[p.Key])));
    }

    [Fact]
    public void NewRelicPostsStartUpQueueAndPostsWithTheKeyUntilDestroyed()
    {
        using var c = new Collector();
        TestScene.Reset();
        var relic = TestScene.Add<NewRelicManager>();
        EngineHost.SetField(relic, "key", "K1");
        EngineHost.SetField(relic, "uri", c.Url + "v1/events");
        InsightsEvent.CARRIER_NAME = "stale";
        // Key and URI are set privately before Initialize. The StartUp post is expected to be
        // recorded already when Initialize returns, with the stale carrier name reset to "".
        TestScene.Initialize(relic);
        var startUp = c.got.Single();
        Assert.Equal(("/v1/events", "K1", "StartUp", "SES", ""), (startUp.path, startUp.key, (string)startUp.body[0]["name"], (string)startUp.body[0]["eventType"], (string)startUp.body[0]["carrierName"]));
        Assert.Equal(Application.platform.ToString(), startUp.body[0]["platform"]);

        InsightsEvent.CARRIER_NAME = "stale";
        // One 200 step leaves the carrier name untouched, and a second 200 step refreshes it.
        EngineHost.Step(200);
        Assert.Equal("stale", InsightsEvent.CARRIER_NAME);
        EngineHost.Step(200);
        Assert.Equal("", InsightsEvent.CARRIER_NAME);

        relic.AddToPostQueue(new InsightsEvent("Low"));
        // Priority 2 puts High ahead of Low within the single batched post body.
        relic.AddToPostQueue(new InsightsEvent("High"), 2);
        relic.StartCoroutine(relic.SendPostQueueYield());
        Assert.Equal(new[] { "High", "Low" }, c.Wait(2)[1].body.Select(e => (string)e["eventType"]));

        var done = new OnDone();
        // A 500 reply still completes the callback, with responseCode 500 and isSuccess false.
        c.status = 500;
        relic.Post(new InsightsEvent("Click"), done);
        Assert.True(EngineHost.StepUntil(() => done.worker != null, 5000));
        Assert.Equal((500L, false), (done.worker.responseCode, done.worker.isSuccess));
        Assert.Null(c.Wait(3)[2].body[0]["appVersion"]);

        // Destroying the object clears ApiInitialized, so later posts send nothing and the count
        // stays at 3.
        UnityEngine.Object.Destroy(relic.gameObject);
        EngineHost.Step();
        Assert.False(relic.ApiInitialized);
        relic.Post(new InsightsEvent("Late"));
        EngineHost.StepUntil(() => false, 50);
        Assert.Equal(3, c.got.Count);
    }
}
