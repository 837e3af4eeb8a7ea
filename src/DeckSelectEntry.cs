using UnityEngine;

/// <summary>
/// One deck of a deck selection list.
/// </summary>
public class DeckSelectEntry : MonoBehaviour
{
}
