/*
 * Exercises the deck editor on a seeded inventory of one deck and a small card database, with
 * telemetry captured in memory. Boot starts the managers, waits for dust limits to load, builds
 * the editor and card overlay with their private fields set by name, and opens deck d. The tests
 * then drive the card overlay from the deck and from the collection, drag a collection stub onto a
 * drop area, and check stack display and collection sorting. They read results through visible
 * texts, interactable flags, the working deck and the fake server.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using LANNOLIX.Localization;
using LANNOLIX.Telemetry;
using RainierClientSDK;
using RainierClientSDK.Inventory;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using _Rainier.Scripts.Localization;
using Xunit;
using Loc = AddCardOverlayManager.CardLocation;

public class DeckEditorTests
{
    /// <summary>
    /// Alpha has three rarities: a1 Common, a2 Rare and parallel holo, and a3 Rare outside the
    /// Standard format. Deck d holds 1 a1, 3 a2 and 1 b1, while the player owns 2 a1, 1 b1, 1 b2
    /// and 3 s1. The dust table caps Common at 3 and Rare at 2. Localization renders numbers bare
    /// and pairs as "{0}/{1}".
    /// </summary>
    const string Seed = """
        {"accountID":"t9","cards":{"a1":2,"b1":1,"b2":1,"s1":3},"exchangeValues":{"a1":10,"a2":20,"b1":0},
        "decks":{"d":{"deckID":"d","deckName":"Mine","cards":{"a1":1,"a2":3,"b1":1}}},
        "compendiums":{"card-compendium":{"a1":"g1","b1":"g2","b2":"g4","s1":"g3"},"avatar-compendium_0.0":{},"deck-customization-compendium_0.0":{}},
        "configDocuments":{"card-database_0.0":{"cards":[{"CardID":"a1","EnglishCardName":"Alpha","ArchetypeID":1,"Rarity":"Common","Formats":1},
        {"CardID":"a2","EnglishCardName":"Alpha","ArchetypeID":1,"Rarity":"Rare","Formats":1,"IsParallelHolo":true},
        {"CardID":"a3","EnglishCardName":"Alpha","ArchetypeID":1,"Rarity":"Rare","Formats":2},
        {"CardID":"b1","EnglishCardName":"Beta","ArchetypeID":2,"Rarity":"Promo","Formats":1},
        {"CardID":"b2","EnglishCardName":"Beta","ArchetypeID":2,"Rarity":"Promo","Formats":1},
        {"CardID":"s1","EnglishCardName":"Gamma","ArchetypeID":3,"Rarity":"Common","Formats":9}]},
        "dust-table_0.1":{"tables":[{"filter":"Rarity = 'Common'","maxCards":3},{"filter":"Rarity = 'Rare'","maxCards":2}]},
        "dust-value-type_0.0":{"item":{"item":"Trade"}},"deck-rules-manifest_0.0":{"manifest":{"Standard":["rules"]}},
        "rules":{"rules":{"format":"Standard","validCardsForFormatQuery":"Formats LIKE '%STANDARD%'",
        "deckRules":[{"ruleLocID":"card_count_rule","count":4}]}},
        "localization_0.0":{"en":{"global_number":"{0}","global_number_stat":"{0}/{1}"}}}}
        """;

    // Collects the asset bundles of the card-inspected events the telemetry sends.
    static readonly List<string> shown = new List<string>();
    /// <summary>
    /// Each telemetry event is expected to carry asset_bundle_name; the cast and the indexer throw
    /// if it is missing.
    /// </summary>
    class Collector : IEndpoint
    {
        public Task SendEvent(string name, IDictionary<string, object> data) { shown.Add((string)data["asset_bundle_name"]); return Task.CompletedTask; }
    }

    /// <summary>
    /// Boot refills these fields, so each test gets fresh objects.
    /// </summary>
    HUBEditDeckController editor; AddCardOverlayManager overlay; ModifiedDeckPanel panel; PopulateCollectionDrawer drawer; ScrollRect scroll;
    RarityDrawerParts rarities; CardPurchasePopupParts popup; LocText rarityCount, rarityLabel, inDeck, buyText, owned; Button add, remove;
    GameObject buy, unownedIcon, uncraftable, cam;

    /// <summary>
    /// A parent that is null or destroyed leaves the part at the root.
    /// </summary>
    static T Part<T>(Component parent) where T : Component
    {
        var c = new GameObject(typeof(T).Name).AddComponent<T>();
        c.transform.SetParent(parent ? parent.transform : null);
        return c;
    }
    /// <summary>
    /// The startResourceId is global_number, which the seed defines as "{0}", so these texts show
    /// plain numbers.
    /// </summary>
    static LocText Text(Component parent)
    {
        var t = Part<TextMeshProUGUI>(parent).gameObject.AddComponent<LocText>();
        t.startResourceId = "global_number";
        return t;
    }
    static RectTransform Rect(Component parent, float x, float y, float w, float h)
    {
        var r = Part<RectTransform>(parent);
        r.position = new Vector3(x, y);
        r.sizeDelta = new Vector2(w, h);
        return r;
    }
    /// <summary>
    /// Joins the TMP text of each component with single spaces, so a whole row of labels can be
    /// checked in one string.
    /// </summary>
    static string Of(params Component[] texts) => string.Join(" ", texts.Select(c => c.GetComponent<TMP_Text>().text));
    /// <summary>
    /// Arguments come in name/value pairs; an odd count throws on the missing value.
    /// </summary>
    static void Set(object o, params object[] f) { for (int i = 0; i < f.Length; i += 2) EngineHost.SetField(o, (string)f[i], f[i + 1]); }

    // Managers as GameManager starts them, then the deck editor screen wired as its scene holds it, editing the seeded deck.
    void Boot()
    {
        // The collected list is static, so it must be cleared before each test.
        shown.Clear();
        TestScene.Reset(Seed);
        Set(TestScene.Add<TelemetryComponent>(), "_manager", new TelemetryManager(new Collector()));
        TestScene.Initialize(TestScene.Add<ConfigManager>(), TestScene.Add<LocalizationConfigManager>(), TestScene.Add<CardDatabaseManager>(), TestScene.Add<CommandLineOptionsProvider>(),
            TestScene.Add<PlayerInventoryManager>(), TestScene.Add<DustManager>(), TestScene.Add<DeckValidationManager>(),
            TestScene.Add<TelemetryManagerWrapper>(), TestScene.Add<OverlayManager>());
        // Waits until the dust table has loaded, when a1 as a Common reports a max of 3; the
        // overlay counts rely on those limits.
        Assert.True(EngineHost.StepUntil(() => DustManager.instance.GetMaxCountForCard("a1") == 3));
        EngineHost.Build(() =>
        {
            editor = Part<HUBEditDeckController>(null);
            overlay = Part<AddCardOverlayManager>(null);
            var loader = Part<CardBasicGraphicLoader>(overlay);
            Part<MeshRenderer>(loader);
            var option = EngineHost.CreatePrefab("Rarity").AddComponent<CardCountStackParts>();
            option.gameObject.AddComponent<Button>();
            Set(option, "cardImageLoader", option.gameObject.AddComponent<AssetBundleGraphicLoader>(), "topCountText", Text(option));
            Set(rarities = Part<RarityDrawerParts>(overlay), "rarityOptionPrefab", option, "optionsParent", overlay.transform);
            var parts = Part<AddCardPurchaseParts>(overlay);
            buy = parts.gameObject;
            Set(parts, "buttonText", buyText = Text(parts), "defaultIcon", Part<Image>(parts).gameObject, "errorIcon", unownedIcon = Part<Image>(parts).gameObject);
            Set(popup = Part<CardPurchasePopupParts>(overlay), "ownedCountText", owned = Text(popup));
            uncraftable = Part<AnimatedSetActive>(overlay).gameObject;
            cam = Part<Camera>(overlay).gameObject;
            Set(overlay, "centerCardGraphicLoader", loader, "rarityCountText", rarityCount = Text(overlay), "rarityCountLabel", rarityLabel = Text(overlay),
                "cardsAmountInDeckText", inDeck = Text(overlay), "rarityDrawerParts", rarities, "deckEditor", editor, "removeButton", remove = Part<Button>(overlay),
                "addButton", add = Part<Button>(overlay), "addCardPurchaseParts", parts, "cardPurchasePopup", popup,
                "uncraftableIndicator", uncraftable.GetComponent<AnimatedSetActive>(), "cardCamera", cam.GetComponent<Camera>());
            Set(editor, "deckPanel", panel = Part<ModifiedDeckPanel>(editor), "collectionDrawer", drawer = Part<PopulateCollectionDrawer>(editor),
                "addCardOverlay", overlay, "collectionScroll", scroll = Part<ScrollRect>(editor));
        });
        // Edits the cached copy of deck d; the server copy changes only when the editor saves.
        InventoryService.deck.TryGetCachedCollection("d", out var deck);
        editor.EditDeck(deck);
        EngineHost.Step();
    }

    [Fact]
    public void CardOverlayFromTheDeckAddsRemovesBuysAndMovesOn()
    {
        Boot();
        // In DeckStacks, index 0 is the Alpha stack. The deck holds 4 Alpha copies against the
        // Common cap of 3 for the selected a1, hence "4/3"; with that over the limit, add is
        // disabled.
        overlay.Setup(panel.DeckStacks[0], Loc.DECK);
        Assert.Same(overlay, OverlayManager.instance.currentOverlay);
        Assert.Equal("1 rarity_available 4/3 ui_purchase_common", Of(rarityCount, rarityLabel, inDeck, buyText));
        Assert.True(!add.interactable && remove.interactable && buy.activeSelf);
        // Per-rarity counts in the deck: a1 1, a2 3, a3 0.
        Assert.Equal("1 3 0", Of(rarities.RarityOptions.Select(o => o.GetComponentInChildren<LocText>()).ToArray()));

        rarities.RarityOptions[1].GetComponent<Button>().onClick.Invoke();
        // a2 is not owned, so the count label and the purchase text switch to their unowned keys.
        Assert.Equal("3 ui_filters_unowned_cards ui_purchase_unowned", Of(rarityCount, rarityLabel, buyText));
        Assert.True(unownedIcon.activeSelf);
        overlay.PurchaseCardButtonActions();
        Assert.True(popup.gameObject.activeSelf);
        // The purchase popup offers 2, the Rare cap, with 0 of 2 owned.
        Assert.Equal((2, "0/2"), (popup.NumberToPurchase, Of(owned)));

        overlay.RemoveClicked();
        // Removing one a2 leaves 3 Alpha copies against the Rare cap of 2, which enables add.
        Assert.Equal("3/2", Of(inDeck));
        Assert.True(add.interactable);
        rarities.RarityOptions[2].GetComponent<Button>().onClick.Invoke(); // a3 is not a Standard card and has no copy in the deck
        Assert.True(!add.interactable && remove.interactable);
        rarities.RarityOptions[1].GetComponent<Button>().onClick.Invoke();
        overlay.AddClicked();
        // Adding with a2 selected puts the copy back, so the deck holds 3 a2 again.
        Assert.Equal(3, editor.WorkingDeck.QuantityOf("a2"));
        Assert.False(add.interactable);
        for (int i = 0; i < 3; i++) overlay.RemoveClicked();
        // Three more removals empty a2, and the purchase target moves to a1, the card still in the
        // deck.
        Assert.Equal("a1", popup.PurchaseCard.CardID);
        overlay.RemoveClicked();
        // The last removal takes out a1, leaving only b1, and the overlay moves on to the Beta
        // stack.
        Assert.Equal(new Dictionary<string, int> { ["b1"] = 1 }, editor.WorkingDeck.Deck.cards);
        Assert.Equal("1/4", Of(inDeck));
        Assert.Equal(new[] { "b1", "b2" }, rarities.RarityOptions.Select(o => o.StoredCard.CardID)); // the owned rarity missing from the deck too
        rarities.RarityOptions[0].GetComponent<Button>().onClick.Invoke();
        // b1 has an exchange value of 0, so the uncraftable indicator shows and no purchase is
        // offered.
        Assert.True(uncraftable.activeSelf && !buy.activeSelf && !popup.gameObject.activeSelf);
        // The editor saves the deck to the server on its own; this waits up to 100 steps of one
        // second each.
        Assert.True(EngineHost.StepUntil(() => ServerState.Current.decks["d"].cards.Count == 1, 100, 1f));

        overlay.CloseAddCardOverlay();
        EngineHost.Step();
        // Every card inspected, in order, sent one event; moving to another rarity or stack counts
        // as an inspection.
        Assert.Equal(new[] { "a1", "a2", "a3", "a2", "a1", "b2", "b1" }, shown);
    }

    [Fact]
    public void CardOverlayFromTheCollectionStaysAndItsCameraFollowsIt()
    {
        Boot();
        // With the collection sorted by name, index 2 is the Gamma stack, s1 with 3 owned.
        overlay.Setup(drawer.CollectionStacks[2], Loc.COLLECTION);
        overlay.AddClicked();
        // Adding from the collection leaves the overlay open: 2 still available and 1 in the deck.
        Assert.Equal("2 1", Of(rarityCount, inDeck));
        overlay.RemoveClicked();
        Assert.Equal("3 0", Of(rarityCount, inDeck));
        // With none of the card in the deck, remove is disabled.
        Assert.False(remove.interactable);

        EngineHost.Step();
        Assert.True(cam.activeSelf);
        var other = Part<OverlayScreenGroup>(null);
        // Another overlay group taking focus hides this overlay's card camera, and it comes back
        // once that group deactivates.
        other.Activate(); EngineHost.Step();
        Assert.False(cam.activeSelf);
        other.Deactivate(); EngineHost.Step();
        Assert.True(cam.activeSelf);
        overlay.CloseAddCardOverlay(); EngineHost.Step();
        // Closing the overlay also takes the camera out of the hierarchy.
        Assert.False(cam.activeInHierarchy);
    }

    [Fact]
    public void CardDragClonesTheStubAndADropOrReleaseUndoesIt()
    {
        Boot();
        RectTransform canvas = null, stub = null;
        CardDropTarget target = null; CardEditorDrag drag = null; GameObject glow = null;
        EngineHost.Build(() =>
        {
            Part<EventSystem>(null).gameObject.AddComponent<StandaloneInputModule>();
            // The canvas is 1000 by 1000 centred at (500, 500); the stub at (100, 100) sits in the
            // corner, and the drop area at (700, 500) is far from it.
            canvas = Rect(null, 500, 500, 1000, 1000);
            canvas.gameObject.AddComponent<Canvas>();
            var s = (stub = Rect(canvas, 100, 100, 80, 110)).gameObject;
            s.AddComponent<InvisibleUIRaycastTarget>();
            Set(s.AddComponent<CardStubParts>(), "countDisplays", new[] { Part<Image>(stub).gameObject });
            Set(drag = s.AddComponent<CardEditorDrag>(), "cardStubButton", s.AddComponent<Button>());
            var area = Rect(canvas, 700, 500, 200, 200);
            area.gameObject.AddComponent<Image>();
            Set(target = area.gameObject.AddComponent<CardDropTarget>(), "deckController", editor, "highlight", glow = Part<Image>(area).gameObject);
        });
        drag.DeckController = editor;
        // The drag is set up as a clone from the Gamma collection stack, with the canvas as the
        // clone's parent and the area as its only target.
        drag.SetupClonedDrag(true, drawer.CollectionStacks[2], canvas, target);
        Assert.False(glow.activeSelf);
        overlay.Setup(panel.DeckStacks[0], Loc.DECK);
        void Mouse(float x, float y, bool down) { EngineHost.SetMousePosition(new Vector2(x, y)); EngineHost.SetMouseButton(0, down); EngineHost.Step(); }
        // True while dragging when the canvas has the extra holder child, the glow matches the
        // editor's static drag flag, and both the scroll and the stub button are switched off; all
        // of these flip back when the drag ends.
        bool Dragging(int children) => canvas.childCount == children && glow.activeSelf == HUBEditDeckController.IsEditorDragging
            && scroll.enabled != glow.activeSelf && stub.GetComponent<Button>().interactable != glow.activeSelf;

        // The press is 10 pixels right of and 5 below the stub's centre, and the clone keeps that
        // offset: moving to (400, 300) puts the holder at (390, 305).
        Mouse(110, 95, true);
        Mouse(400, 300, true);
        var holder = (RectTransform)canvas.GetChild(2);
        var clone = holder.GetChild(0);
        // The holder copies the stub's size and is scaled up by 1.1.
        Assert.Equal((new Vector2(80, 110), new Vector3(1.1f, 1.1f, 1f), new Vector3(390, 305)), (holder.sizeDelta, holder.localScale, holder.position));
        // The clone's count display is hidden and it does not take raycasts, so it cannot block
        // the drop target under it.
        Assert.False(clone.GetChild(0).gameObject.activeSelf || clone.GetComponent<InvisibleUIRaycastTarget>().raycastTarget);
        Assert.True(stub.GetChild(0).gameObject.activeSelf && glow.activeSelf && Dragging(3));
        // Starting a drag closes the open card overlay.
        Assert.Null(OverlayManager.instance.currentOverlay);
        Mouse(700, 500, true);
        Mouse(700, 500, false);
        // Releasing over the drop area adds one s1 to the deck and removes the clone.
        Assert.Equal(1, editor.WorkingDeck.QuantityOf("s1"));
        Assert.True(!glow.activeSelf && Dragging(2));

        Mouse(110, 95, true);
        Mouse(300, 300, true);
        // A release away from the target adds nothing and still cleans up the clone.
        Mouse(300, 300, false);
        Assert.True(!glow.activeSelf && Dragging(2));

        Mouse(300, 300, true);
        // Calls OnBeginDrag directly, with a press position at the stub's centre.
        drag.OnBeginDrag(new PointerEventData(EventSystem.current) { pressPosition = new Vector2(100, 100) });
        Assert.True(Dragging(3));
        Mouse(300, 300, false);
        EngineHost.Step();
        Assert.True(!glow.activeSelf && Dragging(2));

        // A stub without a raycast target still drags.
        Object.Destroy(stub.GetComponent<InvisibleUIRaycastTarget>());
        Mouse(300, 300, true);
        drag.OnBeginDrag(new PointerEventData(EventSystem.current) { pressPosition = new Vector2(100, 100) });
        Assert.True(glow.activeSelf && Dragging(3));
        Mouse(300, 300, false);
        EngineHost.Step();
        Assert.True(!glow.activeSelf && Dragging(2));

        // Without a canvas or a target the cloned drag never starts, so the editor stays unlocked
        // and no holder is added.
        drag.SetupClonedDrag(true, drawer.CollectionStacks[2]);
        drag.OnBeginDrag(new PointerEventData(EventSystem.current));
        Assert.True(!HUBEditDeckController.IsEditorDragging && scroll.enabled && canvas.childCount == 2);
    }

    [Fact]
    public void CardStacksShowCountsAndImagesAndCollectionResorts()
    {
        Boot();
        // Writes a file named after the bundle into streaming assets so the thumbnail can load it
        // from disk.
        File.WriteAllText(Path.Combine(Directory.CreateDirectory(Application.streamingAssetsPath).FullName, "t9-a1"), "bundle");
        CardCountStackParts stack = null; CardBasicGraphicLoader loader = null; Camera cardCam = null; LocText top = null, bottom = null;
        var loading = new List<TextMeshProUGUI>();
        EngineHost.Build(() =>
        {
            stack = Part<CardCountStackParts>(null);
            Set(loader = Part<CardBasicGraphicLoader>(stack), "renderCamera", cardCam = Part<Camera>(loader));
            for (int i = 0; i < 3; i++) loading.Add(Part<TextMeshProUGUI>(stack));
            Set(stack, "cardNameText", loading[0], "cardFileText", loading[1], "cardInfoText", loading[2], "topCountText", top = Text(stack),
                "bottomCountText", bottom = Text(stack), "cardImageLoader", loader);
        });
        stack.Setup(drawer.CollectionStacks[0].Cards[0], "t9-a1", isThumbnail: true);
        EngineHost.Step(); EngineHost.Step();
        // A loaded bundle replaces the rendered card: the render camera is off and the placeholder
        // texts are hidden.
        Assert.True(loader.LoadedBundleName == "t9-a1" && !cardCam.enabled && !loading.Any(t => t.gameObject.activeSelf));
        stack.Setup(drawer.CollectionStacks[0].Cards[1], "a2", isThumbnail: false);
        EngineHost.Step(); EngineHost.Step();
        // With no bundle file the card is rendered by the camera instead, with the loading texts
        // shown and a2's parallel holo flag applied.
        Assert.True(loader.LoadedBundleName == null && cardCam.enabled && loader.IsParallelHolo && loading.All(t => t.gameObject.activeSelf));
        stack.SetTopQuantity(2);
        // A negative quantity hides the bottom count, while a positive one shows as a bare number.
        stack.SetBottomQuantity(-1);
        Assert.Equal("2", Of(top));
        Assert.True(top.gameObject.activeSelf && !bottom.gameObject.activeSelf);

        string Names() => string.Join(" ", drawer.CollectionStacks.Select(s => s.EnglishCardName()));
        Assert.Equal("Alpha Beta Gamma", Names());
        drawer.sortOption = PopulateCollectionDrawer.SortOption.OWNED_QUANTITY;
        Part<ApplySortingAndFilterOptionsActions>(null).Apply();
        // Sorting by owned quantity puts Gamma, with 3 owned, ahead of the others.
        Assert.Equal("Gamma Alpha Beta", Names());
    }
}
