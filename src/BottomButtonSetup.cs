/*
 * Settings for a drawer's bottom button: visibility, label id, click event, fallback text and
 * style. ClosesDrawer defaults to true with the empty constructor; the full constructor sets it
 * explicitly and leaves StyleOverride null.
 */
using UnityEngine.UI;

public class BottomButtonSetup
{
    public bool IsVisible { get; set; }
    public string LabelLocID { get; set; }
    public bool ClosesDrawer { get; set; } = true;
    public Button.ButtonClickedEvent OnClick { get; set; }
    public string FallbackTextOverride { get; set; }
    public DynamicButtonStyleSave StyleOverride { get; set; }

    public BottomButtonSetup()
    {
    }

    public BottomButtonSetup(bool inUse, string labelLocID, bool closesDrawer, Button.ButtonClickedEvent onClick = null, string fallbackTextOverride = null)
    {
        IsVisible = inUse;
        LabelLocID = labelLocID;
        ClosesDrawer = closesDrawer;
        OnClick = onClick;
        FallbackTextOverride = fallbackTextOverride;
    }
}
