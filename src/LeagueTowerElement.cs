/*
 * Lets implementors expose their GameObject to code that holds only this interface.
 */
using UnityEngine;

public interface LeagueTowerElement
{
    GameObject GetGameObject();
}
