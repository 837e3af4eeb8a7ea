/*
 * Full-screen news overlay that pages through the configured news pages. Start preloads every
 * page's first banner once data arrives. CheckForUnreadNews and WaitOnDataThenDisplayNews start
 * activation coroutines on the OverlayManager, and displayNewsCoroutine keeps only one of them
 * running. Activate hides the top controller, builds pips and shows page 0; paging buttons, pips
 * and SetPageByIndex all go through SetPage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SharedLogicUtils.source.DataTypes.News;
using LANNOLIX.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace LANNOLIX.UI.News
{
  public class NewsOverlay : OverlayScreenGroup
  {
    [SerializeField]
    private NewsPage newsPage;

    [SerializeField]
    private ThumbnailAssetBundleLoader bannerArtImageLoader;

    [SerializeField]
    private LocText headerLoc;

    [SerializeField]
    private Button prevButton;

    [SerializeField]
    private Button nextButton;

    [SerializeField]
    private Button closeButton;

    [SerializeField]
    private ToggleGroup pipParent;
    [SerializeField]
    private Toggle pipPrefab;
    private List<Toggle> pips = new List<Toggle>();

    private int currentPageIndex = 0;

    Coroutine displayNewsCoroutine;
    
    Coroutine preloadCoroutine;

    private NewsConfigData newsConfigData => NewsDataManager.NewsConfigData;

    private int totalPageCount => newsConfigData?.news_pages.Count ?? 0;

    protected override void Start()
    {
      this.Initialize();
      preloadCoroutine = ManagerSingleton<OverlayManager>.instance.StartCoroutine(WaitOnDataThenPreloadBanners());
    }
    
    private IEnumerator WaitOnDataThenPreloadBanners()
    {
      yield return WaitOnData();
      for (int index = 0; index < newsConfigData.news_pages.Count; ++index)
      {
        SetBanner(bannerArtImageLoader, newsConfigData.news_pages[index].FirstBannerAsset);
      }
      // Cleared so Activate has nothing left to stop once the preload is done.
      preloadCoroutine = null;
    }
    
    private IEnumerator WaitOnNavAndDataThenActivate()
    {
      yield return WaitOnData();
      // Waits until main menu navigation is idle and no other overlay is showing, so unread news
      // does not open over another screen.
      while (ManagerSingleton<RainierManager>.instance._mainMenuController.navBusy || ManagerSingleton<OverlayManager>.instance.currentOverlay != null)
      {
        yield return null;
      }
      this.Activate();
      yield return null;
      // Cleared one frame after activation so a later call can start another display.
      displayNewsCoroutine = null;
    }

    private IEnumerator WaitOnDataThenActivate()
    {
      yield return WaitOnData();
      this.Activate();
      yield return null;
      displayNewsCoroutine = null;
    }

    private IEnumerator WaitOnData()
    {
      while (newsConfigData == null || !newsConfigData.HasData)
      {
        yield return null;
      }
    }

    public void CheckForUnreadNews()
    {
      // Only one display coroutine runs at a time, and only while news is unread.
      if (displayNewsCoroutine == null && !NewsDataManager.IsRead)
      {
        displayNewsCoroutine = ManagerSingleton<OverlayManager>.instance.StartCoroutine(WaitOnNavAndDataThenActivate());
      }
    }

    public void WaitOnDataThenDisplayNews()
    {
      if (displayNewsCoroutine == null)
      {
        displayNewsCoroutine = ManagerSingleton<OverlayManager>.instance.StartCoroutine(WaitOnDataThenActivate());
      }
    }

    public override void Activate()
    {
      ManagerSingleton<RainierManager>.instance._mainMenuController.SetTopControllerVisible(false, gameObject.name);
      // A preload still waiting on data is stopped, so it cannot load banners into the shared
      // loader after the page is set.
      if (preloadCoroutine != null)
      {
        ManagerSingleton<OverlayManager>.instance.StopCoroutine(preloadCoroutine);
      }

      SetupPips();
      currentPageIndex = 0;
      SetPage(newsConfigData?.news_pages[0]);
      base.Activate();
    }

    private void SetupPips()
    {
      // Both the prefab and the parent are needed to build pips; otherwise a warning is logged and
      // the pip list is left unchanged.
      if (!pipPrefab || !pipParent)
      {
        Debug.LogWarning("News overlay has missing required prefabs. Exiting SetupPips early.");
        return;
      }
      
      // Starts at the current pip count, so reactivation only adds pips for pages beyond those
      // built earlier. For example, 3 pips and 5 pages adds pips 3 and 4.
      for (int index = pips.Count; index < totalPageCount; ++index)
      {
        var pip = Instantiate(pipPrefab, pipParent.transform);
        // Copied per iteration because the lambda would otherwise capture the shared loop
        // variable, and every pip would jump to the final index.
        var pipIndex = index;
        pip.onValueChanged.AddListener(isOn =>
        {
          if (isOn)
          {
            SetPageByIndex(pipIndex);
          }
        });
        pip.group = pipParent;
        pip.interactable = GameManager.IsLandscapeAspectRatio();
        pips.Add(pip);

      }
    }

    public void NextClicked()
    {
      NextPage();
    }

    public void PreviousClicked()
    {
      PreviousPage();
    }

    public void CloseClicked()
    {
      // Closing is what marks the news read; paging does not.
      NewsDataManager.SetRead();
      Deactivate();
    }

    public override void OnDeActivate()
    {
      ManagerSingleton<RainierManager>.instance._mainMenuController.SetTopControllerVisible(true, "OnDeActivate");
      base.OnDeActivate();
    }

    public override void Deactivate()
    {
      ManagerSingleton<RainierManager>.instance._mainMenuController.SetTopControllerVisible(true, "Deactivate");
      base.Deactivate();
    }

    public void SetPageByIndex(int index)
    {
      // Out-of-range indices are clamped: with 3 pages, 5 becomes 2 and -1 becomes 0.
      if (index >= totalPageCount || index < 0)
      {
        index = Mathf.Clamp(index, 0, totalPageCount - 1);
      }

      currentPageIndex = index;
      SetPage(newsConfigData?.news_pages[currentPageIndex]);
    }

    private void NextPage()
    {
      currentPageIndex++;
      // Stays on the last page: with 3 pages, index 2 plus one is capped back at 2.
      currentPageIndex = Math.Min(currentPageIndex, totalPageCount - 1);
      SetPage(newsConfigData?.news_pages[currentPageIndex]);
    }

    private void PreviousPage()
    {
      currentPageIndex--;
      currentPageIndex = Math.Max(currentPageIndex, 0);
      SetPage(newsConfigData?.news_pages[currentPageIndex]);
    }

    private void SetPage(NewsPageData pageData)
    {
      if (pageData == null)
      {
        return;
      }

      SetBanner(bannerArtImageLoader, pageData.FirstBannerAsset);
      SetLoc(headerLoc, pageData.headerLocId);

      // Entries from the previous page return to the pool before the new page's entries are
      // placed.
      newsPage.ReleaseAllEntries();
      newsPage.PopulatePageEntries(pageData.entriesInPage);

      UpdateButtonStates();
    }

    private void UpdateButtonStates()
    {
      // Previous shows after the first page, Next before the last, and Close only on the last;
      // with one page, only Close shows.
      prevButton.gameObject.SetActive(currentPageIndex > 0);
      nextButton.gameObject.SetActive(currentPageIndex < totalPageCount - 1);
      closeButton.gameObject.SetActive(currentPageIndex == totalPageCount - 1);
      ManagerSingleton<OverlayManager>.instance.StartCoroutine(WaitUntilActiveThenUpdatePipToggles());
    }

    private IEnumerator WaitUntilActiveThenUpdatePipToggles()
    {
      // Waits until the overlay object is active plus one more frame. It then sets the pip
      // silently so its listener does not call SetPageByIndex again.
      while (!gameObject.active)
      {
        yield return null;
      }

      yield return null;
      pips[currentPageIndex].SetIsOnWithoutNotify(true);
    }

    private void SetBanner(ThumbnailAssetBundleLoader thumbnailLoader, string assetName)
    {
      string assetNameFinal = string.Format(assetName, ManagerSingleton<NewsDataManager>.instance.LocReplace, ManagerSingleton<NewsDataManager>.instance.AspectReplace);
      thumbnailLoader.Load(assetNameFinal);
    }
    
    private void SetLoc(LocText locTextComponent, string locID)
    {
      if (locTextComponent)
      {
        // Empty ids and LocText.Blank hide the label instead of showing blank text.
        if (!locID.IsNullOrEmpty() && locID != LocText.Blank)
        {
          locTextComponent.gameObject.SetActive(true);
          locTextComponent.SetTextByID(locID);
        }
        else
        {
          locTextComponent.gameObject.SetActive(false);
        }
      }
    }
  }
}
