/// <summary>
/// Interface for what an editor panel renderer needs to expose to the
///   easy debug panel when it triggers change views.
///   
///   In some cases this may be optional (such as with a variable list).
///   As designed for the main debug command on/off window, it is necessary.
/// </summary>
public interface IEasyDebugEditorPanelRenderer
{
  /// <summary>
  /// Switches the debug panel to the given directory when the view changes.
  /// </summary>
  void SetActiveDirectory(EasyDebugScreen.DebugDirectory dir);
}
