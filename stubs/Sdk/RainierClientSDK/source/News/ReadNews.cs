// Stand-in for the game's server SDK: the read-news service over RainierClientSDK.ServerState.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SharedLogicUtils.DataTypes;

namespace RainierClientSDK.source.News
{
    public static class ReadNews
    {
        public static Task<IReadOnlyCollection<string>> GetReadNewsAsync(Action<ErrorResponse> onError)
        {
            return Task.FromResult<IReadOnlyCollection<string>>(new List<string>(ServerState.Current.readNews));
        }

        public static Task<bool> IsNewsReadAsync(string news_id, Action<ErrorResponse> onError)
        {
            return Task.FromResult(ServerState.Current.readNews.Contains(news_id));
        }

        public static Task<bool> SetNewsItemReadAsync(string news_id, Action<ErrorResponse> onError)
        {
            ServerState.Current.readNews.Add(news_id);
            return Task.FromResult(true);
        }
    }
}
