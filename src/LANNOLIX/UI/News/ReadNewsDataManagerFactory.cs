/*
 * Picks the read-news store for a ManagerMode option: Default, Kiosk and Mock each map to their
 * own class, and any other value throws an ArgumentException that names it.
 */
using System;

namespace LANNOLIX.UI.News
{
  public static class ReadNewsDataManagerFactory
  {
    public static IReadNewsData CreateForMode(ManagerMode.Option mode)
    {
      switch (mode)
      {
        case ManagerMode.Option.Default:
          return new DefaultReadNewsManager();

        case ManagerMode.Option.Kiosk:
          return new KioskReadNewsManager();

        case ManagerMode.Option.Mock:
          return new MockReadNewsManager();

        default:
          throw new ArgumentException(string.Format("No interface implemented for ManagerMode {0}", mode));
      }

    }

    public static IReadNewsData Create(NewsDataManager manager)
    {
      // Resolves the manager's mode, then delegates to CreateForMode.
      return CreateForMode(ManagerMode.GetModeForManager(manager));
    }
  }
}
