/*
 * Holds the hub's screen controllers and navigation. On Start it registers with RainierManager
 * when one exists and then reports itself initialized. Reopening a screen is delegated to the
 * navigation, and top controller changes are logged with their requester.
 */
using UnityEngine;

/// <summary>
/// The main menu hub: its navigation, top bar and the controllers of its screens.
/// </summary>
public class MainMenuController : MonoBehaviour
{
    public MainMenuNavigation navigation;
    public DeckSelectController deckSelectController;
    public LeagueTowerController leagueTowerController;
    public RankedController rankedController;
    public ShopScreenController shopScreenController;

    [SerializeField] private GameObject topController;

    public bool isInitialized { get; private set; }

    public bool navBusy => navigation.busy;

    private void Start()
    {
        if (RainierManager.instance)
            RainierManager.instance._mainMenuController = this;
        isInitialized = true;
    }

    public void OpenPreviousScreen(HUBScreenController.ScreenToReopen screen)
    {
        navigation.OpenScreen(screen);
    }

    public void SetTopControllerVisible(bool visible, string requester)
    {
        Debug.Log($"Top controller {(visible ? "shown" : "hidden")} by {requester}");
        // A missing top controller only skips the toggle; the log line is still written.
        if (topController)
            topController.SetActive(visible);
    }
}
