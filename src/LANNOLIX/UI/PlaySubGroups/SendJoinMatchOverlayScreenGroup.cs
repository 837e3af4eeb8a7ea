/*
 * Overlay for a friend match. When activated, it keeps the overlay manager and shows the active
 * Challenge deck. Its buttons raise UnityEvents for picking a deck, sending the request and
 * closing. Setup labels the confirm button for either sending a new request or joining an existing
 * one.
 */
using _Rainier.Scripts.Decorators;
using TMPro;
using LANNOLIX.Extensions;
using LANNOLIX.Localization;
using UnityEngine;
using UnityEngine.Events;

namespace LANNOLIX.UI.PlaySubGroups
{
  public class SendJoinMatchOverlayScreenGroup : OverlayScreenGroup
  {
    private const string LOC_ID_FRIEND_MATCH_REQUEST_JOIN = "friend_match_request_join";

    private const string LOC_ID_FRIEND_MATCH_REQUEST_SEND = "friend_match_request_send";

    private OverlayManager overlayManager;

    [SerializeField][RequiredDecorator("needed to display the selected deck")]
    private DeckCustomizationTrio _deckCustomizationTrio;

    [SerializeField][RequiredDecorator("shows the deck name")]
    private TMP_Text deckNameText;

    [SerializeField][RequiredDecorator("sets the text of the confirm match button")]
    private LocText confirmMatchText;

    public UnityEvent OnSelectDeck;

    public UnityEvent OnSendMatchRequest;

    public UnityEvent OnClose;

    protected override void Start()
    {
      // Starts hidden until the overlay manager activates it.
      Deactivate();
    }

    public override void OnActivate(OverlayManager manager)
    {
      base.OnActivate();
      // Kept for Close, so Close needs OnActivate to have run first.
      overlayManager = manager;
      UpdateSelectedDeck();
    }

    public void Close()
    {
      overlayManager.CloseOverlay(this);
      OnClose?.Invoke();
    }

    public void Setup(bool newRequest)
    {
      if (newRequest)
      {
        confirmMatchText.SetTextByID(LOC_ID_FRIEND_MATCH_REQUEST_SEND);
        return;
      }
      confirmMatchText.SetTextByID(LOC_ID_FRIEND_MATCH_REQUEST_JOIN);
    }

    public void SendMatchRequest()
    {
      OnSendMatchRequest?.Invoke();
    }

    public void OpenDeckManager()
    {
      if (HUBGameModeController.IsChallengeDeckSelection == false)
      {
        // Sets the challenge selection flag and backs up the game type only on the first call, so
        // a second call keeps the earlier backup.
        HUBGameModeController.IsChallengeDeckSelection = true;
        HUBGameModeController.BackupGameTypeMode();
      }

      OnSelectDeck?.Invoke();
    }

    private void UpdateSelectedDeck()
    {
      // With no active Challenge deck, the previous deck display stays unchanged.
      if (ManagerSingleton<DeckValidationManager>.instance.TryGetActiveDeck(MatchLogic.GameMode.Challenge, out var deckInfo))
      {
        _deckCustomizationTrio.SetupForDeck(deckInfo);
        deckNameText.text = deckInfo.deckName;
      }
    }
  }
}
