/*
 * Open and Close set IsOpen and show or hide the GameObject immediately, with no animation.
 */
using UnityEngine;

public class CustomAnimation : MonoBehaviour
{
    public bool IsOpen { get; private set; }

    public void Open()
    {
        IsOpen = true;
        gameObject.SetActive(true);
    }

    public void Close()
    {
        IsOpen = false;
        gameObject.SetActive(false);
    }
}
