/// <summary>
/// Interface for common methods that UiElement types need if they are to be used to modify data.
/// </summary>
/// <typeparam name="TData">The type of data this UiElement is expected to have.</typeparam>
public interface IDataModifyingUiElement<TData>
{
  /// <summary>
  /// Updates the cached data stored withing the UiElement without invoking the value changed
  ///   callback.
  /// </summary>
  /// <param name="newData">The new cached data.</param>
  void UpdateCachedValue(TData newData);

  /// <summary>
  /// Assigns data to the UiElement and invokes the associated value changed callback if not null
  ///   and ShouldInvokeValueChangedCallback is true.
  /// </summary>
  /// <param name="newData">The new data to be stored by this UiElement.</param>
  void InvokeValueChangedCallback(TData newData);

  /// <summary>
  /// Determines whether or not we should expect the UiElement to have invoked its value changed
  ///   callback.
  /// </summary>
  bool ShouldInvokeValueChangedCallback { get; }
}
