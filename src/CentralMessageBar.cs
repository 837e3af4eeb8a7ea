using TMPro;
using UnityEngine;

// The global message bar: a text over the background of the side it concerns.
public class CentralMessageBar : MonoBehaviour
{
    [SerializeField] private TMP_Text messageText;
    [SerializeField] private GameObject[] backgrounds = new GameObject[(int)MessageBarBgState.NumStates];

    public void ShowMessage(string message, MessageBarBgState bgState)
    {
        messageText.text = message;
        for (int i = 0; i < backgrounds.Length; i++)
        {
            if (backgrounds[i])
                backgrounds[i].SetActive(i == (int)bgState);
        }
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
