public enum DataScope
{
    Session,
    Persistent,
}
