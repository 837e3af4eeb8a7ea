/// <summary>
/// N.B. While the 'SelectItemByIndex' name stuck because it is fairly descriptive and easily understood,
///      implementors of this interface do not need to restrict themselves to indecies per se. This interface
///      is more of a 'SelectItemByIdentifier' - implementors of this interface can decide for themselves whether 
///      they select by int, or some other data type.
/// </summary>
public interface IElementSelector
{
  /// <summary>
  /// Selects an item by its supplied identifier, which may be an int, or string etc. 
  /// Implementors are free to treat this however they choose.
  /// </summary>
  /// <param name="id">The identifier to use when selecting the item</param>
  /// <param name="forceFocusedSelection">
  /// For elements that lose and re-gain focus for change processing, whether to forcibly invoke the selection delegate for 
  /// the newly selected item in cases when it has regained focus and the identifier passed to this function is 
  /// the same as the identifier that was selected when the element lost focus. Typically, these elements still have uninitialized
  /// members at the time of encountering this function, and do not want to invoke the selection delegate in these cases to prevent it
  /// from wiping uninitialized members.
  /// </param>
  void SelectItemByIndex(int id, bool forceFocusedSelection = true);
}
