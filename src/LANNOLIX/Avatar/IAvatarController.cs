/*
 * Contract for two coroutine initialization steps, each given the global AvatarManager; one is
 * named required but non-blocking.
 */
using System.Collections;
using System.Collections.Generic;

namespace LANNOLIX.Avatar
{
  public interface IAvatarController
  {
    IEnumerator Initialize(global::AvatarManager avatarManager);
    IEnumerator RequiredNonBlockingInitialize(global::AvatarManager avatarManager);
  }
}
