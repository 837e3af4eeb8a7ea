using UnityEngine;

/// <summary>
/// Makes the card objects of a screen from its card prefab.
/// </summary>
public class CardSpawner : MonoBehaviour
{
}
