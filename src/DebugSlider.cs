/*
 * Debug screen item whose value is read from its getter on each Refresh; nothing here writes the
 * value back.
 */
using System;

public class DebugSlider : EasyDebugScreen.Item
{
    private readonly Func<float> _getValue;

    public float value { get; private set; }

    public DebugSlider(string label, Func<float> getValue)
    {
        this.label = label;
        _getValue = getValue;
    }

    public override void Refresh()
    {
        value = _getValue();
    }
}
