/*
 * Checks the player inventory manager against a scripted server: owned card counts copied into the
 * card database, deck and outfit saves that wait for a burst delay or follow preference switches,
 * starter and debug deck lists, refreshes after grants and migration, a command-line deck, and
 * kiosk controllers that keep nothing. Each test calls Boot, which resets the scene from a JSON
 * server document and initializes the managers in a fixed order. The test then advances time with
 * EngineHost.Step and reads back ServerState.Current and a per-instance temporary data folder that
 * Dispose deletes.
 */
using System;
using System.IO;
using System.Linq;
using CardDatabase.DataAccess;
using LANNOLIX.PlayerInventory;
using RainierClientSDK;
using RainierClientSDK.Inventory;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.source.DataTypes;
using SharedSDKUtils;
using UnityEngine;
using Xunit;

public class InventoryTests : IDisposable
{
    /// <summary>
    /// The server owns 2 of c7a and 1 of c7b, and the database has three rows: c7a and c7b in
    /// archetype 7, and the unowned c8 in archetype 8. The fragment leaves configDocuments open, so
    /// text that Boot places after it lands inside configDocuments.
    /// </summary>
    const string Cards = """
        "cards":{"c7a":2,"c7b":1},"configDocuments":{"card-database_0.0":{"cards":[
        {"CardID":"c7a","EnglishCardName":"Seven","ArchetypeID":7,"Rarity":"Common","Formats":1},
        {"CardID":"c7b","EnglishCardName":"Seven","ArchetypeID":7,"Rarity":"Rare","Formats":1},
        {"CardID":"c8","EnglishCardName":"Eight","ArchetypeID":8,"Rarity":"Common","Formats":1}]}
        """;
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own folder and its deck
    /// files never meet another test's.
    /// </summary>
    string dir = Path.Combine(Path.GetTempPath(), "t3inv-" + Guid.NewGuid().ToString("N"));
    public void Dispose() { if (Directory.Exists(dir)) Directory.Delete(dir, true); }

    /// <summary>
    /// docs is inserted before configDocuments is closed and extra before the root object is
    /// closed, so docs adds config documents and extra adds top-level server keys.
    /// </summary>
    PlayerInventoryManager Boot(string docs = "", string extra = "", string[] args = null)
    {
        TestScene.Reset($$"""{"localDataPath":"{{dir}}","accountID":"a1",{{Cards}}{{docs}}}{{extra}}}""");
        var cl = TestScene.Add<CommandLineOptionsProvider>();
        // The options are read before Initialize, so the managers see the command line when they
        // start.
        cl.ReadOptions(args ?? new string[0]);
        var pim = TestScene.Add<PlayerInventoryManager>();
        ManagerBase[] managers = { TestScene.Add<ConfigManager>(), TestScene.Add<CardDatabaseManager>(), cl, pim };
        // DeckValidationManager is added only when args is passed, even an empty array. Only the
        // command-line deck test passes args.
        TestScene.Initialize(args == null ? managers : managers.Append(TestScene.Add<DeckValidationManager>()).ToArray());
        return pim;
    }

    static CardDataRow Row(string id) => CardDatabaseManager.instance.TryGetCardFromDatabase(id);
    /// <summary>
    /// The import's success flag is ignored. The default list gives two c7a and one c8.
    /// </summary>
    static DeckInfo Deck(string name, string cards = "c7a,c7a,c8") { DeckInfo.TryImportDeckEditorCardsString(cards, out var d); d.deckName = name; return d; }
    /// <summary>
    /// The a1 segment matches the accountID that Boot writes into the server document.
    /// </summary>
    string DeckFile(DeckInfo d) => Path.Combine(dir, "a1", "decks", d.deckID + ".json");
    /// <summary>
    /// Returns the number of collection saves the scripted server counted under that name, or 0 if
    /// none were made.
    /// </summary>
    static int Saves(string name) => ServerState.Current.collectionSaves.TryGetValue(name, out var n) ? n : 0;

    [Fact]
    public void CardDatabaseLoadsAndOwnedCountsFollowTheServer()
    {
        var pim = Boot();
        Assert.Equal(new[] { "card-database_0.0" }, pim.cardDbConfigs);
        Assert.Equal(2, Row("c7a").OwnedQuantity);
        // Archetype 7 sums c7a and c7b, 2 + 1 = 3. Archetype 8 holds only the unowned c8, so it
        // gives 0.
        Assert.Equal(3, pim.DBOwnedQuantityUpdater.GetOwnedQuantityForArchetype(7));
        Assert.Equal(0, pim.DBOwnedQuantityUpdater.GetOwnedQuantityForArchetype(8));
        // SelectAsync takes a filter expression over the database columns.
        Assert.Equal(new[] { "c7a", "c7b" }, CardDatabaseManager.instance.SelectAsync("ArchetypeID = 7", false).Result.Select(c => c.CardID).OrderBy(i => i));
        Assert.Equal(new[] { "c7a" }, CardDatabaseManager.instance.SelectAsync("Rarity = 'Common'", false).Result.Select(c => c.CardID));

        // Removing c7a on the server changes nothing locally until the inventory service fetches
        // owned cards again and the updater copies them into the database. Archetype 7 then falls
        // to the 1 of c7b.
        ServerState.Current.cards.Remove("c7a");
        InventoryService.GetOwnedCardsAsync(null, null).Wait();
        pim.DBOwnedQuantityUpdater.UpdateCardDatabaseOwnedCards();
        Assert.Equal(0, Row("c7a").OwnedQuantity);
        Assert.Equal(1, pim.DBOwnedQuantityUpdater.GetOwnedQuantityForArchetype(7));
    }

    [Fact]
    public void DeckSavesFollowTheBurstDelayAndThePrefs()
    {
        var pim = Boot();
        var saved = Deck("Saved");
        // SaveDeck writes the file and reaches the server at once, which counts as the first save.
        pim.SaveDeck(saved);
        Assert.True(File.Exists(DeckFile(saved)));
        Assert.Equal(1, Saves("decks"));
        Assert.Equal("Saved", ServerState.Current.decks[saved.deckID].deckName);

        var a = Deck("A");
        // UpdateDeckInInventory only puts the deck in the service cache. The server copy waits for
        // the delay.
        pim.UpdateDeckInInventory(a);
        Assert.True(InventoryService.deck.TryGetCachedCollection(a.deckID, out _));
        // B is edited 15 s after A, and by 29 s nothing has been sent. After 31.1 s one save
        // carries both edits, giving 2 saves and 3 server decks. So B's edit does not restart the
        // delay, which counts from the burst's first edit.
        EngineHost.Step(15f);
        pim.UpdateDeckInInventory(Deck("B"));
        EngineHost.Step(14f);
        Assert.Equal(1, Saves("decks"));
        EngineHost.Step(2f); EngineHost.Step(0.1f);
        Assert.Equal((2, 3), (Saves("decks"), ServerState.Current.decks.Count));
        // Once the pending edits are sent, another 31 s sends nothing more.
        EngineHost.Step(31f); EngineHost.Step(0.1f);
        Assert.Equal(2, Saves("decks"));

        pim.UpdateDeckInInventory(Deck("C"));
        // A direct save right after editing C counts as the third save, and the delay that C
        // started sends no extra save afterwards.
        Assert.True(pim.SaveDecksToServiceAsync().Result);
        EngineHost.Step(31f); EngineHost.Step(0.1f);
        Assert.Equal(3, Saves("decks"));

        // With auto-save on, deleting removes both the file and the server copy. Nothing after the
        // preferences are turned off reaches the server, so this delete is the fourth save the
        // assertion expects.
        pim.DeleteDeckInInventory(a);
        Assert.False(File.Exists(DeckFile(a)) || ServerState.Current.decks.ContainsKey(a.deckID));

        // With both preferences at 0, SaveDeck writes no file, the delay sends nothing, and an
        // unforced service save returns false.
        PlayerPrefs.SetInt(PlayerInventoryManager.PREFS_DECK_AUTO_SAVE_TO_DISK, 0);
        PlayerPrefs.SetInt(PlayerInventoryManager.PREFS_DECK_AUTO_SAVE_TO_SERVICE, 0);
        var d = Deck("Off");
        pim.SaveDeck(d);
        Assert.False(File.Exists(DeckFile(d)));
        EngineHost.Step(31f); EngineHost.Step(0.1f);
        Assert.False(pim.SaveDecksToServiceAsync().Result);
        Assert.Equal((4, false), (Saves("decks"), ServerState.Current.decks.ContainsKey(d.deckID)));
        // force bypasses both preferences for disk and for service.
        pim.SaveDecksToDisk(force: true);
        Assert.True(File.Exists(DeckFile(d)));
        Assert.True(pim.SaveDecksToServiceAsync(force: true).Result);
        Assert.True(ServerState.Current.decks.ContainsKey(d.deckID));
        // The deck's file is removed, but with service auto-save off the server copy stays.
        pim.DeleteDeckInInventory(d);
        Assert.False(File.Exists(DeckFile(d)));
        Assert.True(ServerState.Current.decks.ContainsKey(d.deckID));
    }

    [Fact]
    public void OutfitEditsReachTheServerInOneDelayedSave()
    {
        var pim = Boot();
        var o1 = new Outfit { outfitName = "one" };
        // Two outfits edited at once are both absent at 29 s and arrive together in one save after
        // 31.1 s.
        pim.UpdateOutfitInInventory(o1);
        pim.UpdateOutfitInInventory(new Outfit { outfitName = "two" });
        EngineHost.Step(29f);
        Assert.Empty(ServerState.Current.outfits);
        EngineHost.Step(2f); EngineHost.Step(0.1f);
        Assert.Equal(new[] { "one", "two" }, ServerState.Current.outfits.Values.Select(o => o.outfitName).OrderBy(n => n));
        Assert.Equal(1, Saves("outfits"));

        // The same instance is edited again, so the server entry under its outfitId is renamed and
        // no outfit is added. The direct save counts once, and the timer the edit started adds no
        // second save.
        o1.outfitName = "renamed";
        pim.UpdateOutfitInInventory(o1);
        Assert.True(pim.SaveOutfitsToServiceAsync().Result);
        EngineHost.Step(31f); EngineHost.Step(0.1f);
        Assert.Equal(2, Saves("outfits"));
        Assert.Equal("renamed", ServerState.Current.outfits[o1.outfitId].outfitName);
    }

    [Fact]
    public void StarterAndDebugDecks()
    {
        // The starter list is built without a booted scene, in this fixed order.
        var decks = DeckRegistry.GetInitialDeckList();
        Assert.Equal(new[] { "PikaRom", "darkwater", "gardeon", "Hit and Run", "Lure", "SlowDuck", "ReshiZard" }, decks.Select(d => d.deckName));
        var pika = decks[0];
        // The first deck holds 60 cards in 20 distinct ids, 15 of them ec_4.
        Assert.Equal((60, 20, 15), (pika.cards.Values.Sum(), pika.cards.Count, pika.cards["ec_4"]));
        Assert.Equal(("DB_PC_Pokeballs", "CS_TrainersToolkit", "CN_PremiumTrainerPikachu_MTL"), (pika.deckBox, pika.sleeve, pika.coin));
        Assert.All(decks, d => Assert.True(d.cards.Count > 0 && d.deckBox != null && d.sleeve != null && d.coin != null));

        Boot();
        // The debug decks go into the deck service cache. ToDictionary would throw on a repeated
        // name, so the count of 10 also shows every name is distinct.
        DeckRegistry.Debug_AddSM9Decks();
        var cached = new System.Collections.Generic.Dictionary<string, DeckInfo>();
        InventoryService.deck.GetCachedCollections(ref cached);
        var byName = cached.Values.ToDictionary(d => d.deckName);
        Assert.Equal(10, byName.Count);
        Assert.Equal(2, byName["sm9Psychic"].cards["sm9_58"]);
        Assert.Equal((7, 4, 4), (byName["sm9Dragon"].cards["ec_1"], byName["sm9Dragon"].cards["sm9_190"], byName["sm9Dragon"].cards["sm9_8"]));
        Assert.Equal(60, byName["sm9Fighting"].cards.Values.Sum());
    }

    [Fact]
    public void GrantsAndMigrationRefreshOwnedCounts()
    {
        var pim = Boot();
        // The server and the fetched inventory now both hold 4 of c8, but the database keeps 0
        // until a grant triggers a refresh.
        ServerState.Current.cards["c8"] = 4;
        InventoryService.GetOwnedCardsAsync(null, null).Wait();
        // Deck box and avatar grants leave owned card counts alone. The later coin and sleeve
        // grants copy the 4 in.
        pim.UpdateAfterItemSetGrants(new[] { new ItemData { itemType = ItemData.ItemType.DeckBox }, new ItemData { itemType = ItemData.ItemType.Avatar } });
        Assert.Equal(0, Row("c8").OwnedQuantity);
        pim.UpdateAfterItemSetGrants(new[] { new ItemData { itemType = ItemData.ItemType.Coin }, new ItemData { itemType = ItemData.ItemType.CardSleeves } });
        Assert.Equal(4, Row("c8").OwnedQuantity);

        ServerState.Current.cards["c8"] = 1;
        // Migration is awaited without a prior fetch and still shows the server's 1, so it fetches
        // owned cards itself.
        pim.UpdateInventoryAfterMigration().Wait();
        Assert.Equal(1, pim.DBOwnedQuantityUpdater.GetOwnedQuantityForArchetype(8));

        var rainier = TestScene.Add<RainierManager>();
        var menu = TestScene.Add<MainMenuController>();
        menu.shopScreenController = TestScene.Add<ShopScreenController>();
        // A frame lets the newly added components start before the update.
        EngineHost.Step();
        ServerState.Current.cards["c8"] = 3;
        InventoryService.GetOwnedCardsAsync(null, null).Wait();
        // The update reaches both the database row and the shop screen's own cardCollection.
        pim.UpdateFrontEndForCardInventoryChange();
        Assert.Equal(3, Row("c8").OwnedQuantity);
        Assert.Equal(3, menu.shopScreenController.cardCollection["c8"]);
    }

    [Fact]
    public void CommandLineDeckReplacesValidStandardDecksOfItsName()
    {
        // Standard decks must pass a deck rule with count 3 and use cards that match the Formats
        // filter.
        const string rules = """
            ,"deck-rules-manifest_0.0":{"manifest":{"Standard":["deck-rules-standard_0.0"]}},
            "deck-rules-standard_0.0":{"rules":{"format":"Standard","validCardsForFormatQuery":"Formats LIKE '%STANDARD%'",
              "deckRules":[{"ruleLocID":"size_rule","count":3}]}}
            """;
        // Two server decks named Mine: valid with three cards, and short with one card, which
        // fails the count-3 rule. A third deck, other, has a different name.
        const string decks = """
            ,"decks":{"valid":{"deckName":"Mine","cards":{"c7a":2,"c7b":1}},"short":{"deckName":"Mine","cards":{"c7a":1}},
              "other":{"deckName":"Other","cards":{"c7a":2,"c7b":1}}}
            """;
        // The command line deck is saved as Mine. Of the decks with that name, only the one that
        // passes Standard validation is removed, so short and other remain.
        Boot(rules, decks, new[] { "-customDeck", "c7b,c8,c8", "-customDeckName", "Mine" });
        var mine = ServerState.Current.decks.Values.Single(d => d.cards.ContainsKey("c8"));
        Assert.Equal("Mine", mine.deckName);
        Assert.Equal(new[] { "other", "short" }, ServerState.Current.decks.Keys.Where(k => ServerState.Current.decks[k] != mine).OrderBy(k => k));
    }

    [Fact]
    public void KioskControllersKeepNothingAndReportSuccess()
    {
        Boot();
        var deck = DeckInventoryControllerFactory.CreateForMode(ManagerMode.Option.Kiosk);
        var d = Deck("Kiosk");
        // Kiosk controllers accept every call and report success. Yet the deck never gets an id,
        // 31 s later the server holds no decks, outfits or currencies, and no save is counted.
        deck.SaveDeck(d, null);
        deck.UpdateDeckInInventory(d, null);
        Assert.True(deck.SaveDecksToServiceAsync(true, null).Result);
        var outfits = OutfitInventoryControllerFactory.CreateForMode(ManagerMode.Option.Kiosk);
        outfits.UpdateOutfitInInventory(new Outfit(), null);
        Assert.True(outfits.SaveOutfitsToServiceAsync(true, null).Result);
        Assert.True(CardInventoryControllerFactory.CreateForMode(ManagerMode.Option.Kiosk).UpdateCardCollectionAsync(null).Result);
        CurrencyInventoryControllerFactory.CreateForMode(ManagerMode.Option.Kiosk).Debug_GrantAllCurrencyAsync().Wait();
        EngineHost.Step(31f);
        Assert.Null(d.deckID);
        Assert.Empty(ServerState.Current.decks);
        Assert.Empty(ServerState.Current.outfits);
        Assert.Empty(ServerState.Current.currencies);
        Assert.Equal(0, Saves("decks") + Saves("outfits"));
    }
}
