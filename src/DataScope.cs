/// <summary>
/// Data scope enum; Session is its only value.
/// </summary>
public enum DataScope
{
    Session
}
