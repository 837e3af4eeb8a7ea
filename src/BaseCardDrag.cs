/*
 * Card drag base class holding only the allowed-direction enum, whose sole value is None.
 */
using UnityEngine;

public abstract class BaseCardDrag : MonoBehaviour
{
    public enum AllowedDragDirection
    {
        None
    }
}
