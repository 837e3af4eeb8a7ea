/// <summary>
/// Holds the shared PopupWidth constant for popups.
/// </summary>
public static class CommonPopupSettings
{
    public const float PopupWidth = 900f;
}
