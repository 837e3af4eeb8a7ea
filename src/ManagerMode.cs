/// <summary>
/// Lists the manager modes; resolving the mode for any manager, through either overload, always
/// returns Default.
/// </summary>
public static class ManagerMode {
    public enum Option {
        Default = 0,
        Kiosk = 1,
        Mock = 2,
    }


    public static Option GetModeForManager(ManagerBase manager) {
        return Option.Default;
    }
    public static Option GetModeForManager<T>(T manager) where T : ManagerBase => GetModeForManager((ManagerBase)manager);

}
