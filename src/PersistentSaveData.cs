/// <summary>
/// Defines what allows saving data to a file to be possible. This however does not encapsulate
/// file syhstem functionality to allow flexibility between platforms.
/// </summary>
public interface PersistentSaveData {
  /// <summary>
  /// Any object in this case could be used by any object in the game.
  /// For these objects, it is recommended for client code to set this
  /// variable to true when data is set and false when it has been updated
  /// so that client code can know when it is necessary to update it...
  /// </summary>
  bool IsDirty { get; set; }
}
