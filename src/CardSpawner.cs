using UnityEngine;

// Makes the card objects of a screen from its card prefab.
public class CardSpawner : MonoBehaviour
{
    [SerializeField] private Card3D cardPrefab;

    public Card3D Spawn(Transform parent)
    {
        return Instantiate(cardPrefab, parent);
    }
}
