// Stand-in for the game's server: the in-memory state every SDK service of this stand-in answers from.
using System.Collections.Generic;
using MatchLogic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Platform.Sdk.Models.Inbox;
using Platform.Sdk.Models.Migration;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.DataTypes.Consent;
using SharedLogicUtils.DataTypes.Quest;
using SharedLogicUtils.source.DataTypes;
using SharedLogicUtils.source.DataTypes.Dust;
using SharedLogicUtils.source.DataTypes.ExpansionChallenge;
using SharedLogicUtils.source.DataTypes.PlayerStats;
using SharedSDKUtils;

namespace RainierClientSDK
{
    public class ServerState
    {
        public static ServerState Current { get; private set; } = new ServerState();

        public static void LoadJson(string json)
        {
            Current = JsonConvert.DeserializeObject<ServerState>(json) ?? new ServerState();
            ClientHandler.instance.SyncAfterLogin();
        }

        public static void Reset()
        {
            Current = new ServerState();
            ClientHandler.instance.Logout();
            ClientHandler.instance.SyncAfterLogin();
        }

        public class User : UserData { public string userName; public string password; public string accountID; }
        public class QuestState { public List<BaseQuestData> defined = new List<BaseQuestData>(); public List<BaseQuestData> active = new List<BaseQuestData>(); public HashSet<string> completed = new HashSet<string>(); public int slots = 2; }
        public class InboxState { public int pageSize = 10; public List<InboxMessageInfo> messages = new List<InboxMessageInfo>(); }
        public class ExpansionChallengeState
        {
            public List<string> archive = new List<string>();
            public ExpansionChallengeProfileData profile;
            public Dictionary<CurrencyType, long> passCost = new Dictionary<CurrencyType, long>();
            public Dictionary<CurrencyType, long> passPlusCost = new Dictionary<CurrencyType, long>();
            public Dictionary<CurrencyType, long> tierCost = new Dictionary<CurrencyType, long>();
            public int xpPerTier = 100;
        }
        public class MigrationState
        {
            public TCGOMigrationStatus status = TCGOMigrationStatus.NoMigrationAllowed;
            public string version = "1";
            public Dictionary<string, int> items = new Dictionary<string, int>();
            public Dictionary<CurrencyType, long> currency = new Dictionary<CurrencyType, long>();
            public int itemsNotMigrated;
        }

        public string localDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "RainierClientSDK");
        public List<User> users = new List<User>();
        public string accountID = "";
        public Dictionary<string, int> cards = new Dictionary<string, int>();
        public Dictionary<string, int> outfitItems = new Dictionary<string, int>();
        public Dictionary<string, int> deckCustomizations = new Dictionary<string, int>();
        public bool hasRandomizedAvatar;
        public Dictionary<string, DustEntry> dust = new Dictionary<string, DustEntry>();
        public Dictionary<string, DeckInfo> decks = new Dictionary<string, DeckInfo>();
        public Dictionary<string, DeckInfo> deckDefinitions = new Dictionary<string, DeckInfo>();
        public Dictionary<string, Outfit> outfits = new Dictionary<string, Outfit>();
        public Dictionary<string, Dictionary<string, string>> compendiums = new Dictionary<string, Dictionary<string, string>>();
        public Dictionary<CurrencyType, long> currencies = new Dictionary<CurrencyType, long>();
        public Dictionary<string, int> exchangeValues = new Dictionary<string, int>();
        public QuestState quests = new QuestState();
        public InboxState inbox = new InboxState();
        public Dictionary<string, TrackedStats> stats = new Dictionary<string, TrackedStats>();
        public ExpansionChallengeState expansionChallenge = new ExpansionChallengeState();
        public Dictionary<GameMode, string> activeDecks = new Dictionary<GameMode, string>();
        public Dictionary<string, JObject> configDocuments = new Dictionary<string, JObject>();
        public List<ConsentData> consent = new List<ConsentData>();
        public MigrationState migration = new MigrationState();
        public HashSet<string> readNews = new HashSet<string>();
        [JsonIgnore] public Dictionary<string, int> collectionSaves = new Dictionary<string, int>();
        [JsonIgnore] public List<KeyValuePair<string, ServerMessage>> matchMessages = new List<KeyValuePair<string, ServerMessage>>();

        public static T Copy<T>(T value) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));

        public bool TrySpend(Dictionary<CurrencyType, long> cost, int times = 1)
        {
            foreach (var c in cost)
            {
                currencies.TryGetValue(c.Key, out var held);
                if (held < c.Value * times) return false;
            }
            foreach (var c in cost) currencies[c.Key] -= c.Value * times;
            return true;
        }

        public void Credit(CurrencyType type, long amount)
        {
            currencies.TryGetValue(type, out var held);
            currencies[type] = held + amount;
        }

        public static void AddCount(Dictionary<string, int> counts, string id, int delta)
        {
            counts.TryGetValue(id, out var n);
            if (n + delta > 0) counts[id] = n + delta;
            else counts.Remove(id);
        }
    }
}
