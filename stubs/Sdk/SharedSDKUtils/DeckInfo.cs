// Stands in for the maker's shared SDK utilities: a deck of the player's inventory (card id -> copies).
using System;
using System.Collections.Generic;
using MatchLogic;

namespace SharedSDKUtils
{
    public class DeckInfo
    {
        public string deckID;
        public string deckName;
        public string deckBox;
        public string sleeve;
        public string coin;
        public bool valid;
        public bool validExpanded;
        public Dictionary<string, int> cards = new Dictionary<string, int>();
        public GameMode lastPlayedGameMode;
        public long lastPlayedOn;

        public void SetLastPlayed(GameMode gameMode)
        {
            lastPlayedGameMode = gameMode;
            lastPlayedOn = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        public static bool TryImportDeckEditorCardsString(string cardsString, out DeckInfo deck)
        {
            deck = new DeckInfo();
            if (string.IsNullOrWhiteSpace(cardsString)) return false;
            foreach (var part in cardsString.Split(','))
            {
                var id = part.Trim();
                if (id.Length == 0) continue;
                deck.cards.TryGetValue(id, out var n);
                deck.cards[id] = n + 1;
            }
            return deck.cards.Count > 0;
        }
    }
}
