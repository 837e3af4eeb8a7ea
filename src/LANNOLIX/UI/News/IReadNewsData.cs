using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SharedLogicUtils.DataTypes;

namespace LANNOLIX.UI.News
{
    /// <summary>
    /// Provides access to which news have been read.
    /// </summary>
    public interface IReadNewsData
    {
        /// <summary>
        /// The read news ids are returned as a read-only collection; errors go to onError.
        /// </summary>
        Task<IReadOnlyCollection<string>> GetReadNewsAsync(Action<ErrorResponse> onError);

        Task<bool> IsNewsReadAsync(string news_id, Action<ErrorResponse> onError);

        /// <summary>
        /// The bool result reports whether marking the item as read succeeded.
        /// </summary>
        Task<bool> SetNewsItemReadAsync(string news_id, Action<ErrorResponse> onError);
    }
}
