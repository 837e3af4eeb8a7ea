using UnityEngine;

/// <summary>
/// One screen of the main menu hub.
/// </summary>
public class HUBScreenController : MonoBehaviour
{
    public enum ScreenToReopen
    {
        None,
        Play,
        Decks,
    }

    public ScreenToReopen screenToReopen;

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
