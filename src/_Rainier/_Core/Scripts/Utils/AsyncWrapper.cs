using System;
using System.Threading.Tasks;
using UnityEngine;

namespace _Rainier._Core.Scripts.Utils
{
    /// <summary>
    /// Runs a task without awaiting it and logs a fault with the names of the task and its caller.
    /// </summary>
    public static class AsyncWrapper
    {
        public static async Task WrapperAsync(this Task task, string taskName, string callerName)
        {
            try
            {
                await task;
            }
            catch (Exception e)
            {
                Debug.LogError($"{taskName} called from {callerName} failed: {e}");
            }
        }
    }
}
