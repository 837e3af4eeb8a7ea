/// <summary>
/// Looks a command up by name in the registry and runs it with the arguments, or returns
/// FAILURE_UNKNOWN_COMMAND when that name is not registered.
/// </summary>
public class DebugCommandRunner
{
    private readonly DebugCommandRegistry _registry;

    public DebugCommandRunner(DebugCommandRegistry registry)
    {
        _registry = registry;
    }

    public DebugCommandDefinition.ResultCode Run(string commandName, params CommandArgument[] arguments)
    {
        return _registry.TryGetCommand(commandName, out var command)
            ? command.Run(arguments)
            : DebugCommandDefinition.ResultCode.FAILURE_UNKNOWN_COMMAND;
    }
}
