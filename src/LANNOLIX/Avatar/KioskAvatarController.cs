/*
 * Kiosk setup sets up materials and shaders, awaits avatar group loading, then instantiates
 * objects, skipping the preload, download and player avatar steps; non-blocking setup does
 * nothing.
 */
using System.Collections;
using LANNOLIX.Coroutines;

namespace LANNOLIX.Avatar
{
  public class KioskAvatarController : IAvatarController
  {
    public IEnumerator Initialize(AvatarManager avatarManager)
    {
      avatarManager.SetupMaterialsAndShaders();
      yield return AnywhereCoroutine.Instance.StartCoroutine(avatarManager.IE_LoadAvatarGroups());
      avatarManager.InstantiateNecessaryObjects();
    }

    public IEnumerator RequiredNonBlockingInitialize(AvatarManager avatarManager)
    {
      yield break;
    }
  }
}
