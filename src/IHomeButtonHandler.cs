using System;

/// <summary>
/// Intended to be used by UI navigation handlers to inform the MainMenuNavigation that they have handled a Home Button input and have returned to the 
/// main menu, so that leftover rules about going straight back to the main menu from various pages can be
/// respected. Must be implemented on an object attached as notifiable to the MainMenuNavigation infrastructure
/// </summary>
public interface IHomeButtonHandler
{
  /// <summary>
  /// Should be called when a home button input is produced in the app - informs MainMenuNavigation that it does not need
  /// to handle this input and provides a default action in the event that no other class is going to accept this event.
  /// </summary>
  /// <param name="navigation">MainMenuNavigation to notify</param>
  /// <param name="defaultAction">Default action to complete if this is not in the designated handler</param>
  bool WillHandleHomePress(MainMenuNavigation navigation, Action defaultAction);
}
