using UnityEngine;

/// <summary>
/// A card stub of the deck editor lists.
/// </summary>
public class CardStubParts : MonoBehaviour
{
    [SerializeField] private GameObject[] countDisplays = new GameObject[0];

    public void HideCount(bool hide)
    {
        foreach (GameObject countDisplay in countDisplays)
        {
            countDisplay.SetActive(!hide);
        }
    }
}
