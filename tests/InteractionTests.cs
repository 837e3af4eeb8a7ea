/*
 * Checks the input layer end to end using simulated mouse and touch input. It covers how clicks
 * and touches are read, how InteractionManager sends pointer events to cards on the table and on
 * the UI only in match scenes, how a down-up button decides on a click, and how the back button
 * moves. Card owners are proxies that log each callback, so a test asserts on the exact sequence
 * of calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static InputManager;
using static TestScene;
using static UnityEngine.EngineHost;

public class InteractionTests
{
    // Records the owner's callbacks; "!" marks alt presses.
    public class Owner : DispatchProxy
    {
        public List<string> calls = new List<string>();
        /// <summary>
        /// The third argument is treated as the alt flag; when it is true, the logged name gets
        /// "!".
        /// </summary>
        protected override object Invoke(MethodInfo m, object[] a) { calls.Add(m.Name + (a.Length > 2 && a[2] is true ? "!" : "")); return null; }
    }

    static CardInteractions Card(GameObject go, out List<string> calls)
    {
        var owner = DispatchProxy.Create<ICardOwner, Owner>();
        // The proxy is cast back to Owner to reach its call list.
        calls = ((Owner)(object)owner).calls;
        go.AddComponent<Card3D>().owner = owner;
        var ci = go.AddComponent<CardInteractions>();
        SetField(ci, "card", go.GetComponent<Card3D>());
        return ci;
    }

    /// <summary>
    /// Each call holds the given mouse state for n frames; StepUntil with a condition that is never
    /// met just runs the frames.
    /// </summary>
    static void Frame(float x, float y, bool left = false, bool right = false, int n = 1)
    {
        SetMousePosition(new Vector2(x, y));
        SetMouseButton(0, left);
        SetMouseButton(1, right);
        StepUntil(() => false, n);
    }

    public class Clicker : InteractableButton
    {
        public int clicks;
        public override void OnClick() => clicks++;
    }

    /// <summary>
    /// A touch on the x axis only, in the given phase.
    /// </summary>
    static Touch T(float x, TouchPhase p) => new Touch { position = new Vector2(x, 0), phase = p };

    [Fact]
    public void InputReadsFirstTouchOverMouse()
    {
        Reset();
        Frame(3, 4, left: true);
        Assert.True(IsClickBegin() && IsClickHeld());
        Assert.Equal(new Vector3(3, 4, 0), ClickPosition());
        var phases = new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Canceled, TouchPhase.Ended };
        // A first touch in each phase plus a second touch at x 6; the first touch decides begin,
        // held and up, whatever the mouse is doing.
        var seen = phases.Select(p => { SetTouches(T(0, p), T(6, TouchPhase.Began)); Frame(3, 4, left: p == TouchPhase.Ended); return (IsClickBegin(), IsClickHeld(), IsClickUp()); });
        Assert.Equal(new[] { (true, true, false), (false, true, false), (false, true, false), (false, false, true) }, seen.ToArray());
        // The two touches sit at x 0 and x 6, so they are 6 apart.
        Assert.Equal(6, GetTouchPairDist());
    }

    [Fact]
    public void InteractionSendsPointerEventsToCardsInMatchScenes()
    {
        Reset();
        // A layer named CardTable is created so the collider can be placed on a card layer.
        int table = AddLayer("CardTable");
        InteractionManager im = null;
        List<string> calls = null, ui = null;
        GameObject col = null;
        Build(() =>
        {
            var cam = Add<Camera>();
            cam.gameObject.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 0, -10);
            Add<EventSystem>().gameObject.AddComponent<ExposedInputModule>();
            SetField(im = Add<InteractionManager>(), "targetCamera", cam);
            SetField(im, "maxRaycastDistance", 100f);
            col = new GameObject("collider") { layer = table };
            col.AddComponent<BoxCollider>().size = new Vector3(1000, 100, 1);
            SetField(col.AddComponent<CardInteractionRouter>(), "cardInteractions", Card(new GameObject("card"), out calls));
            var img = new GameObject("image", typeof(RectTransform));
            img.transform.SetParent(Add<Canvas>().transform);
            img.transform.position = new Vector3(300, 0, 0);
            img.AddComponent<Image>();
            Card(img, out ui);
        });
        Frame(10, 10, n: 2);
        // The manager stays disabled until a match scene is active.
        Assert.False(im.enabled);
        SetActiveScene("Match");
        Assert.True(im.enabled);
        // Both a tap and a long press end with release before tapped.
        Frame(10, 10); Frame(10, 10, left: true); Frame(11, 10, left: true); // enter, down, a 1-pixel move is no drag
        Frame(20, 10, left: true, right: true); Frame(20, 10, right: true); // drag, right ignored while left is held
        Frame(20, 10, left: true); Frame(20, 10); // tap
        Frame(20, 10, left: true, n: 40); Frame(20, 10); // long press
        // A right-button tap reports the same callbacks with the alt flag set.
        Frame(20, 10, right: true); Frame(20, 10); Frame(500, 500); // alt tap, exit
        Assert.Equal(new[] { "OnEnter", "OnCardPressed", "OnCardDragged", "OnCardRelease", "OnCardPressed", "OnCardRelease", "OnCardTapped",
            "OnCardPressed", "OnCardLongPress", "OnCardRelease", "OnCardPressed!", "OnCardRelease!", "OnCardTapped!", "OnExit" }, calls);
        // The UI card is hit even though the wide table collider also lies under this point.
        Frame(300, 0); Frame(300, 0, left: true); // the UI card is nearer than the table card behind it
        // Losing focus in the middle of a hold does not cancel the tap.
        SetFocus(false);
        Frame(300, 0, left: true, n: 3); Frame(300, 0);
        Assert.Equal(new[] { "OnEnter", "OnCardPressed", "OnCardRelease", "OnCardTapped" }, ui);
        col.layer = 0; // off the card layers
        Frame(10, 10);
        // On layer 0 the collider gets no more callbacks, so the count stays at 14.
        Assert.Equal(14, calls.Count);
        var es = EventSystem.current.gameObject; // leaving the match disables; a new one adds the pointer provider
        Object.Destroy(es.GetComponent<ExposedInputModule>());
        es.AddComponent<StandaloneInputModule>();
        SetActiveScene("Menu"); Frame(0, 0);
        Assert.False(im.enabled);
        SetActiveScene("Match2"); Frame(0, 0);
        // Entering another match scene re-enables the manager and adds ExposedInputModule back
        // next to the new input module.
        Assert.True(im.enabled && es.GetComponent<ExposedInputModule>());
    }

    [Fact]
    public void DownUpButtonClicksOnlyForAPressThatBeganOnIt()
    {
        Reset();
        Clicker button = null;
        Build(() =>
        {
            var cam = Add<Camera>();
            Add<EventSystem>().gameObject.AddComponent<ExposedInputModule>();
            SetField(Add<InteractionManager>(), "targetCamera", cam);
            var img = new GameObject("button", typeof(RectTransform));
            img.transform.SetParent(Add<Canvas>().transform);
            img.AddComponent<Image>();
            button = img.AddComponent<Clicker>();
            button.clickOn = InteractableButton.ClickState.OnDownUp;
        });
        SetActiveScene("Match");
        Frame(0, 0); Frame(0, 0, left: true); Frame(0, 0); // pressed and released on the button
        Assert.Equal(1, button.clicks);
        // A press that began elsewhere does not click, even when it is released on the button.
        Frame(500, 500); Frame(500, 500, left: true); Frame(0, 0, left: true); Frame(0, 0); // pressed elsewhere, released on it
        Assert.Equal(1, button.clicks);
    }

    [Fact]
    public void BackButtonMovesOverTheShareLeft()
    {
        Reset();
        var mover = new GameObject("back", typeof(RectTransform)).AddComponent<BackButtonMover>();
        var rect = (RectTransform)mover.transform;
        mover.Raise();
        StepUntil(() => false, 15);
        // Raise reaches y 200 within 15 frames.
        Assert.Equal(200, rect.anchoredPosition.y, 0.5f);
        mover.Lower();
        int frames = 0;
        Assert.True(StepUntil(() => { frames++; return rect.anchoredPosition.y == 0; }, 100));
        // Lowering takes 15 to 17 frames to reach exactly 0.
        Assert.InRange(frames, 15, 17);
        mover.Raise();
        StepUntil(() => false, 40);
        // Raising again settles at 400 within 40 frames.
        Assert.Equal(400, rect.anchoredPosition.y);
    }
}
