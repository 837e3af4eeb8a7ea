/// <summary>
/// Pairs a server modal entry type with its string value; both fields are public.
/// </summary>
public class ServerModalEntry
{
    public ServerModalEntryType entryType;
    public string value;

    public ServerModalEntry(ServerModalEntryType entryType, string value)
    {
        this.entryType = entryType;
        this.value = value;
    }
}
