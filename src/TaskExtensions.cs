using System.Collections;
using System.Threading.Tasks;
using UnityEngine;

public static class TaskExtensions
{
    public static IEnumerator AsIEnumerator(this Task task)
    {
        while (!task.IsCompleted)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Logs a finished task's fault once instead of rethrowing it.
    /// </summary>
    public static void IgnoreExceptionsFromTask(this Task task, string taskName)
    {
        if (task.IsFaulted)
        {
            Debug.LogWarning($"{taskName} failed: {task.Exception.GetBaseException().Message}");
        }
    }
}
