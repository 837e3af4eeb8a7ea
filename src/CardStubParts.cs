/*
 * HideCount turns every count display off when hide is true, and on otherwise.
 */
using UnityEngine;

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
