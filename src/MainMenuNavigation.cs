/*
 * Finds the hub screen for a reopen key and moves to it: close the current one, wait
 * transitionSeconds, then open the new one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves between the hub screens, one transition at a time.
/// </summary>
public class MainMenuNavigation : MonoBehaviour
{
    [SerializeField] private List<HUBScreenController> screens = new List<HUBScreenController>();
    [SerializeField] private float transitionSeconds = 0.25f;

    public HUBScreenController currentScreen { get; private set; }

    public bool busy { get; private set; }

    public void OpenScreen(HUBScreenController.ScreenToReopen screenToOpen)
    {
        var screen = screens.Find(s => s.screenToReopen == screenToOpen);
        // Requests made during a transition, or for a key with no listed screen, are ignored, not
        // queued.
        if (screen && !busy)
            StartCoroutine(Navigate(screen));
    }

    private IEnumerator Navigate(HUBScreenController screen)
    {
        busy = true;
        if (currentScreen)
            currentScreen.Close();
        yield return new WaitForSeconds(transitionSeconds);
        screen.Open();
        currentScreen = screen;
        busy = false;
    }
}
