/// <summary>
/// Visual states of a button
/// </summary>
internal enum buttonState
{
  /// <summary>
  /// The button shows these states depending on input.
  /// </summary>
  normal,
  highlight,
  pressed,
  disabled
}
