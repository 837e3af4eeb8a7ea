/*
 * Picks the IExpansionChallengeController for a manager mode. Only Default mode talks to the SDK,
 * through an IExpansionChallenge that callers may inject; Kiosk and Mock get controllers with no
 * backing service.
 */
using RainierClientSDK.source.ExpansionChallenge;
using System;
using UnityEngine;

public static class ExpansionChallengeFactory
{
    public static IExpansionChallengeController CreateForMode(ManagerMode.Option mode, IExpansionChallenge expansionChallenge = null)
    {
        switch (mode)
        {
            case ManagerMode.Option.Default:
                // A null service falls back to SdkExpansionChallenge, so tests can pass their own
                // IExpansionChallenge instead.
                if (expansionChallenge == null) expansionChallenge = new SdkExpansionChallenge();
                return new DefaultExpansionChallengeController(expansionChallenge);

            case ManagerMode.Option.Kiosk:
                return new KioskExpansionChallengeController();

            case ManagerMode.Option.Mock:
                return new MockExpansionChallengeController();

            default:
                throw new ArgumentException($"No interface implemented for ManagerMode {mode}");
        }
    }

    public static IExpansionChallengeController Create(ExpansionChallengeManager manager)
    {
        // No service is passed here, so Default mode reached this way always uses
        // SdkExpansionChallenge.
        return CreateForMode(ManagerMode.GetModeForManager(manager));
    }
}
