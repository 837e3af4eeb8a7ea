/*
 * Scriptable settings asset holding only a board effects mode enum, whose sole value is
 * Persistent.
 */
using UnityEngine;

public class BoardFXSettings : ScriptableObject
{
    public enum BoardFXMode
    {
        Persistent
    }
}
