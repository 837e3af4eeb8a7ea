using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Collections;
using DebugData;
using Framework;
using UnityEngine.Events;
using MatchLogic;
using _Rainier.Scripts.Localization;

public class RainierManager : ManagerSingleton<RainierManager>

{
    public override List<Type> Dependencies
    {
        get { return new List<Type>() {typeof(LocalizationConfigManager)}; }
    }

    //Reference to screen providing matches to player
    [field : SerializeField]
    public CardSpawner cardSpawner { get; private set;}

    //Interaction logic
    [field : SerializeField]
    public InteractionManager interaction { get; private set;}

    //messages for players from the server
    public static Queue<ServerModalMessage> ServerMessageQueue = new Queue<ServerModalMessage>();

    [field : SerializeField]
    public ModalDrawerBuilder genericModalDrawer { get; private set;}
    [field : SerializeField]
    public ModalDrawerBuilder genericModalPopup { get; private set;}
    public ModalDrawerBuilder GetModalBuilderForOrientation(ScreenOrientation orientation)
    {
        // Both landscape orientations get the popup; every other orientation gets the drawer.
        return orientation != ScreenOrientation.LandscapeLeft && orientation != ScreenOrientation.LandscapeRight
            ? genericModalDrawer
            : genericModalPopup;
    }

    //Higher level/global message bar
    [field : SerializeField]
    public CentralMessageBar globalMessageBar{ get; private set;}
    

    //our cached values

    public float _width {get; private set;}
    public float _height{get; private set;}
    public float _x{get; private set;}
    public float _y{get; private set;}
    public bool _modifiedCamViewport{get; private set;}

    public MainMenuController _mainMenuController { get; set;}
    [field : SerializeField]
    public PopupButtonController _popupButtonController{ get; private set;}

    [field : SerializeField]
    public ClickBlocker popupBlocker{ get; private set;}

    [field : SerializeField]
    public Canvas poorConnection{ get; private set;}

    //Debug Commands

    public class NumberWheelTestCommand : DebugCommandDefinition
    {
        public NumberWheelTestCommand() : base("ShowNumberWheel")
        { }

        protected override string LayoverPathFormat
        {
            get
            {
                return "Debug MatchCommands/UI/NumberWheel/{0}";
            }
        }

        private static DebugCommandDefinition.ParamDefinition WheelValueParam = new ParamDefinition(
            "MaxVal",
            ParamDefinition.Constraints.ForSlider(new Vector2(1, 100), true));

        private static float FallbackWheelValue = 10;

        public override IEnumerable<ParamDefinition> Parameters
        {
            get
            {
                yield return WheelValueParam;
            }
        }

        protected override ResultCode RunCommand()
        {
            if (!RainierManager.instance || !RainierManager.instance.genericModalDrawer)
            {
                return ResultCode.FAILURE_INVALID_CONTEXT;
            }

            var drawerSetup = new ModalDrawerSetupData(
                "Sample Number Wheel",
                new BottomButtonSetup(inUse: false, "global_close", true, fallbackTextOverride: null),
                new AuxiliaryButtonSetup(inUse: false, null, null),
                ModalElementContainer.BlockerState.CLOSE,
                UIDrawer.ModalDrawerHeaderType.DEFAULT);

            // Falls back to 10 when the slider value is not set; the wheel runs from 0 to the
            // rounded value, so 10.4 gives 0 to 10.
            var wheelValue = GetOptFloat(WheelValueParam) ?? FallbackWheelValue;

            ManagerSingleton<RainierManager>.instance.genericModalDrawer.SetupModalDrawer(drawerSetup, new List<ModalDrawerOption.ModalOptionSetupData>()
            {
                new InfiniteWheelModalOption.InfiniteWheelSetupData(0, Mathf.RoundToInt(wheelValue),
                wheelIndex =>
                {
                    Debug.Log($"Index {wheelIndex} selected!");
                })
            });

            return ResultCode.SUCCESS;
        }
    }

    /// <summary>
    /// Function to be called when we need to display a rate limit or error message to the user
    /// </summary>
    public void DisplayMessage(string titleLocID, string messageLocID, UnityAction OnClose = null)
    {
        var closeEvent = new Button.ButtonClickedEvent();
        // A null OnClose is still added as a listener, but the event is only attached when OnClose
        // is non-null.
        closeEvent.AddListener(OnClose);

        var popupSetup = new ModalPopupSetupData(titleLocID, null, new List<BottomButtonSetup>()
        {
            new BottomButtonSetup(inUse: true, "global_ok", true, OnClose!=null ? closeEvent : null)
        }, new AuxiliaryButtonSetup(inUse: false, null, null), ModalElementContainer.BlockerState.BLOCK, CommonPopupSettings.PopupWidth, Vector2.zero, ModalPopupSetupData.PositionMode.ANCHORED_POS, null, null, false);

        var optionsSetup = new List<ModalDrawerOption.ModalOptionSetupData>()
        {
            new SimpleMessageModalOption.SimpleMessageSetupData(messageLocID, SimpleMessageModalOption.SimpleMessageSetupData.MessageValueType.LocId)
        };

        genericModalPopup.SetupModalDrawer(popupSetup, optionsSetup);
    }

    /// <summary>
    /// Testing function to verify that server messages are functioning correctly.
    /// Any messages enqueued here are given the same priority as ordinary server messages, so they'll appear at the end of the queue.
    /// </summary>
    void TestServerMessages()
    {
        ServerMessageQueue.Enqueue(new ServerModalMessage(
            "Long Message Test",
            new List<ServerModalEntry>()
            {
                new ServerModalEntry(ServerModalEntryType.LONG_TEXT, 
                    "a\nb\nc\nd\ne\n" +
                    "<align=\"center\">Centered Text\nThis is centered!</align>\n" +
                    "<align=\"right\">This is right aligned!</align>\n" +
                    "\n\n\n" +
                    "There's some padding above this line."),
            })
        );
        ServerMessageQueue.Enqueue(new ServerModalMessage(
            "Short Message Test",
            new List<ServerModalEntry>()
            {
                new ServerModalEntry(ServerModalEntryType.SHORT_TEXT,
                    "Just a quick little message.")

            })
        );
        ServerMessageQueue.Enqueue(new ServerModalMessage(
            "Banner Image Test",
            new List<ServerModalEntry>()
            {
                new ServerModalEntry(ServerModalEntryType.SHORT_TEXT,"Check out this card!\nI think it's pretty neat."),
                new ServerModalEntry(ServerModalEntryType.BANNER_IMAGE, "sm9_en_001_t")
            })
        );
    }

    protected override void Awake()
    {
        base.Awake();

        // The frame rate can be overridden through the TestFps preference; it defaults to 60.
        Application.targetFrameRate = PlayerPrefs.GetInt("TestFps", 60);
        Input.multiTouchEnabled = false;
        // The camera viewport cache starts as the full screen at the origin, with no modification.
        _width = 1f;
        _height = 1f;
        _x = 0;
        _y = 0;

        _modifiedCamViewport = false;
        StartCoroutine(CheckForServerModalMessages());
        StartCoroutine(AddDebugOptions());
    }

    public override void CleanUp()
    {
        base.CleanUp();

        // Each builder is closed only if it and its drawer exist and the drawer is open.
        if(genericModalDrawer && genericModalDrawer.Drawer && !genericModalDrawer.Drawer.IsClosed)
            genericModalDrawer.SnapCloseDrawer();

        if (genericModalPopup && genericModalPopup.Drawer && !genericModalPopup.Drawer.IsClosed)
            genericModalPopup.SnapCloseDrawer();
    }

    /// <summary>
    /// Only waits for DebugManager to exist; it adds nothing after that.
    /// </summary>
    IEnumerator AddDebugOptions()
    {
        //wait until debug ui manager is initialized so we can add additional layouts 
        while (!DebugManager.instance)
            yield return null;
    }

    IEnumerator CheckForServerModalMessages()
    {
        var check_delay = new WaitForSeconds(1);

        while (true)
        {
            // Shows at most one queued message per second, and only while the drawer is closed, so
            // messages never stack. The queue is static and outlives this instance.
            if (ServerMessageQueue.Count > 0 && genericModalDrawer.Drawer.IsClosed)
            {
                genericModalDrawer.PopulateFromServerMessage(ServerMessageQueue.Dequeue());
            }
            yield return check_delay;
        }
    }


    private HUBScreenController.ScreenToReopen lastOpenedScreen;

    /// <summary>
    /// Used throughout the app where we want to store the last opened nav screen to reopen later
    /// </summary>
    public void SetLastOpenedScreen()
    {
        if (_mainMenuController && _mainMenuController.navigation)
        {
            lastOpenedScreen = _mainMenuController.navigation.currentScreen.screenToReopen;
        }
    }

    /// <summary>
    /// Used as a generic function to reopen a nav screen after it was saved via the function above
    /// </summary>
    public IEnumerator ShowLastOpenedScreen()
    {
        // Nothing happens if no screen was saved.
        if (lastOpenedScreen != HUBScreenController.ScreenToReopen.None)
        {
            //Only attempt to navigate if we are in the HUB
            while (_mainMenuController == null || !_mainMenuController.isInitialized)
            {
                yield return null;
            }

            //Wait for blockers to clear so we don't have a z-order issue when navigating
            while (OverlayManager.instance.HasBlocker())
            {
                yield return null;
            }

            //Attempt to wait for the HUBNavController to be done navigating to another screen before opening up
            while (_mainMenuController.navBusy)
            {
                yield return null;
            }

            _mainMenuController.OpenPreviousScreen(lastOpenedScreen);
            // After reopening, the saved screen resets to Play, not None, so a later call reopens
            // Play.
            lastOpenedScreen = HUBScreenController.ScreenToReopen.Play;

            // Returns only once the navigation started above has settled.
            while (_mainMenuController.navBusy)
            {
                yield return null;
            }
        }
    }
}
