using System;
using System.Collections;
using LANNOLIX.Commands;
using LANNOLIX.NetworkSystem;
using LANNOLIX.NewRelic;
using UnityEngine;
using System.Collections.Generic;
using LANNOLIX.Letterboxing;

/// <summary>
/// A client manager for interacting with the New Relic Insights API.
/// </summary>
public class NewRelicManager : ManagerSingleton<NewRelicManager>
{
	/// <summary>
	/// 300 seconds is five minutes between carrier refreshes.
	/// </summary>
	private const int RefreshCarrierDelaySeconds = 300;
	private IInsightsController _api;

	/// <summary>
	/// Set in the inspector and used only when the factory builds the Default controller.
	/// </summary>
	[SerializeField] private string key;
	[SerializeField] private string uri;

	public override List<Type> Dependencies => new List<Type> {
		typeof(DebugManager)
	};

	/// <summary>
	/// False before Initialize runs and again after OnDestroy.
	/// </summary>
	public bool ApiInitialized => _api != null;

	/// <summary>
	/// Initializes the NewRelicManager and selects an interface for containing behaviour
	/// based on the current ManagerMode.
	/// </summary>
	/// <returns>A coroutine wrapper</returns>
	protected override IEnumerator Initialize() {
		// Throws ArgumentException if the current mode has no controller.
		_api = InsightsControllerFactory.Create(this, key, uri);
		if(DebugManager.instance) {
			DebugManager.instance.AddManagerModeDebugDropdown<ManagerMode.Option>(this);
		}
		// StartCoroutine runs RefreshCarrier up to its first yield immediately. That means
		// CARRIER_NAME is already filled when the StartUp event below is created.
		StartCoroutine(RefreshCarrier(RefreshCarrierDelaySeconds));
		// Initialize's coroutine ends only after this post's coroutine ends.
		yield return _api.PostYield(InsightsEvent.GetSESEvent("StartUp"));
	}

	/// <summary>
	/// Setting _api to null after Dispose turns the delegate methods into no-ops and makes
	/// ApiInitialized false. Unity stops this object's coroutines, RefreshCarrier included, when it
	/// is destroyed.
	/// </summary>
	protected override void OnDestroy() {
		base.OnDestroy();
		_api?.Dispose();
		_api = null;
	}
	
	private IEnumerator RefreshCarrier(float repeatedlyAfterSeconds) {
		// One WaitForSeconds instance is reused for every pass. It counts scaled time, so with
		// Time.timeScale at 0 the refresh never fires again.
		var refreshDelay = new WaitForSeconds(repeatedlyAfterSeconds);		
		while(true) {
			// The out argument writes straight into the static InsightsEvent.CARRIER_NAME field.
			SwallowNativeAPI.Instance.api.GetCarrierName(out InsightsEvent.CARRIER_NAME);
			yield return refreshDelay;
		}
	}
	
	/// <summary>
	/// Delegation method for IInsightsController.Post
	/// </summary>
	/// <param name="evt">The event being posted</param>
	/// <param name="onComplete">Event handler called when the post is returned by the server.</param>
	/// <param name="postOptions">Options for what information is added to the event prior to posting.</param>
	public void Post(IInsightsEvent evt, IParamCommand<RestWorkerBase> onComplete = null, PostOptions postOptions = PostOptions.None) { _api?.Post(evt, onComplete, postOptions); }
	
	/// <summary>
	/// Delegation method for IInsightsController.AddToPostQueue
	/// </summary>
	/// <param name="evt">The event to add to the submission queue.</param>
	/// <param name="priority">The priority in the submission queue. Can be 1 or 2: 2 will take precedence over 1.</param>
	public void AddToPostQueue(IInsightsEvent evt, int priority = 1) { _api?.AddToPostQueue(evt, priority); }
	
	/// <summary>
	/// Delegation method for IInsightsController.PostYield
	/// </summary>
	/// <param name="evt">The event being posted</param>
	/// <param name="onComplete">Event handler called when the post is returned by the server.</param>
	/// <param name="postOptions">Options for what information is added to the event prior to posting.</param>
	/// <returns>A coroutine wrapper</returns>
	public IEnumerator PostYield(IInsightsEvent evt, IParamCommand<RestWorkerBase> onComplete = null, PostOptions postOptions = PostOptions.None) { yield return _api?.PostYield(evt, onComplete, postOptions); }
	
	/// <summary>
	/// Delegation method for IInsightsController.SendPostQueueYield
	/// </summary>
	public IEnumerator SendPostQueueYield() { yield return _api?.SendPostQueueYield(); }
}
