/*
 * Implements IInsightsController with every member throwing NotImplementedException.
 */
using System;
using System.Collections;
using LANNOLIX.Commands;
using LANNOLIX.NetworkSystem;
using LANNOLIX.NewRelic;

public class MockInsightsController : IInsightsController
{
	public void Post(IInsightsEvent evt, IParamCommand<RestWorkerBase> onComplete = null, PostOptions postOptions = PostOptions.None) { throw new NotImplementedException(); }
	public void AddToPostQueue(IInsightsEvent evt, int priority = 1) { throw new NotImplementedException(); }
	/// <summary>
	/// This method has no yield statement, so it is not an iterator and throws as soon as it is
	/// called, not on the first MoveNext.
	/// </summary>
	public IEnumerator PostYield(IInsightsEvent evt, IParamCommand<RestWorkerBase> onComplete = null, PostOptions postOptions = PostOptions.None) { throw new NotImplementedException(); }
	public IEnumerator SendPostQueueYield() { throw new NotImplementedException(); }
	public void Dispose() { throw new NotImplementedException(); }
}
