/*
 * Implements IInsightsController with no effect: posting and queueing do nothing, and both
 * coroutines end at once with yield break.
 */
using System.Collections;
using SharedLogicUtils.TelemetryUtils;
using LANNOLIX.Commands;
using LANNOLIX.NetworkSystem;
using LANNOLIX.NewRelic;

public class KioskInsightsController : IInsightsController
{
	public void Post(IInsightsEvent evt, IParamCommand<RestWorkerBase> onComplete = null, PostOptions postOptions = PostOptions.None) { }
	public void AddToPostQueue(IInsightsEvent evt, int priority = 1) { }
	public IEnumerator PostYield(IInsightsEvent evt, IParamCommand<RestWorkerBase> onComplete = null, PostOptions postOptions = PostOptions.None) { yield break; }
	public IEnumerator SendPostQueueYield() { yield break; }
	public void Dispose() { }
}
