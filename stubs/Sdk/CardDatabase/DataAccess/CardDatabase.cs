// Stands in for the maker's card database library: the client card datastore; selects run a filter (an SQL WHERE
// expression over the card columns, e.g. "Rarity IN ('Common','Uncommon') AND Formats LIKE '%STANDARD%'") in in-memory SQLite.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace CardDatabase.DataAccess
{
    public class CardDatabase
    {
        public static CardDatabase Current { get; private set; }

        private readonly Dictionary<string, CardDataRow> rows = new Dictionary<string, CardDataRow>(StringComparer.OrdinalIgnoreCase);
        private readonly SqliteConnection connection = new SqliteConnection("Data Source=:memory:");

        public CardDatabase(IEnumerable<CardDataRow> cards)
        {
            foreach (var card in cards) rows[card.CardID] = card;
            connection.Open();
            Execute("CREATE TABLE cards (CardID TEXT PRIMARY KEY COLLATE NOCASE, EnglishCardName TEXT, ArchetypeID INTEGER, Rarity TEXT, " +
                    "ExpansionID TEXT, Formats TEXT, IsParallelHolo INTEGER, OwnedQuantity INTEGER)");
            Write("INSERT INTO cards VALUES ($id, $name, $archetype, $rarity, $expansion, $formats, $holo, $owned)", (p, c) =>
            {
                p.AddWithValue("$name", (object)c.EnglishCardName ?? DBNull.Value);
                p.AddWithValue("$archetype", c.ArchetypeID);
                p.AddWithValue("$rarity", (object)c.Rarity ?? DBNull.Value);
                p.AddWithValue("$expansion", (object)c.ExpansionID ?? DBNull.Value);
                p.AddWithValue("$formats", c.Formats.ToString());
                p.AddWithValue("$holo", c.IsParallelHolo);
            });
            Current = this;
        }

        public IEnumerable<CardDataRow> AllCards => rows.Values;

        public CardDataRow GetCard(string cardID)
        {
            rows.TryGetValue(cardID ?? "", out var card);
            return card;
        }

        public IEnumerable<CardDataRow> GetArchetype(int archetypeID) => rows.Values.Where(c => c.ArchetypeID == archetypeID);

        public List<CardDataRow> Select(string filter)
        {
            lock (connection)
            {
                Write("UPDATE cards SET OwnedQuantity = $owned WHERE CardID = $id", (p, c) => { });
                using var command = connection.CreateCommand();
                command.CommandText = "SELECT CardID FROM cards" + (string.IsNullOrWhiteSpace(filter) ? "" : " WHERE " + filter);
                var result = new List<CardDataRow>();
                using var reader = command.ExecuteReader();
                while (reader.Read()) result.Add(rows[reader.GetString(0)]);
                return result;
            }
        }

        private void Execute(string sql)
        {
            using var command = connection.CreateCommand();
            command.CommandText = sql;
            command.ExecuteNonQuery();
        }

        private void Write(string sql, Action<SqliteParameterCollection, CardDataRow> bind)
        {
            using var transaction = connection.BeginTransaction();
            using var command = connection.CreateCommand();
            command.CommandText = sql;
            foreach (var card in rows.Values)
            {
                command.Parameters.Clear();
                command.Parameters.AddWithValue("$id", card.CardID);
                command.Parameters.AddWithValue("$owned", card.OwnedQuantity);
                bind(command.Parameters, card);
                command.ExecuteNonQuery();
            }
            transaction.Commit();
        }
    }
}
