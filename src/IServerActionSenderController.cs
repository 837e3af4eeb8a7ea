/// <summary>
/// Contract for toggling sender interactability through a single boolean call.
/// </summary>
public interface IServerActionSenderController
{
  void SetSenderInteractability(bool isActive);
}
