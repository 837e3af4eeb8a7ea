using UnityEngine;

/// <summary>
/// Gives the selection flow a way to receive the card the local player picked on the board.
/// </summary>
public interface IBoardSelectionListener
{
  /// <summary>
  /// Whether or not the listener is still awaiting the local player's selection.
  /// If the listener is no longer awaiting the selection, any responses from selectable cards will be ignored.
  /// </summary>
  bool IsAwaitingSelection { get; }

  /// <summary>
  /// A task is awaiting the local player's selection, and this is it. Unless the sender can determine the sender may be waiting on this
  /// selection, it will ignore it and remain actionable.
  /// </summary>
  /// <param name="selection">Card representing the selection</param>
  void ReportSelection(Card3D selection);
}
