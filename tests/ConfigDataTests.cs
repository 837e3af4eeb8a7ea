using System;
using System.Linq;
using System.Threading.Tasks;
using MatchLogic;
using RainierClientSDK;
using SharedLogicUtils.source.DataTypes;
using SharedSDKUtils;
using UnityEngine;
using Xunit;
using Gate = ProfileServiceManager.TimeGatedRequest;

public class ConfigDataTests
{
    static string Sets(string id) => $"{{'itemsets':{{'{id}':{{'id':'{id}'}}}}}}";

    static string ItemSetSeed(string extraSet) => "{'configDocuments':{" +
        $"'item-set-database_0.0':{Sets("a")},'item-set-database-avatar_0.0':{Sets("b")},'item-set-database-deck-customization_0.0':{Sets("c")}," +
        $"'set-manifest_0.0':{{'manifest':{{'sets':['x']}}}},'item-set-database-x_0.0':{Sets(extraSet)}}}}}";

    [Fact]
    public void ItemSetsMergeFixedDocumentsAndManifestSetsBehindATimeGate()
    {
        TestScene.Reset(ItemSetSeed("d"));
        var sets = TestScene.Add<ItemSetDatabaseManager>();
        TestScene.Initialize(TestScene.Add<ConfigManager>(), sets);
        Assert.Equal(new[] { "a", "b", "c", "d" }, sets.ItemSets.Keys.OrderBy(k => k));
        Assert.True(sets.TryGetItemSet("D", out var set));
        Assert.Equal("d", set.id);

        // A missing document adds no sets; the others are still published.
        TestScene.Reset(ItemSetSeed("a").Replace("item-set-database-avatar_0.0", "unused"));
        sets = TestScene.Add<ItemSetDatabaseManager>();
        var host = TestScene.Add<ConfigManager>();
        TestScene.Initialize(host, sets);
        Assert.Equal(new[] { "a", "c" }, sets.ItemSets.Keys.OrderBy(k => k));

        int runs = 0;
        var pending = new TaskCompletionSource<bool>();
        var gate = new Gate(() => { runs++; return pending.Task; }, 2f);
        Gate.ResultCode Run() { host.StartCoroutine(gate.DoRequest()); EngineHost.Step(); return gate.GetResult(); }

        host.StartCoroutine(gate.DoRequest());
        EngineHost.Step();
        Assert.Equal(Gate.ResultCode.REQUEST_BLOCKED_ALREADY_REQUESTING, Run());
        pending.SetResult(false);
        EngineHost.Step();
        Assert.Equal(Gate.ResultCode.REQUEST_FAILED, gate.GetResult());
        pending = new TaskCompletionSource<bool>();
        pending.SetResult(true);
        Assert.Equal(Gate.ResultCode.REQUEST_BLOCKED_TIME_GATE, Run());
        EngineHost.Step(2f);
        Assert.Equal(Gate.ResultCode.REQUEST_SUCCESS, Run());
        Assert.Equal(2, runs);
    }

    [Fact]
    public void ShopLoadsLivePagesOfKnownTypesInManifestOrder()
    {
        TestScene.Reset("{'configDocuments':{'shop-pages-manifest_0.0':{'manifest':{'livePages':[" +
            "{'configName':'p1','configVersion':'0.0'},{'configName':'p2','configVersion':'0.0'},{'configName':'gone','configVersion':'0.0'},{'configName':'p4','configVersion':'0.0'},{'configName':'p3','configVersion':'0.0'}]}}," +
            "'p1_0.0':{'pageData':{'typeKey':'featured','collections':[{'keyName':'hero'},{'keyName':'absent'}]},'hero':{'item':'h'}}," +
            "'p2_0.0':{'pageData':{'typeKey':'raffle','collections':[]}},'p4_0.0':{'pageData':{'typeKey':'redemption'}}," +
            "'p3_0.0':{'pageData':{'typeKey':'bundles','collections':[]}}}}");
        var shop = TestScene.Add<ShopDataManager>();
        TestScene.Initialize(TestScene.Add<ConfigManager>(), shop);

        Assert.Collection(shop.LiveShopPages,
            p => Assert.Equal("h", (string)Assert.Single(Assert.IsType<ShopPageFeaturedData>(p).collections).Value["item"]),
            p => Assert.IsType<ShopPageCodeRedemptionData>(p),
            p => Assert.IsType<ShopPageBundlesData>(p));

        TestScene.Reset();
        shop = TestScene.Add<ShopDataManager>();
        TestScene.Initialize(TestScene.Add<ConfigManager>(), shop);
        Assert.Empty(shop.LiveShopPages);
    }

    [Fact]
    public void DustDustsOwnedSurplusOverTheFirstMatchingTable()
    {
        TestScene.Reset("{'cards':{'c1':6,'c2':3},'dust':{'c1':{'dustValue':10,'maxCards':4},'c2':{'dustValue':50,'maxCards':2}}," +
            "'compendiums':{'card-compendium':{'c1':'g1','c2':'g2'},'avatar-compendium_0.0':{},'deck-customization-compendium_0.0':{}}," +
            "'configDocuments':{'card-database_0.0':{'cards':[{'CardID':'c1','ArchetypeID':1},{'CardID':'c2'}]}," +
            "'dust-table_0.1':{'tables':[{'filter':'NoSuchColumn = 1','maxCards':0},{'filter':'ArchetypeID = 1','dustValue':10,'maxCards':4},{'filter':'1 = 1','dustValue':50,'maxCards':2}]}," +
            "'dust-value-type_0.0':{'item':{'item':'trade'}}}}");
        var dust = TestScene.Add<DustManager>();
        TestScene.Initialize(TestScene.Add<ConfigManager>(), TestScene.Add<CardDatabaseManager>(), TestScene.Add<CommandLineOptionsProvider>(), TestScene.Add<PlayerInventoryManager>(), dust);
        var server = ServerState.Current;
        Assert.True(EngineHost.StepUntil(() => server.cards["c2"] == 2, 500));

        Assert.Equal(4, server.cards["c1"]);
        Assert.Equal(70, server.currencies[CurrencyType.Trade]);
        Assert.Equal(new[] { 4, 2, -1 }, new[] { "c1", "c2", "c3" }.Select(dust.GetMaxCountForCard));
        Assert.Equal(4, CardDatabaseManager.instance.TryGetCardFromDatabase("c1").OwnedQuantity);
    }

    static DeckInfo Deck(int first) => new DeckInfo { deckID = "d1", deckName = "Mine", cards = Enumerable.Range(0, 15).ToDictionary(i => "c" + i, i => i == 0 ? first : 4) };

    [Fact]
    public void DeckRulesOwnershipFormatsAndActiveDeck()
    {
        var cards = string.Join(",", Enumerable.Range(0, 16).Select(i => $"{{'CardID':'c{i}','EnglishCardName':'n{i % 15}','Formats':'{(i < 15 ? "STANDARD" : "EXPANDED")}'}}"));
        TestScene.Reset("{'cards':{'c0':2," + string.Join(",", Enumerable.Range(1, 14).Select(i => $"'c{i}':4")) + "},'decks':{'d1':" +
            Newtonsoft.Json.JsonConvert.SerializeObject(Deck(4)) + "},'configDocuments':{" +
            "'card-database_0.0':{'cards':[" + cards + "]},'deck-rules-manifest_0.0':{'manifest':{'Standard':['rules-std_0.0']}}," +
            "'rules-std_0.0':{'rules':{'format':'Standard','validCardsForFormatQuery':\"Formats LIKE '%STANDARD%'\"," +
            "'deckRules':[{'ruleLocID':'size_rule','count':60},{'ruleLocID':'card_count_rule','count':4}]}}}}");
        var decks = TestScene.Add<DeckValidationManager>();
        TestScene.Initialize(TestScene.Add<ConfigManager>(), TestScene.Add<CardDatabaseManager>(), TestScene.Add<CommandLineOptionsProvider>(), TestScene.Add<PlayerInventoryManager>(), decks);
        var bad = Deck(4);
        bad.cards["c15"] = 1;

        Assert.False(decks.ValidateDeck(Deck(4), "standard", out var errors));
        Assert.Equal(new[] { "c0" }, errors.entries.Single(e => e.ruleLocID == "unowned_cards_rule").cardIDs);
        Assert.True(decks.ValidateDeckIgnoreUnowned(Deck(4), "standard"));
        Assert.False(decks.ValidateDeck(bad, "standard", out errors));
        Assert.Equal(new[] { "size_rule", "card_count_rule", "unowned_cards_rule", "format_cards_rule" }, errors.entries.Select(e => e.ruleLocID));
        Assert.Equal(new[] { "c0", "c15" }, errors.entries[1].cardIDs);
        Assert.Equal(new[] { "c15" }, errors.entries[3].cardIDs);
        var card = CardDatabaseManager.instance.TryGetCardFromDatabase("c0");
        Assert.True(decks.IsCardValidForFormat("standard", card));
        Assert.False(decks.IsCardValidForFormat("unknown", card));
        Assert.Throws<ArgumentNullException>(() => decks.IsCardValidForFormat(null, card));

        ServerState.Current.cards["c0"] = 4;
        RainierClientSDK.Inventory.InventoryService.GetOwnedCardsAsync(null, null).Wait();
        Assert.True(decks.ValidateDeck(Deck(4), "standard", out errors));
        Assert.Empty(errors.entries);
        Assert.False(decks.ValidateDeck(Deck(3), "standard", out errors));
        Assert.Equal(("size_rule", 59), (errors.entries.Single().ruleLocID, errors.entries.Single().count));
        Assert.Equal((60, 4, -1), (decks.GetDeckSizeForFormat("Standard"), decks.GetMaxNamedCardCount("standard"), decks.GetDeckSizeForFormat("expanded")));

        bool? done = null;
        Assert.False(decks.TryGetActiveDeck(GameMode.Standard, out _));
        decks.SetActiveDeck(GameMode.Invalid, "d1", ok => done = ok);
        Assert.True(EngineHost.StepUntil(() => done != null));
        Assert.True(done);
        Assert.True(decks.TryGetActiveDeck(GameMode.LimitedTournament, out var active));
        Assert.Equal("d1", active.deckID);
        Assert.All(Enum.GetValues<GameMode>().Where(m => m != GameMode.Invalid), m => Assert.Equal("d1", ServerState.Current.activeDecks[m]));
        decks.SetActiveDeck(GameMode.Standard, "nope", ok => done = ok);
        Assert.False(done);
    }
}
