/*
 * Maps a ManagerMode option to the matching avatar controller: Default, Kiosk and Mock each get
 * their own class, and any other value throws an ArgumentException that names it.
 */
using System;

namespace LANNOLIX.Avatar
{
  public static class AvatarControllerFactory
  {
    public static IAvatarController CreateForMode(ManagerMode.Option mode)
    {
      switch (mode)
      {
        case ManagerMode.Option.Default:
          return new DefaultAvatarController();

        case ManagerMode.Option.Kiosk:
          return new KioskAvatarController();

        case ManagerMode.Option.Mock:
          return new MockAvatarController();

        default:
          throw new ArgumentException(string.Format("No interface implemented for ManagerMode {0}", mode));
      }

    }

    public static IAvatarController Create(AvatarManager manager)
    {
      // Looks up the manager's mode, then delegates to CreateForMode.
      return CreateForMode(ManagerMode.GetModeForManager(manager));
    }

  }
}
