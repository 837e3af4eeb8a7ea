/*
 * Builds the quest controller for a manager mode, giving Default, Kiosk or Mock a new instance.
 * Create resolves the mode from the given quest manager first.
 */
namespace LANNOLIX.Quest
{
    public static class QuestControllerFactory
    {
        public static IQuestController CreateForMode(ManagerMode.Option mode)
        {
            switch (mode)
            {
                case ManagerMode.Option.Default:
                    return new DefaultQuestController();
                case ManagerMode.Option.Kiosk:
                    return new KioskQuestController();
                case ManagerMode.Option.Mock:
                    return new MockQuestController();
                // Any other mode value throws ArgumentException naming that mode.
                default:
                    throw new System.ArgumentException($"No interface implemented for ManagerMode {mode}");
            }
        }

        public static IQuestController Create(QuestManager manager)
        {
            return CreateForMode(ManagerMode.GetModeForManager(manager));
        }
    }
}
