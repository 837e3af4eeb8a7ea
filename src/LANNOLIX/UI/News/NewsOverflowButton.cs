/*
 * Overflow news button. Once news config data is present, it sets its label and banner from the
 * config. A click asks the news overlay to show news once its data is ready.
 */
using System.Collections;
using SharedLogicUtils.source.DataTypes.News;
using LANNOLIX.Localization;
using UnityEngine;

namespace LANNOLIX.UI.News
{
  public class NewsOverflowButton : MonoBehaviour
  {
    [SerializeField]
    private LocText newsLabel;

    [SerializeField]
    private ThumbnailAssetBundleLoader graphicsLoader;
    
    private NewsConfigData newsConfigData => NewsDataManager.NewsConfigData;

    void Start()
    {
      // The coroutine runs on the OverlayManager, so it keeps going while this button is inactive.
      ManagerSingleton<OverlayManager>.instance.StartCoroutine(GetNewsConfig());
    }
    
    private IEnumerator GetNewsConfig()
    {
      while (newsConfigData == null || !newsConfigData.HasData)
      {
        yield return null;
      }

      newsLabel.SetTextByID(newsConfigData.overflow_label_id);
      SetBanner(graphicsLoader, newsConfigData.overflow_banner_id);
    }

    private void SetBanner(ThumbnailAssetBundleLoader thumbnailLoader, string assetName)
    {
      // The banner name is a format string: {0} takes the locale replacement and {1} the aspect
      // replacement.
      string assetNameFinal = string.Format(assetName, ManagerSingleton<NewsDataManager>.instance.LocReplace, ManagerSingleton<NewsDataManager>.instance.AspectReplace);
      thumbnailLoader.Load(assetNameFinal);
    }

    public void OnClickRecentNews()
    {
      ManagerSingleton<OverlayManager>.instance.newsOverlay.WaitOnDataThenDisplayNews();
    }
  }
}
