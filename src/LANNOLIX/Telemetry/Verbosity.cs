namespace LANNOLIX.Telemetry
{
    /// <summary>
    /// Lower values are more important; a level passes a bar when it is not above it.
    /// </summary>
    public enum Verbosity
    {
        Default,
        Verbose
    }
}
