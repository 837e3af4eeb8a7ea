using UnityEngine;

/// <summary>
/// Counts frames over time for the perf tests.
/// </summary>
public class FramesPerSecond : MonoBehaviour
{
    public int frameCount { get; private set; }
    public float elapsedSeconds { get; private set; }

    public void ResetValues()
    {
        frameCount = 0;
        elapsedSeconds = 0;
    }

    private void Update()
    {
        frameCount++;
        elapsedSeconds += Time.unscaledDeltaTime;
    }
}
