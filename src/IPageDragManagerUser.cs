using UnityEngine;

/// <summary>
/// Limited reference interface to allow another object access to its own dedicated 
/// PageDragManagers
/// </summary>
public interface IPageDragManagerUser
{
  /// <summary>
  /// Gives another object access to this page drag manager, which can also be replaced.
  /// </summary>
  PageDragManager pageDragManager { get; set; }
}
