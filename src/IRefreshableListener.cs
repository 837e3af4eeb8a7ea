/// <summary>
/// Contract for any listener that can be told to refresh itself.
/// </summary>
public interface IRefreshableListener
{
  void RefreshListener();
}
