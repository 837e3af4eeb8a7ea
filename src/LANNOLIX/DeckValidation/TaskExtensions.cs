using System.Threading.Tasks;
using UnityEngine;

namespace LANNOLIX.DeckValidation
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Observes a finished task's fault so it is logged once and not rethrown.
        /// </summary>
        public static void IgnoreExceptionsFromTask(this Task task, string taskName)
        {
            if (task.IsFaulted)
            {
                Debug.LogWarning($"{taskName} failed: {task.Exception.GetBaseException().Message}");
            }
        }
    }
}
