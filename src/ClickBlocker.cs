using UnityEngine;

/// <summary>
/// Blocks clicks behind popups.
/// </summary>
public class ClickBlocker : MonoBehaviour
{
}
