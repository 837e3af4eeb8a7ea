using UnityEngine;

/// <summary>
/// The drag callbacks come in this order: OnBeginDrag, then OnDragChange, left or right actions,
/// OnTransitionComplete, OnEndDrag and finally OnReturnTransitionComplete.
/// </summary>
public interface IDragDetectionListener
{
  /// <summary>
  /// Drag has occurred and snapping animation has finished.
  /// </summary>
  void OnBeginDrag();

  /// <summary>
  /// Called if:
  ///  - Card is OnReleased and the return transition has not yet begun.
  ///  - Card has reset to its initial Zoom state (mostly to inform mover types such as a default mover that
  ///    are waiting on the return event before returning the card3D to it's normal view.)
  /// </summary>
  void OnEndDrag();


  /// <summary>
  /// Called if:
  ///  - Card from any state is currently being dragged by the user, allowing for
  ///    opacity changes depending on the z-depth, or sliding back and forth through targets
  ///    depending on the x-axis and the sticky-frame.
  /// </summary>
  /// <param name="newValue">The new value</param>
  void OnDragChange(float newValue);

  /// <summary>
  /// Called if:
  ///  - Card passed the horizontal sticky frame dead zone while transitioning into a concrete state
  ///    where previously it was centered (left state only).
  /// </summary>
  void OnDragLeftAction();

  /// <summary>
  /// Called if:
  ///  - Card passed the horizontal sticky frame dead zone while transitioning into a concrete state
  ///    where previously it was centered (right state only).
  /// </summary>
  void OnDragRightAction();

  /// <summary>
  /// Called if:
  ///  - The card had passed a minimum threshold that initiated a drag and has reached the expected drag
  ///    phase position.
  ///  - The card has transitioned into the left or right targets.
  /// </summary>
  void OnTransitionComplete();


  /// <summary>
  /// Called if:
  ///  - Not during a Drag Action;
  ///  - Card had reached the left or right state and had returned to the center state, received a OnDragLeft/OnDragRightAction
  ///    call, and has now reached the center state again.
  ///  - OR The card has returned to the beginning of the drag action window and is no longer in"drag-scale" mode, i.e. the
  ///    size is no longer the dragging size of the card during a drag action but the resting size during the IDLE state of the
  ///    interaction state.
  /// </summary>
  void OnReturnTransitionComplete();
}
