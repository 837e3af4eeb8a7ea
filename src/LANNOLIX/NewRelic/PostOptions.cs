namespace LANNOLIX.NewRelic
{
    // Default adds the app's version and platform to an event before it is posted.
    public enum PostOptions
    {
        None,
        Default
    }
}
