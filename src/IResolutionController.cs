/*
 * Contract for choosing and applying screen resolutions: it holds the selected index with windowed
 * and portrait flags, and lists the supported ResolutionManager.Res entries.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using LANNOLIX.Commands;

public interface IResolutionController
{
  int selectedResolution { get; set; }
  bool isWindowed { get; set; }
  bool isPortrait { get; set; }
  ResolutionManager.Res[] supportedResolutions { get; }
  void Setup();
  /// <summary>
  /// Portrait defaults to false and confirmation defaults to required; onRevert is an optional int
  /// callback.
  /// </summary>
  void SetResolution(int selection, bool windowed, bool portrait = false, bool requireConfirmation = true, IParamCommand<int> onRevert = null);
  void AddDebugCommands(DebugLayover debugLayover);
  ResolutionManager.Res GetCurrentResolution();
  void GetResolution(out int selection, out bool windowed);
  /// <summary>
  /// Picks a default resolution from the display's width and height.
  /// </summary>
  int GetDefaultResolutionByDisplay(int width, int height);
}
