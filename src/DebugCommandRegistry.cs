/*
 * The constructor scans the assembly that defines DebugCommandDefinition for concrete subclasses
 * that have a public parameterless constructor. It creates one instance of each and registers it.
 * Register and TryGetCommand work by command Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Holds every debug command of the game by name; the game's commands register themselves.
/// </summary>
public class DebugCommandRegistry
{
    private readonly Dictionary<string, DebugCommandDefinition> _commands = new Dictionary<string, DebugCommandDefinition>();

    public DebugCommandRegistry()
    {
        // GetConstructor(Type.EmptyTypes) finds only a public parameterless constructor, so types
        // without one are skipped before Activator is called.
        var commandTypes = typeof(DebugCommandDefinition).Assembly.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(DebugCommandDefinition)) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);
        foreach (var type in commandTypes)
            Register((DebugCommandDefinition)Activator.CreateInstance(type));
    }

    public void Register(DebugCommandDefinition command)
    {
        // Indexer assignment, so a second command with the same Name replaces the first.
        _commands[command.Name] = command;
    }

    public bool TryGetCommand(string name, out DebugCommandDefinition command)
    {
        return _commands.TryGetValue(name, out command);
    }
}
