/*
 * One-argument command; InsightsAPI hands it the finished RestWorkerBase.
 */
namespace LANNOLIX.Commands
{
    public interface IParamCommand<T>
    {
        void Execute(T param);
    }
}
