/*
 * Opens a UI for a PlayerSelection and reports back through a finish callback or a
 * continue-without-closing callback; it also handles time expiry.
 */
using MatchLogic;
using System;

public interface ISelectionRequestHandler
{
  void OpenWithSelectionRequest(PlayerSelection selectionRequest, Action<PlayerSelection> onFinished, Action<PlayerSelection> onContinueWithoutClosing);
  void OnTimeExpired();
}
