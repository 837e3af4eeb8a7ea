/*
 * A drawer that opens and closes instantly by toggling its object. IsClosed is true until Open is
 * first called.
 */
using UnityEngine;

public class UIDrawer : MonoBehaviour
{
    public enum ModalDrawerHeaderType
    {
        DEFAULT
    }

    private bool isOpen;

    public bool IsClosed => !isOpen;

    public void Open()
    {
        isOpen = true;
        gameObject.SetActive(true);
    }

    public void SnapClose()
    {
        isOpen = false;
        gameObject.SetActive(false);
    }
}
