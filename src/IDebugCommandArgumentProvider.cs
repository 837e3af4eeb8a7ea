using System;

/// <summary>
/// Something that can be accessed through the debugger command line for
///   dynamic argument input
/// </summary>
public interface IDebugCommandArgumentProvider
{
  /// <summary>
  /// AccessName is the name typed at the debug console; Value is the current value as text.
  /// </summary>
  string AccessName { get; }
  string Value { get; }
  CommandArgument ToArgument { get; }
  /// <summary>
  /// Converts the argument into the type that the reflected command method expects.
  /// </summary>
  object ToReflectedMethodInput(Type t);
}
