using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// This should be attached to your monobehaviour that will relay the events related to interaction
/// Don't inherit from this to ensure that references are removed correctly.
/// 
/// DO NOT, for any reason, find a harmless looking reference to an interactable and destroy it... it will cause havok
/// </summary>
public interface IInteractable
{
  /// <summary>
  /// If this returns false, we don't send other objects interaction events.
  /// </summary>
  bool canInteract { get; }

  /// <summary>
  /// Generally only used by the Gamepad
  /// </summary>
  RaycastResult LastRaycast { get; set; }

  /// <summary>
  /// The input system sends these events only while canInteract is true.
  /// </summary>
  void OnDown(TouchInfo info);

  void OnUp(TouchInfo info);

  void OnDrag(TouchInfo info);

  void OnEnter(TouchInfo info);

  void OnExit(TouchInfo info);
}
