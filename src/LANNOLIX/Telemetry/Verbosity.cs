namespace LANNOLIX.Telemetry
{
    // Lower values are more important; a level passes a bar when it is not above it.
    public enum Verbosity
    {
        Default,
        Verbose
    }
}
