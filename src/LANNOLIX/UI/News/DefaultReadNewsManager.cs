/*
 * Default read-news store: each method awaits the matching call on the client SDK's read-news
 * service and returns its result, passing the onError callback through unchanged. Nothing is
 * cached here, so every call reaches the service.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SharedLogicUtils.DataTypes;

namespace LANNOLIX.UI.News
{
  public class DefaultReadNewsManager : IReadNewsData
  {
    public async Task<IReadOnlyCollection<string>> GetReadNewsAsync(System.Action<ErrorResponse> onError)
    {
      return await RainierClientSDK.source.News.ReadNews.GetReadNewsAsync(onError);
    }

    public async Task<bool> IsNewsReadAsync(string news_id, System.Action<ErrorResponse> onError)
    {
      return await RainierClientSDK.source.News.ReadNews.IsNewsReadAsync(news_id, onError);
    }

    public async Task<bool> SetNewsItemReadAsync(string news_id, System.Action<ErrorResponse> onError)
    {
      return await RainierClientSDK.source.News.ReadNews.SetNewsItemReadAsync(news_id, onError);
    }
  }
}
