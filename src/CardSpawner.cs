using UnityEngine;

// Makes the card objects of a screen from its card prefab.
public class CardSpawner : MonoBehaviour
{
}
