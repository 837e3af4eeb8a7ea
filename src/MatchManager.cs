/*
 * Exposes the most recently awakened instance statically and clears it only when that instance is
 * destroyed.
 */
using UnityEngine;

public class MatchManager : MonoBehaviour
{
    public static MatchManager instance { get; private set; }

    public ActionTimer actionTimer;

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        if (instance == this) instance = null;
    }
}
