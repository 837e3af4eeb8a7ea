using System;

/// <summary>
/// Returning true means the handler took care of the press; returning false leaves it to
/// defaultTabAction.
/// </summary>
public interface IPageDragTabHandler
{
  /// <summary>
  /// Triggered by a PageDragTab when it is pressed - allows the tab to be centered if pressed, executes custom logic when pressed while the tab is already at its normal Y position
  /// </summary>
  /// <param name="previousTab">The previously selected tab</param>
  /// <param name="newlyPressedTab">The newly pressed pageDragTab</param>
  /// <param name="defaultTabAction">The default tab behavior, if the tab were to be submitted to its page drag manager</param>
  /// <returns>Whether or not the tab was handled</returns>
  bool WillHandleTabPress(PageDragTab previousTab, PageDragTab newlyPressedTab, Action defaultTabAction);
}
