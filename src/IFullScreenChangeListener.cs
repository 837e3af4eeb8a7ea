/*
 * Receives notifications when the display switches to full screen or to windowed mode.
 */
using UnityEngine;

public interface IFullScreenChangeListener
{
  void OnEnteredFullScreenMode();
  void OnEnteredWindowedMode();
}
