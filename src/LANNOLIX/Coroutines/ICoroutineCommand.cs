/*
 * Handle to a running coroutine that can be stopped early.
 */
namespace LANNOLIX.Coroutines
{
    public interface ICoroutineCommand
    {
        void Stop();
    }
}
