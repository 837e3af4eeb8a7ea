/// <summary>
/// Assign the registries before using the properties below, since they return what AssignRegistries
/// set.
/// </summary>
public interface IDebugCommandUser {
  /// <summary>
  /// Assign the command registries this user will be committing its commands to.
  /// Any command should be able to be run by any user, regardless of its
  /// registry assignment.
  /// </summary>
  void AssignRegistries(DebugCommandRunner commandRunner, DebugCommandRegistry commandRegistry, DebugVariableRegistry variableRegistry);

  /// <summary>
  /// The command runner to use this user for all input.
  /// </summary>
  DebugCommandRunner CommandRunner { get; }

  /// <summary>
  /// The registry this user will have its commands contextually placed in.
  /// </summary>
  DebugCommandRegistry CommandRegistry { get; }

  /// <summary>
  /// The registry this user will have its variables contextually placed in.
  /// </summary>
  DebugVariableRegistry VariableRegistry { get; }
}
