/*
 * Counts timeLeft down by frame time, clamped at zero; StopTimer disables the component, which
 * halts Update.
 */
using UnityEngine;

public class ActionTimer : MonoBehaviour
{
    public float timeLeft;

    private void Update()
    {
        timeLeft = Mathf.Max(0, timeLeft - Time.deltaTime);
    }

    public void StopTimer()
    {
        enabled = false;
    }
}
