/*
 * Local read-news store kept in PlayerPrefs. Read ids are saved under one key as a newline-joined
 * string and rebuilt into a set on each call. The async methods run synchronously and never call
 * onError.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SharedLogicUtils.DataTypes;
using UnityEngine;

namespace LANNOLIX.UI.News
{
  public class MockReadNewsManager : IReadNewsData
  {
    private static string readNewsKey = "readNewsKey";
    private static string sepString = "\n";
    private static char sepChar = '\n';

    private HashSet<string> GetReadNewsSet()
    {
      string data = PlayerPrefs.GetString(readNewsKey, "");
      // An empty or missing value gives an empty set rather than a set holding one empty id.
      if (data.IsNullOrEmpty())
      {
        return new HashSet<string>();
      }

      var split = data.Split(sepChar);

      try
      {
        return new HashSet<string>(split);
      }
      catch (Exception e)
      {
        Console.WriteLine(e);
        throw;
      }
    }

    public async Task<IReadOnlyCollection<string>> GetReadNewsAsync(System.Action<ErrorResponse> onError)
    {
      return GetReadNewsSet();
    }

    public async Task<bool> IsNewsReadAsync(string news_id, System.Action<ErrorResponse> onError)
    {
      var readNewsSet = GetReadNewsSet();
      return readNewsSet.Contains(news_id);
    }

    public async Task<bool> SetNewsItemReadAsync(string news_id, System.Action<ErrorResponse> onError)
    {
      var news = GetReadNewsSet();
      // An id that is already read returns true without writing; a new id is added and the whole
      // set is saved again.
      if (news.Contains(news_id))
      {
        return true;
      }

      news.Add(news_id);
      PlayerPrefs.SetString(readNewsKey, String.Join(sepString, news));
      PlayerPrefs.Save();
      return true;
    }
  }
}
