using System.Threading.Tasks;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RainierClientSDK;
using RainierClientSDK.Inventory;
using RainierClientSDK.source.Inventory;
using DebugData;
using SharedLogicUtils.DataTypes;
using SharedSDKUtils;
using LANNOLIX.PlayerInventory;
using UnityEngine;
using SharedLogicUtils.source.DataTypes;

/// <summary>
/// Inventory Manager
/// Handles reading/writing user outfits and decks
/// </summary>
public class PlayerInventoryManager : ManagerSingleton<PlayerInventoryManager>
{
    public override List<System.Type> Dependencies
    {
        get { return new List<System.Type>() { typeof(DebugManager), typeof(CommandLineOptionsProvider), typeof(NetworkManager) }; }
    }

    /// <summary>
    /// Not read anywhere in this class.
    /// </summary>
    [SerializeField] private TextAsset[] defaultDecks = new TextAsset[0];

    // Controller serving as a facade of the outfit inventory
    private IOutfitInventoryController _outfitInventoryController;

    // Controller serving as a facade of the card inventory
    internal ICardInventoryController _cardInventoryController;

    // Controller serving as a facade of the deck inventory
    private IDeckInventoryController _deckInventoryController;
        
    // Controller for the Player Currency Inventory
    private ICurrencyInventoryController _currencyInventoryController;

    public const string PREFS_DECK_AUTO_IMPORT_DECKS = "prefs-deck-auto-import-deck";
    public const string PREFS_DECK_AUTO_EXPORT_DECKS = "prefs-deck-auto-export-deck";
    public const string PREFS_DECK_AUTO_LOAD_FROM_DISK = "prefs-deck-auto-load-from-disk";
    public const string PREFS_DECK_AUTO_SAVE_TO_DISK = "prefs-deck-auto-save-to-disk";
    public const string PREFS_DECK_AUTO_LOAD_FROM_SERVICE = "prefs-deck-auto-load-from-service";
    public const string PREFS_DECK_AUTO_SAVE_TO_SERVICE = "prefs-deck-auto-save-to-service";
    public const string PREFS_OUTFIT_AUTO_LOAD_FROM_DISK = "prefs-outfit-auto-load-from-disk";
    public const string PREFS_OUTFIT_AUTO_SAVE_TO_DISK = "prefs-outfit-auto-save-to-disk";
    public const string PREFS_OUTFIT_AUTO_LOAD_FROM_SERVICE = "prefs-outfit-auto-load-from-service";
    public const string PREFS_OUTFIT_AUTO_SAVE_TO_SERVICE = "prefs-outfit-auto-save-to-service";

    /// <summary>
    /// Card DB configs, for the backend to know what card DBs to send for migration
    /// </summary>
    public List<string> cardDbConfigs;

    /// <summary>
    /// Avatar customization inventory controller
    /// </summary>
    public AvatarCustomizationPlayerInventory AvatarCustomizations { get; private set; }

    /// <summary>
    /// The the utility updater for the client card db.
    /// </summary>
    public ICardDBOwnedQuantityUpdater DBOwnedQuantityUpdater { get; internal set; }
        
    /// <summary>
    /// The controllers exist from Awake, so a deck save asked for by a manager that initializes earlier reaches them.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // Initialize Controllers
        _outfitInventoryController = OutfitInventoryControllerFactory.Create(this);
        _cardInventoryController = CardInventoryControllerFactory.Create(this);
        _deckInventoryController = DeckInventoryControllerFactory.Create(this);
        _currencyInventoryController = CurrencyInventoryControllerFactory.Create(this);
    }

    protected override IEnumerator Initialize()
    {
        if (DebugManager.instance)
        {
            DebugManager.instance.AddManagerModeDebugDropdown(this);
        }

        // Set after the debug dropdown is added, so the dropdown is registered before this id is
        // assigned.
        managerId = "PlayerInventory";

        AvatarCustomizations = new AvatarCustomizationPlayerInventory();
        AvatarCustomizations.Initialize();
        
        // Blocks until the card database reports initialized; the card DB configs and the
        // owned-quantity updater both read it, so they must come after this loop.
        while (CardDatabaseManager.instance == null || !CardDatabaseManager.instance.cardDatabaseInitialized)
        {
            yield return null;
        }

        cardDbConfigs = CardDatabaseManager.instance.cardDbConfigDocs.ToList();
        // The updater must exist before AddDebugCommands and before any grant or migration call,
        // since those hand it to the card controller.
        DBOwnedQuantityUpdater = new CardDBOwnedQuantityUpdater();
        DBOwnedQuantityUpdater.UpdateCardDatabaseOwnedCards();

        // Runs last because the card controller's debug commands take the updater and config list
        // built just above.
        AddDebugCommands();
    }

    private void AddDebugCommands()
    {
        _outfitInventoryController.AddDebugCommands(DebugLayover.instance, OnInventoryServiceError);
        _deckInventoryController.AddDebugCommands(DebugLayover.instance, OnInventoryServiceError);
        _cardInventoryController.AddDebugCommands(DebugLayover.instance, DBOwnedQuantityUpdater, cardDbConfigs, OnInventoryServiceError);
        _currencyInventoryController.AddDebugCommands(DebugLayover.instance);
    }
        
    public void SaveDecksToDisk(bool force = false)
    {
        _deckInventoryController.SaveDecksToDisk(force, OnInventoryServiceError);
    }

    public async Task<bool> SaveDecksToServiceAsync(bool force = false)
    {
        return await _deckInventoryController.SaveDecksToServiceAsync(force, OnInventoryServiceError);
    }

    public async Task<bool> SaveOutfitsToServiceAsync(bool force = false)
    {
        return await _outfitInventoryController.SaveOutfitsToServiceAsync(force, OnInventoryServiceError);
    }

    /// <summary>
    /// Clears decks, outfits and the card collection in that order; the card reset also updates the
    /// owned quantities through the updater.
    /// </summary>
    private void Debug_WipeAllInventories()
    {
        _deckInventoryController.Debug_ClearDecks(OnInventoryServiceError);
        _outfitInventoryController.Debug_DeleteAllOutfits(OnInventoryServiceError);
        _cardInventoryController.Debug_ResetCollection(DBOwnedQuantityUpdater);
    }

    #region Service Functionality

    //Called by the ItemManager, allows us to know if we received new outfits, toplayersticker, backgroundsticker or cards in our inventory
    public void UpdateAfterItemSetGrants(IEnumerable<ItemData> grantedItemData)
    {
        // A single front-end refresh covers every card-related grant, so the method returns after
        // the first such item instead of refreshing once per item. An empty sequence refreshes
        // nothing.
        foreach (var itemData in grantedItemData)
        {
            switch (itemData.itemType)
            {
                case ItemData.ItemType.Card:
                case ItemData.ItemType.CardPlayMat:
                case ItemData.ItemType.CardSleeves:
                case ItemData.ItemType.BasicResourceMat:
                    _cardInventoryController.UpdateFrontEndForCardInventoryChange(DBOwnedQuantityUpdater);
                    return;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Refresh the card database, do things like update SOs and DBeven if you didn't log in this session
    /// </summary>
    public async Task UpdateInventoryAfterMigration()
    {
        //These need to be refreshed in order to have the latest information
        await _cardInventoryController.UpdateCardCollectionAsync(OnInventoryServiceError);
        // The front end is refreshed only after the collection fetch has finished, so it reflects
        // the fetched counts.
        _cardInventoryController.UpdateFrontEndForCardInventoryChange(DBOwnedQuantityUpdater);
        // An empty dictionary is passed on purpose; nothing here reads what is returned.
        await InventoryService.GetDeckCustomizationsAsync(new Dictionary<string, int>(), OnInventoryServiceError);
    }

    /// <summary>
    /// Some services are now triggered by the Card Inventory.
    /// </summary>
    public void UpdateFrontEndForCardInventoryChange()
    {
        _cardInventoryController.UpdateFrontEndForCardInventoryChange(DBOwnedQuantityUpdater);
    }
        
    public void SaveDeck(DeckInfo newDeck)
    {
        _deckInventoryController.SaveDeck(newDeck, OnInventoryServiceError);
    }

    public void UpdateDeckInInventory(DeckInfo deck)
    {
        _deckInventoryController.UpdateDeckInInventory(deck, OnInventoryServiceError);
    }

    public void DeleteDeckInInventory(DeckInfo deck)
    {
        _deckInventoryController.DeleteDeckInInventory(deck, OnInventoryServiceError);
    }
        
    /// <summary>
    /// Call back when the outfits get updated.
    /// </summary>
    public void UpdateOutfitInInventory(Outfit outfit)
    {
        _outfitInventoryController.UpdateOutfitInInventory(outfit, OnInventoryServiceError);
    }
    #endregion
        
    public async Task Debug_GrantAllCurrencyAsync()
    {
        await _currencyInventoryController.Debug_GrantAllCurrencyAsync();
    }

    #region Error Handling

    /// <summary>
    /// Every controller call in this class routes its errors here, and this handler does nothing
    /// with them.
    /// </summary>
    private void OnInventoryServiceError(ErrorResponse response)
    {
    }

    #endregion
    
}
