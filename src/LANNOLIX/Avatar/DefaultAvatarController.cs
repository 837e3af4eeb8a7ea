/*
 * Runs the full default-mode avatar setup as one coroutine. Synchronous setup calls alternate with
 * manager coroutines started on AnywhereCoroutine, and each one is awaited before the next starts.
 * As a result, groups load before objects are instantiated and the player avatar loads last.
 */
using System.Collections;
using LANNOLIX.Coroutines;

namespace LANNOLIX.Avatar
{
  public class DefaultAvatarController : IAvatarController
  {
    public IEnumerator Initialize(AvatarManager avatarManager)
    {
      avatarManager.SetupMaterialsAndShaders();
      yield return AnywhereCoroutine.Instance.StartCoroutine(avatarManager.IE_LoadAvatarGroups());
      avatarManager.InstantiateNecessaryObjects();
      yield return AnywhereCoroutine.Instance.StartCoroutine(avatarManager.IE_PreloadAvatarAssetData());
      yield return AnywhereCoroutine.Instance.StartCoroutine(avatarManager.IE_InitializeRequirements());
      yield return AnywhereCoroutine.Instance.StartCoroutine(avatarManager.IE_PreCacheAvatarForStart());
      yield return AnywhereCoroutine.Instance.StartCoroutine(avatarManager.IE_DownloadDefaultAvatarItems());
      yield return AnywhereCoroutine.Instance.StartCoroutine(avatarManager.LoadPlayerAvatar());
    }
    
    public IEnumerator RequiredNonBlockingInitialize(AvatarManager avatarManager)
    {
      // This is started but not awaited, so the method ends at once while the secondary pre-cache
      // keeps running.
      AnywhereCoroutine.Instance.StartCoroutine(avatarManager.IE_PreCacheSecondaryAvatarForStart());
      yield break;
    }
  }
}
