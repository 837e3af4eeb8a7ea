using ToolBox.Pools.Attributes;
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class InteractableButton : MonoBehaviour, IInteractable
{
    public enum ClickState
    {
        OnDown,
        OnUp,
        OnDownUp
    }

    /// <summary>
    /// When the state of this button's clicking should be on during the duration of the click
    ///
    /// NOTE: OnDownUp only currently works as intended if there is no dragging
    /// </summary>
    public ClickState clickOn;

    /// <summary>
    /// clickStartedOnButton is set in OnDown and reset in OnUp, so only a press that began on this
    /// button can make it eligible again on enter.
    /// </summary>
    private bool clickStartedOnButton;    // keeps track if the click began on the button of interest, most effective for OnDownUp
    private bool eligibleForClick;        // if all is true, then do an OnClick()

    public bool canInteract
    {
        get
        {
            return gameObject.activeInHierarchy && enabled;
        }
    }

    public RaycastResult LastRaycast { get; set; }

    /// <summary>
    /// OnDown clicks at once; OnUp and OnDownUp only arm the press flags.
    /// </summary>
    public void OnDown(TouchInfo info)
    {
        if (clickOn == ClickState.OnDown)
        {
            OnClick();
        }
        else
        {
            clickStartedOnButton = true;
            eligibleForClick = true;
        }
    }

    public void OnUp(TouchInfo info)
    {
        // OnDownUp clicks only when the pointer is still over the button, or back over it, at
        // release; leaving the button clears eligibility through OnExit.
        if (clickOn == ClickState.OnUp || (clickOn == ClickState.OnDownUp && eligibleForClick))
        {
            OnClick();
        }
        clickStartedOnButton = false;
        eligibleForClick = false;
    }

    public void OnDrag(TouchInfo info)
    {

    }

    public void OnEnter(TouchInfo info)
    {
        if (clickStartedOnButton)
        {
            eligibleForClick = true;
        }
    }

    public void OnExit(TouchInfo info)
    {
        if (clickStartedOnButton)
        {
            eligibleForClick = false;
        }
    }


    public abstract void OnClick();

}
