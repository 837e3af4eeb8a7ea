using System.Collections.Generic;

/// <summary>
/// A message from the server shown in the generic modal drawer: a title and its entries.
/// </summary>
public class ServerModalMessage
{
    public string title;
    public List<ServerModalEntry> entries;

    public ServerModalMessage(string title, List<ServerModalEntry> entries)
    {
        this.title = title;
        this.entries = entries;
    }
}
