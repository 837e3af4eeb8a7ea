/// <summary>
/// Contract for displays that recompute whether their actions can currently be used.
/// </summary>
public interface IRefreshableActionDisplay
{
  void RefreshActionUsability();
}
