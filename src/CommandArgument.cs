/// <summary>
/// Name and value pair passed to a debug command's Run.
/// </summary>
public struct CommandArgument
{
    public string name;
    public string value;

    public CommandArgument(string name, string value)
    {
        this.name = name;
        this.value = value;
    }
}
