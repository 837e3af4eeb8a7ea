/*
 * Contract for board-wide visual effects on either player's side: centre effects played now or
 * queued, persistent, reduced, oneshot, pulse and dissolve effects loaded from BoardFXSettings,
 * clearing the board, and queries on which persistent energy type or mode is showing. Energy type
 * defaults to Colorless where it is optional.
 */
using UnityEngine;

public interface IBoardFXController
{
  void PlayCenterBoardEffect(Transform mainEffect, Transform mask, bool localPlayer, EnergyType energyType = EnergyType.Colorless, Transform dissolveEffect = null);
  void QueueCenterBoardEffect(Transform mainEffect, Transform mask, bool localPlayer, EnergyType energyType = EnergyType.Colorless);
  void LoadPersistentBoardFX(BoardFXSettings mainEffect, BoardFXSettings mask, bool localPlayer, EnergyType energyType = EnergyType.Colorless);
  /// <summary>
  /// Among the persistent loaders, only this one takes an optional dissolve Transform, defaulting
  /// to null.
  /// </summary>
  void LoadReducedPersistentBoardFX(BoardFXSettings mainEffect, BoardFXSettings mask, bool localPlayer, EnergyType energyType = EnergyType.Colorless, Transform dissolve = null);
  void LoadOneshotBoardFX(BoardFXSettings mainEffect, BoardFXSettings mask, bool localPlayer);
  void LoadPulseOneshotBoardFX(BoardFXSettings mainEffect, bool localPlayer, EnergyType energyType);
  void LoadDissolvePersistentEffect(BoardFXSettings dissolve, bool localPlayer);
  void ClearBoard();
  bool IsCurrentPersistentFxTheSameAs(EnergyType energyType);
  bool DoPlayerEnergyTypesMatch();
  bool IsFXPlaying(BoardFXSettings.BoardFXMode fxMode);
}
