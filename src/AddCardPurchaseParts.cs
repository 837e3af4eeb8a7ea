/*
 * Styles the purchase button: an unowned card gets the unowned text and the error icon, and any
 * other card gets the common text and the default icon. Each reference may be missing and is then
 * skipped.
 */
using UnityEngine;
using LANNOLIX.Localization;

public class AddCardPurchaseParts : MonoBehaviour
{
    [Header("Required  Local References")]
    [SerializeField] private LocText buttonText;
    [SerializeField] private GameObject defaultIcon;
    [SerializeField] private GameObject errorIcon;

    public void Setup(bool unowned)
    {
        if (buttonText)
        {
            buttonText.SetTextByID(unowned ? "ui_purchase_unowned" : "ui_purchase_common");
        }

        if (defaultIcon)
        {
            defaultIcon.SetActive(!unowned);
        }

        if (errorIcon)
        {
            errorIcon.SetActive(unowned);
        }
    }
}
