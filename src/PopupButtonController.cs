using LANNOLIX.Localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The button of the global popup: its label and what it does.
public class PopupButtonController : MonoBehaviour
{
    [SerializeField] private Button button;
    [SerializeField] private LocText label;

    public void Show(string labelLocId, UnityAction onClick)
    {
        label.SetTextByID(labelLocId);
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(onClick);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
