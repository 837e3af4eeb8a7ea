/*
 * Implements IInsightsController by passing each call, with its arguments, to an InsightsAPI built
 * from the constructor's key and URI.
 */
using System.Collections;
using LANNOLIX.Commands;
using LANNOLIX.NetworkSystem;
using LANNOLIX.NewRelic;

public class DefaultInsightsController : IInsightsController
{
	private InsightsAPI api;
	
	public DefaultInsightsController(string key, string uri) { api = new InsightsAPI(key, uri);}
	public void Post(IInsightsEvent evt, IParamCommand<RestWorkerBase> onComplete = null, PostOptions postOptions = PostOptions.None) { api?.Post(evt, onComplete, postOptions); }
	public void AddToPostQueue(IInsightsEvent evt, int priority = 1) { api?.AddToPostQueue(evt, priority); }
	/// <summary>
	/// Yielding the inner enumerator lets a Unity coroutine run it through; if api were null, this
	/// would yield null for one frame instead.
	/// </summary>
	public IEnumerator PostYield(IInsightsEvent evt, IParamCommand<RestWorkerBase> onComplete = null, PostOptions postOptions = PostOptions.None) { yield return api?.PostYield(evt, onComplete, postOptions); }
	public IEnumerator SendPostQueueYield() { yield return api?.SendPostQueueYield(); }
	public void Dispose() { api?.Dispose(); }
}
