using UnityEngine;

// Blocks clicks behind popups.
public class ClickBlocker : MonoBehaviour
{
}
