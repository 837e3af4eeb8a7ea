using System.Collections;
using System.Collections.Generic;
using SharedLogicUtils.source.DataTypes.Inbox;
using LANNOLIX.Inbox;
using UnityEngine;


/// <summary>
/// This class contains all possible network calls associted with the Inbox
/// </summary>
public class InboxManager : ManagerSingleton<InboxManager>
{
    /// <summary>
    /// The manager framework brings these managers up before this one, because Initialize registers
    /// with DebugManager.
    /// </summary>
    public override List<System.Type> Dependencies => new List<System.Type> {
        typeof(NetworkManager),
        typeof(DebugManager)
    };
    
    #region Variables

    private IInboxController _inboxController;
    private Coroutine _continuousUpdate;
    #endregion

    #region Initialization

    /// <summary>
    /// Required initilization for all managers that is called automatically at runtime.
    /// </summary>
    protected override IEnumerator Initialize()
    {
        // Created first: every public method forwards to this controller, and before this runs
        // each method returns null, false or an empty enumerator.
        _inboxController = InboxControllerFactory.Create(this);
        if (DebugManager.instance)
            DebugManager.instance.AddManagerModeDebugDropdown<ManagerMode.Option>(this);
        // The cache refresh starts during initialization; the coroutine is owned by this component
        // and stops if the component is disabled or destroyed.
        _continuousUpdate = StartCoroutine(UpdateCache());
        yield break;
    }   
    #endregion

    #region Custom Functions

    public void AddCacheUpdateListener(System.Action<List<InboxResponse>> listener)
    {
        _inboxController?.AddCacheUpdateListener(listener);
    }
    
    public void RemoveCacheUpdateListener(System.Action<List<InboxResponse>> listener)
    {
        _inboxController?.RemoveCacheUpdateListener(listener);
    }
    
    public void ClearCacheUpdateListeners()
    {
        _inboxController?.ClearCacheUpdateListeners();
    }
    
    public bool IsPerformingWork()
    {
        // False until Initialize has created the controller.
        return _inboxController != null && _inboxController.IsPerformingWork();
    }

    private IEnumerator UpdateCache()
    {
        // With no controller this yields null, which only waits one frame.
        yield return _inboxController?.UpdateCache();
    }
    
    public List<InboxResponse> GetCachedInboxResponses()
    {
        // Returns null, not an empty list, when the controller does not exist yet.
        return _inboxController?.GetCachedInboxResponses();
    }
    
    /// <summary>
    /// Fills the cache with available new Inbox messages.
    /// </summary>
    public IEnumerator UpdateCachedMessages()
    {
        yield return _inboxController?.UpdateCachedMessages();
    }

    /// <summary>
    /// Requests new inbox messages from server. These are the messages that haven't been picked up yet.
    /// </summary>
    protected IEnumerator GetLatestMessages(string paginationKey, InboxResponse refInboxResponse)
    {
        yield return _inboxController?.GetLatestMessages(paginationKey, refInboxResponse);
    }

    /// <summary>
    /// Requests a message with the given message id.
    /// </summary>
    public IEnumerator GetMessageById(string messageId, InboxResponse refInboxResponse)
    {
        yield return _inboxController?.GetMessageById(messageId, refInboxResponse);
    }

    /// <summary>
    /// Marks the message with the given message id as "Received".
    /// </summary>
    public IEnumerator MarkMessageAsReceived(string messageId, InboxResponse refInboxResponse)
    {
        yield return _inboxController?.MarkMessageAsReceived(messageId, refInboxResponse);
    }

    /// <summary>
    /// This function allows us to mark a message as seen.
    /// </summary>
    public IEnumerator MarkMessageAsSeen(string messageId, InboxResponse refInboxResponse)
    {
        yield return _inboxController?.MarkMessageAsSeen(messageId, refInboxResponse);
    }

    #endregion
}
