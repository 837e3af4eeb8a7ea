/*
 * Holds whether an auxiliary button shows, its label's localization id and its click event.
 */
using UnityEngine.UI;

public class AuxiliaryButtonSetup
{
    public bool IsVisible { get; set; }
    public string LabelLocID { get; set; }
    public Button.ButtonClickedEvent OnClick { get; set; }

    public AuxiliaryButtonSetup()
    {
    }

    public AuxiliaryButtonSetup(bool inUse, string labelLocID, Button.ButtonClickedEvent onClick)
    {
        IsVisible = inUse;
        LabelLocID = labelLocID;
        OnClick = onClick;
    }
}
