/*
 * Identifies referenced component kinds; None is zero, the default, and ModalPopup and ModalDrawer
 * share the 20s.
 */
namespace _Rainier.Scripts.Utils.ReferenceProvider
{
    public enum ComponentReferenceType
    {
        None = 0,
        OverlayManager = 10,
        ModalPopup = 20,
        ModalDrawer = 21,
        FriendService = 30,
        LocalizationManager = 40,
        MainMenuController = 50,
        GameSettingsEndpoint = 60
    }
}
