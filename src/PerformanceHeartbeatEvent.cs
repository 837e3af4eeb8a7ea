/*
 * Queued event that gathers frame timing and reports a performance snapshot periodically or on a
 * scene change. Each ShouldIFireNow call adds the last frame's deltaTime. When the running total
 * passes the period, or the active scene differs from the one last seen, it fills Data with
 * timing, battery, memory and scene figures, resets the totals and returns true. Because
 * ShouldIStayInQueueAfterFiring always returns true, the same instance keeps reporting.
 * GetCachableVersion copies the reported fields into a separate CustomEvent.
 */
using System;
using System.Collections.Generic;
using LANNOLIX.Telemetry;
using Debug = UnityEngine.Debug;

public class PerformanceHeartbeatEvent : TelemetryEvent, IQueuedTelemetryEvent
{
    float timeSinceLastFire;
    float timePeriod;
    List <float> frameTimes;
    string previousFrameScene;

    #region TelemetryEvent

    public override string Name { get { return "performance-heartbeat"; } }

    public PerformanceHeartbeatEvent(float timePeriodBetweenFiresInSeconds)
    {
        timePeriod = timePeriodBetweenFiresInSeconds;
        frameTimes = new List<float>();
        // Seeding with the scene active at construction stops the first call from counting as a
        // scene change.
        previousFrameScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    }

    public override TelemetryEvent GetCachableVersion()
    {
        // Copies only the keys written when ShouldIFireNow fires into a new dictionary. The copy
        // keeps those values even after this instance's Data is overwritten by later fires.
        var cachableData = new Dictionary<string, object>();
        cachableData["time_elapsed_since_last_fire"] = this.Data["time_elapsed_since_last_fire"];
        cachableData["frame_time_average"] = this.Data["frame_time_average"];
        cachableData["frame_count"] = this.Data["frame_count"];
        cachableData["battery_is_plugged_in"] = this.Data["battery_is_plugged_in"];
        cachableData["battery_level"] = this.Data["battery_level"];
        cachableData["ram_allocated_mb_platform"] = this.Data["ram_allocated_mb_platform"];
        cachableData["scene"] = this.Data["scene"];

        return new CustomEvent(this.Name,cachableData, this.EventPriorityLevel);
    }
    #endregion

    #region IQueuedTelemetryEvent
    public bool ShouldIFireNow()
    {
        float frameTime = UnityEngine.Time.deltaTime;
        frameTimes.Add(frameTime);
        timeSinceLastFire += frameTime;

        string sceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

        // Fire inbetween our scene changes
        if (timeSinceLastFire > timePeriod || sceneName != previousFrameScene)
        {
            Data["time_elapsed_since_last_fire"] = timeSinceLastFire;
            // The sample count is at least 1 because the Add above comes first. Example: 60 frames
            // totalling 1.2 s give 0.02 s.
            Data["frame_time_average"] = timeSinceLastFire / frameTimes.Count;
            Data["frame_count"] = frameTimes.Count;
            Data["battery_is_plugged_in"] = UnityEngine.SystemInfo.batteryStatus;
            Data["battery_level"] = UnityEngine.SystemInfo.batteryLevel;
            // Mac specific available API: System.Diagnostics.Process.GetCurrentProcess().PrivateMemorySize64/1048576.0
            Debug.Assert(System.Environment.OSVersion.Platform != PlatformID.MacOSX);
            System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess();
            // WorkingSet64 is in bytes, and dividing by 1048576 (1024 × 1024) gives mebibytes:
            // 209715200 bytes become 200.
            Data["ram_allocated_mb_platform"] = process.WorkingSet64 / 1048576.0f;
            process.Dispose();
            // The snapshot is tagged with previousFrameScene before that field moves on. After a
            // scene change, the figures are therefore credited to the scene that was just left.
            Data["scene"] = previousFrameScene;

            previousFrameScene = sceneName;

            timeSinceLastFire = 0.0f;
            frameTimes.Clear();

            return true;
        }

        return false;
    }

    public bool ShouldIStayInQueueAfterFiring()
    {
        return true;
    }
    #endregion
}
