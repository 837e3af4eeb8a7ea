using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The league tower of the hub; it knows when the current season ends.
/// </summary>
public class LeagueTowerController : MonoBehaviour
{
    [SerializeField] private string seasonEndUtc;

    public bool seasonEnded { get; private set; }

    public void CheckIfSeasonEnded()
    {
        seasonEnded = DateTime.TryParse(seasonEndUtc, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out DateTime end)
            && TimeProvider.source.DateTimeProvider.UtcNowTimeTraveled >= end;
    }
}
