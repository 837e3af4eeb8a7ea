/*
 * Mock controller whose two setup coroutines finish at once without touching the avatar manager.
 */
using System.Collections;

namespace LANNOLIX.Avatar
{
  public class MockAvatarController : IAvatarController
  {
    public IEnumerator Initialize(AvatarManager avatarManager)
    {
      yield break;
    }

    public IEnumerator RequiredNonBlockingInitialize(AvatarManager avatarManager)
    {
      yield break;
    }
  }
}
