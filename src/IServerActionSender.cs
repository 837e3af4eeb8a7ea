/// <summary>
/// Lets a server action sender be switched between interactable and not.
/// </summary>
public interface IServerActionSender
{
  void SetInteractable(bool isActive);
}
