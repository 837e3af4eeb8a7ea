/*
 * Contract for sending insights events in three ways: at once, as a coroutine through PostYield,
 * or by queueing them with a priority (default 1) and flushing the queue with SendPostQueueYield.
 */
using System.Collections.Generic;
using System.Collections;
using LANNOLIX.Commands;
using LANNOLIX.NetworkSystem;
using LANNOLIX.NewRelic;

public interface IInsightsController
{
  /// <summary>
  /// The optional onComplete callback receives the RestWorkerBase that carried out the post.
  /// </summary>
  void Post(IInsightsEvent evt, IParamCommand<RestWorkerBase> onComplete = null, PostOptions postOptions = PostOptions.Default);
  void AddToPostQueue(IInsightsEvent evt, int priority = 1);
  IEnumerator PostYield(IInsightsEvent evt, IParamCommand<RestWorkerBase> onComplete = null, PostOptions postOptions = PostOptions.Default);
  IEnumerator SendPostQueueYield();
  void Dispose();
}
