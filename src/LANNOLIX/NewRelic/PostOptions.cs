namespace LANNOLIX.NewRelic
{
    /// <summary>
    /// Default adds the app's version and platform to an event before it is posted.
    /// </summary>
    public enum PostOptions
    {
        None,
        Default
    }
}
