/*
 * Turns legacy Input polling into click queries: the first touch, whenever one exists, replaces
 * the left mouse button, while right-click queries read only the mouse.
 */
using LANNOLIX.Utils;
using UnityEngine;

public static class InputManager
{
    public static bool IsClickBegin()
    {
        // While any touch exists the mouse is ignored, so a touch not in Began returns false even
        // if the mouse was pressed.
        if(Input.touchCount>0)
        {
            Touch currentTouch = Input.GetTouch(0);
            if (currentTouch.phase == TouchPhase.Began)
            {
                return true;
            }
        }
        else
        {
            if(Input.GetMouseButtonDown(0))
            {
                return true;
            }
        }

        return false;
    }

    public static bool IsClickHeld()
    {
        if (Input.touchCount > 0)
        {
            Touch currentTouch = Input.GetTouch(0);
            // Every phase except Ended counts as held, including Began, Moved, Stationary and
            // Canceled.
            if (currentTouch.phase != TouchPhase.Ended)
            {
                return true;
            }
        }
        else
        {
            if(Input.GetMouseButton(0))
            {
                return true;
            }
        }

        return false;
    }

    public static bool IsClickUp()
    {
        if (Input.touchCount > 0)
        {
            Touch currentTouch = Input.GetTouch(0);
            // Only Ended reports a release, so a touch that finishes as Canceled never does.
            if (currentTouch.phase == TouchPhase.Ended)
            {
                return true;
            }
        }
        else
        {
            if(Input.GetMouseButtonUp(0))
            {
                return true;
            }
        }

        return false;
    }

    public static bool IsRightClickBegin()
    {
        if(Input.GetMouseButtonDown(1))
            return true;
        return false;
    }

    public static bool IsRightClickHeld()
    {
        if(Input.GetMouseButton(1))
            return true;
        return false;    
    }

    public static bool IsRightClickUp()
    {
        if(Input.GetMouseButtonUp(1))
            return true;
        return false;
    }

    public static Vector3 ClickPosition()
    {
        return Input.mousePosition;
    }

    public static float GetTouchPairDist()
    {
        Vector3 pos1, pos2;

        // Needs at least two touches, since GetTouch throws otherwise; touches at (0,0) and (3,4)
        // give a distance of 5.
        pos1 = Input.GetTouch(0).position;
        pos2 = Input.GetTouch(1).position;

        return Vector3.Distance(pos1,pos2);
    }
}
