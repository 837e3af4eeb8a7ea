/*
 * After ConfigManager is ready, loads the news config, asks the read-state store whether that item
 * was read, and publishes both through statics. If the config load fails or is empty, both stay
 * unset. SetRead marks the item read locally at once and, once a config is loaded, stores that
 * state without waiting for it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SharedLogicUtils.source.DataTypes.News;
using UnityEngine;

namespace LANNOLIX.UI.News
{
  public class NewsDataManager : ManagerSingleton<NewsDataManager>
  {
    private const string NewsConfigDocId = "news_0.0";
    private const string NewsConfigKey = "news";

    public static NewsConfigData NewsConfigData { get; private set; }

    public static bool IsRead { get; private set; }

    private IReadNewsData readNewsData;

    public override List<Type> Dependencies => new List<Type> { typeof(ConfigManager) };

    public string LocReplace => PlayerPrefs.GetString("LANGUAGE_TAG", "en");

    public string AspectReplace => GameManager.IsLandscapeAspectRatio() ? "landscape" : "portrait";

    protected override IEnumerator Initialize()
    {
      readNewsData = ReadNewsDataManagerFactory.Create(this);

      var configTask = ConfigManager.GetValueAsync<NewsConfigData>(NewsConfigDocId, NewsConfigKey, response => { });
      yield return configTask.AsIEnumerator();
      if (configTask.IsFaulted || configTask.Result == null)
      {
        yield break;
      }

      var readTask = readNewsData.IsNewsReadAsync(configTask.Result.news_id, response => { });
      yield return readTask.AsIEnumerator();
      // A failed read-state lookup counts as unread.
      IsRead = !readTask.IsFaulted && readTask.Result;
      // The config is published after IsRead, so a non-null config means the read flag is already
      // settled.
      NewsConfigData = configTask.Result;
    }

    public static void SetRead()
    {
      IsRead = true;
      if (NewsConfigData != null)
      {
        instance.readNewsData.SetNewsItemReadAsync(NewsConfigData.news_id, response => { });
      }
    }
  }
}
