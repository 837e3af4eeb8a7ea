using System.Collections.Generic;

public class DebugVariableRegistry
{
    private readonly Dictionary<string, ISettableVariable> _variables = new Dictionary<string, ISettableVariable>();

    public void Register(ISettableVariable variable)
    {
        _variables[variable.AccessName] = variable;
    }

    public bool TrySetValue(string accessName, string value)
    {
        if (!_variables.TryGetValue(accessName, out var variable))
            return false;
        variable.SetValueByParse(value);
        return true;
    }
}
