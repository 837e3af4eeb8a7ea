using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SharedLogicUtils.DataTypes;

namespace LANNOLIX.UI.News
{
  /// <summary>
  /// Kiosk mode keeps no read state: nothing is ever read and marking is dropped.
  /// </summary>
  public class KioskReadNewsManager : IReadNewsData
  {
    public Task<IReadOnlyCollection<string>> GetReadNewsAsync(Action<ErrorResponse> onError)
    {
      // No-op for KIOSK
      return Task.FromResult<IReadOnlyCollection<string>>(new List<string>());
    }

    public Task<bool> IsNewsReadAsync(string news_id, Action<ErrorResponse> onError)
    {
      // No-op for KIOSK
      return Task.FromResult(false);
    }

    public Task<bool> SetNewsItemReadAsync(string news_id, Action<ErrorResponse> onError)
    {
      // No-op for KIOSK
      return Task.FromResult(false);
    }
  }
}
