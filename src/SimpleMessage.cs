/*
 * A reusable message box. OpenNewMessage fills the header, the body and up to two buttons, then
 * shows the object; Close hides it. Each text is either shown as given or looked up as a
 * localization id, depending on useLocIds.
 */
using LANNOLIX.Localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SimpleMessage : MonoBehaviour
{
    [SerializeField] private LocText header;
    [SerializeField] private LocText body;
    [SerializeField] private Button confirmButton;
    [SerializeField] private LocText confirmLabel;
    [SerializeField] private Button cancelButton;
    [SerializeField] private LocText cancelLabel;

    public bool IsOpen { get; private set; }

    public void OpenNewMessage(string headerText, string bodyText, string confirmText, UnityAction onConfirm)
    {
        // There is no cancel text, so the cancel button is hidden; the texts are used as given.
        OpenNewMessage(headerText, bodyText, null, confirmText, onConfirm, Close, false);
    }

    public void OpenNewMessage(string headerText, string bodyText, string cancelText, string confirmText, UnityAction onConfirm, UnityAction onCancel, bool useLocIds)
    {
        SetLabel(header, headerText, useLocIds);
        SetLabel(body, bodyText, useLocIds);
        SetButton(confirmButton, confirmLabel, confirmText, onConfirm, useLocIds);
        SetButton(cancelButton, cancelLabel, cancelText, onCancel, useLocIds);
        IsOpen = true;
        gameObject.SetActive(true);
    }

    public void Close()
    {
        IsOpen = false;
        gameObject.SetActive(false);
    }

    private static void SetButton(Button button, LocText label, string text, UnityAction onClick, bool useLocIds)
    {
        if (!button) return;
        // A null text hides the button, which is how a one-button message is made.
        button.gameObject.SetActive(text != null);
        // The same buttons are reused for every message, so old listeners must go. A confirm click
        // runs only onConfirm, so the box stays open unless that callback closes it.
        button.onClick.RemoveAllListeners();
        if (onClick != null) button.onClick.AddListener(onClick);
        SetLabel(label, text, useLocIds);
    }

    private static void SetLabel(LocText label, string text, bool useLocIds)
    {
        // A missing label or a null text leaves the label's previous text in place.
        if (!label || text == null) return;
        if (useLocIds) label.SetTextByID(text);
        else label.SetText(text);
    }
}
