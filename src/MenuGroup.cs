/*
 * Tracks whether the group is open and mirrors that in its GameObject's active state.
 */
using UnityEngine;

public class MenuGroup : MonoBehaviour
{
    public bool IsOpen { get; private set; }

    public void Open()
    {
        IsOpen = true;
        gameObject.SetActive(true);
    }

    public void Close(bool force = false)
    {
        IsOpen = false;
        gameObject.SetActive(false);
    }
}
