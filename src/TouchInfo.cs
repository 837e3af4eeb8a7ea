/*
 * Carries one pointer event's screen position, the sending InteractionManager and whether the
 * right mouse button produced it.
 */
using UnityEngine;

public struct TouchInfo
{
    public InteractionManager manager;
    public Vector3 touchPosScreen;
    public bool isAltClick;

    public TouchInfo(Vector3 touchPosScreen, InteractionManager manager, bool isAltClick)
    {
        this.touchPosScreen = touchPosScreen;
        this.manager = manager;
        this.isAltClick = isAltClick;
    }
}
