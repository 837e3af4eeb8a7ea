/*
 * Run gathers the arguments by name and checks each declared parameter against its constraints.
 * Only then does it expose the arguments to RunCommand, and only for the length of that call. A
 * subclass declares its Parameters and RunCommand and reads values with GetOptFloat, which works
 * only during RunCommand. The result codes cover success, bad context, bad arguments and unknown
 * commands, and the runner returns the same enum.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// A command of the debug layover; its parameters are checked against their constraints before it runs.
/// </summary>
public abstract class DebugCommandDefinition
{
    public enum ResultCode
    {
        SUCCESS,
        FAILURE_INVALID_CONTEXT,
        FAILURE_INVALID_ARGUMENTS,
        FAILURE_UNKNOWN_COMMAND,
    }

    public class ParamDefinition
    {
        public class Constraints
        {
            public Vector2 range { get; private set; }
            public bool optional { get; private set; }

            public static Constraints ForSlider(Vector2 range, bool optional)
            {
                return new Constraints { range = range, optional = optional };
            }

            public bool Accepts(string value)
            {
                // Invariant culture, so "0.5" parses the same in every locale; both bounds are
                // inclusive. Example: range (0, 1) accepts "1" and rejects "1.5" or "abc".
                return float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) && f >= range.x && f <= range.y;
            }
        }

        public string name { get; private set; }
        public Constraints constraints { get; private set; }

        public ParamDefinition(string name, Constraints constraints)
        {
            this.name = name;
            this.constraints = constraints;
        }
    }

    public string Name { get; private set; }

    private Dictionary<string, string> _arguments;

    protected DebugCommandDefinition(string name)
    {
        Name = name;
    }

    /// <summary>
    /// Format string whose {0} takes the command's place in the debug layover's path; subclasses
    /// may override it.
    /// </summary>
    protected virtual string LayoverPathFormat => "Debug Commands/{0}";

    public virtual IEnumerable<ParamDefinition> Parameters
    {
        // No parameters by default, so the argument check passes for any input.
        get { yield break; }
    }

    public ResultCode Run(IEnumerable<CommandArgument> arguments)
    {
        var values = new Dictionary<string, string>();
        // A later argument with the same name overwrites an earlier one; undeclared names are kept
        // but never checked.
        foreach (var argument in arguments)
            values[argument.name] = argument.value;
        foreach (var param in Parameters)
        {
            // A present value must pass Accepts; an absent one fails unless its parameter is
            // optional.
            if (values.TryGetValue(param.name, out string value) ? !param.constraints.Accepts(value) : !param.constraints.optional)
                return ResultCode.FAILURE_INVALID_ARGUMENTS;
        }
        _arguments = values;
        try
        {
            return RunCommand();
        }
        finally
        {
            // Cleared in finally, so arguments from one run do not carry into the next, even when
            // RunCommand throws.
            _arguments = null;
        }
    }

    protected abstract ResultCode RunCommand();

    protected float? GetOptFloat(ParamDefinition param)
    {
        // Parse rather than TryParse, relying on Run having validated any declared parameter; an
        // absent name gives null.
        return _arguments.TryGetValue(param.name, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : (float?)null;
    }
}
