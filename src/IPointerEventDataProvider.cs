using UnityEngine.EventSystems;

/// <summary>
/// Pointer event data are necessary when creating drag interactions - these providers can provide that pointer data so that components can interact with more complex touchscreen gestures.
/// </summary>
public interface IPointerEventDataProvider
{
  /// <summary>
  /// Gets PointerEventData that is representative of the last pointer event
  /// </summary>
  /// <param name="id">Desired pointer ID</param>
  PointerEventData LastPointerEventData(int id);
}
