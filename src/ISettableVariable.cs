using System;
using UnityEngine;

/// <summary>
/// Adding this to a debugger command executor with console type variable support enabled 
/// is all that is necessary to access the the 'SetValueByParse' command.
///
/// Variable types must implement Parse to support writing from a string form.
/// </summary>
public interface ISettableVariable
{
  /// <summary>
  /// The variable's type must support parsing so SetValueByParse can write it from a string.
  /// </summary>
  Type DataType { get; }
  DataScope Scope { get; }
  string AccessName { get; }
  string Value { get; }
  void SetValueByParse(string varString);
  /// <summary>
  /// When this is true, Reset puts the value back after it has been used once.
  /// </summary>
  bool ShouldResetAfterUse { get; }
  void Reset();
}
