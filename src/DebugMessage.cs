/*
 * Debug screen item whose text is read from its getter on each Refresh rather than set directly.
 */
using System;

public class DebugMessage : EasyDebugScreen.Item
{
    private readonly Func<string> _getText;

    public string text { get; private set; }

    public DebugMessage(string label, Func<string> getText)
    {
        this.label = label;
        _getText = getText;
    }

    public override void Refresh()
    {
        text = _getText();
    }
}
