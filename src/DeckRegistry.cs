/*
 * Builds hard-coded card decks in two ways. Debug_AddSM9Decks fills ten dictionaries that map a
 * card id to a copy count, and hands each finished deck straight to the PlayerInventoryManager
 * singleton. GetInitialDeckList writes each deck as a flat list of card ids, one entry per copy.
 * It imports that list through SharedSDKUtils.DeckInfo, sets the name and cosmetic ids, and
 * returns the seven decks without touching the inventory. No state is shared between the two
 * methods. Both set the valid and validExpanded flags to true by assignment, not by checking the
 * cards.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.TelemetryUtils;
using LANNOLIX.Commands;


/// <summary>
/// Holds no fields, so nothing is cached. Each call rebuilds its decks from the literals below, and
/// two calls produce separate objects.
/// </summary>
public static class DeckRegistry
{
    /// <summary>
    /// Adds ten decks to the player's inventory, one UpdateDeckInInventory call per deck, in block
    /// order. Each deck is submitted as soon as it is built. If an exception happens partway (no
    /// PlayerInventoryManager), the decks before it are already submitted and the rest are skipped.
    /// </summary>
    public static void Debug_AddSM9Decks()
    {

        {

            // Keys are card ids and values are copy counts. A collection initializer calls
            // Dictionary.Add for each entry, so repeating a key in any of these blocks would throw
            // ArgumentException before that deck is submitted.
            SharedSDKUtils.DeckInfo fireDeck = new SharedSDKUtils.DeckInfo
            {
                cards = new Dictionary<string, int>
                {
                        { "sm9_11", 2 },
                        { "sm9_12", 2 },
                        { "sm9_13", 2 },
                        { "sm9_14", 2 },
                        { "sm9_15", 2 },
                        { "sm9_16", 2 },
                        { "sm9_17", 2 },
                        { "sm9_18", 2 },
                        { "sm9_19", 2 },
                        { "sm9_20", 2 },
                        { "sm9_21", 2 },
                        { "sm1_123", 4 },
                        { "sm1_135", 4 },
                        { "ec_2", 27 },
                        { "sm9_196", 4 },
                        { "sm1_132", 1 },


                },
                deckName = "sm9Fire",
                valid = true,
                validExpanded = true
            };
            // The singleton is read again for each of the ten submissions rather than held in a
            // local, and nothing is read back after the call.
            ManagerSingleton<PlayerInventoryManager>.instance.UpdateDeckInInventory(fireDeck);

        }
        {
            // Copy counts add up to 60: eleven entries at 2 give 22, and 4 + 4 + 18 + 4 + 4 + 4
            // add 38.
            SharedSDKUtils.DeckInfo waterDeck = new SharedSDKUtils.DeckInfo
            {
                cards = new Dictionary<string, int>
                {
                        { "sm9_22", 2 },
                        { "sm9_23", 2 },
                        { "sm9_24", 2 },
                        { "sm9_25", 2 },
                        { "sm9_26", 2 },
                        { "sm9_28", 2 },
                        { "sm9_29", 2 },
                        { "sm9_30", 2 },
                        { "sm9_31", 2 },
                        { "sm9_32", 2 },
                        { "sm9_183", 2 },
                        { "sm1_135", 4 },
                        { "sm1_132", 4 },
                        { "ec_3", 18 },
                        { "sm1_123", 4 },
                        { "sm9_194", 4 },
                        { "sm9_156", 4 },
                },
                deckName = "sm9Water",
                valid = true,
                validExpanded = true
            };
            // Each block is its own scope, so its local name and dictionary never overlap with
            // another deck's.
            ManagerSingleton<PlayerInventoryManager>.instance.UpdateDeckInInventory(waterDeck);

        }
        {
            // sm9_10 has one copy while the other sm9 entries have two. The total is nine entries
            // at 2 (18), plus 1, plus 4 + 4 + 4 + 29, which comes to 60.
            SharedSDKUtils.DeckInfo grassDeck = new SharedSDKUtils.DeckInfo
            {
                cards = new Dictionary<string, int>
                {
                        { "sm9_182", 2 },
                        { "sm9_2", 2 },
                        { "sm9_3", 2 },
                        { "sm9_4", 2 },
                        { "sm9_5", 2 },
                        { "sm9_6", 2 },
                        { "sm9_7", 2 },
                        { "sm9_8", 2 },
                        { "sm9_9", 2 },
                        { "sm9_10", 1 },
                        { "sm1_123", 4 },
                        { "sm1_135", 4 },
                        { "sm9_196", 4 },
                        { "ec_1", 29 },
                },
                deckName = "sm9Grass",
                valid = true,
                validExpanded = true
            };
            // The grass deck is third in submission order, after fire and water.
            ManagerSingleton<PlayerInventoryManager>.instance.UpdateDeckInInventory(grassDeck);

        }

        {
            // sm9_20 and sm9_21 also appear in the fire deck. Each deck has its own dictionary, so
            // one id in two decks causes no conflict. Total: 1, plus fifteen entries at 2 (30),
            // plus 4 + 4 + 17 + 2 + 2, which is 60.
            SharedSDKUtils.DeckInfo darkDeck = new SharedSDKUtils.DeckInfo
            {
                cards = new Dictionary<string, int>
                {
                        { "sm9_134", 1 },
                        { "sm9_86", 2 },
                        { "sm9_87", 2 },
                        { "sm9_88", 2 },
                        { "sm9_89", 2 },
                        { "sm9_90", 2 },
                        { "sm9_91", 2 },
                        { "sm9_92", 2 },
                        { "sm9_93", 2 },
                        { "sm9_94", 2 },
                        { "sm1_95", 2 },
                        { "sm1_187", 2 },
                        { "sm9_188", 2 },
                        { "sm9_20", 2 },
                        { "sm9_21", 2 },
                        { "sm1_135", 2 },
                        { "sm1_123", 4 },
                        { "sm1_132", 4 },
                        { "ec_7", 17 },
                        { "sm9_81", 2 },
                        { "sm9_192", 2 },
                },
                deckName = "sm9Dark",
                valid = true,
                validExpanded = true
            };
            // The dark deck is handed over here; a failure in this call leaves the metal, electric
            // and later decks unbuilt.
            ManagerSingleton<PlayerInventoryManager>.instance.UpdateDeckInInventory(darkDeck);
        }

        {
            // Keys mix prefixes such as sm1_, sm2_ and sm9_. The dictionary treats each id as an
            // opaque string, so nothing here depends on the prefix.
            SharedSDKUtils.DeckInfo metalDeck = new SharedSDKUtils.DeckInfo
            {
                cards = new Dictionary<string, int>
                {
                        { "sm9_98", 2 },
                        { "sm9_99", 2 },
                        { "sm9_100", 2 },
                        { "sm9_101", 2 },
                        { "sm9_102", 2 },
                        { "sm9_103", 2 },
                        { "sm9_104", 2 },
                        { "sm9_105", 2 },
                        { "sm9_189", 2 },
                        { "sm9_107", 2 },
                        { "sm9_108", 2 },
                        { "sm9_110", 2 },
                        { "sm1_135", 2 },
                        { "sm9_196", 4 },
                        { "ec_8", 23 },
                        { "sm9_195", 2 },
                        { "sm9_156", 2 },
                        { "sm2_121", 2 },
                },
                deckName = "sm9Metal",
                valid = true,
                validExpanded = true
            };
            // The metal deck is submitted fifth.
            ManagerSingleton<PlayerInventoryManager>.instance.UpdateDeckInInventory(metalDeck);
        }



        {
            // Twenty entries at 2 give 40. With sm9_51 at 1, ec_1 at 15 and sm8_172 at 4, the
            // total is 60.
            SharedSDKUtils.DeckInfo electricDeck = new SharedSDKUtils.DeckInfo
            {
                cards = new Dictionary<string, int>
                {
                        { "sm2_47", 2 },
                        { "sm8_86", 2 },
                        { "sm9_184", 2 },
                        { "sm9_34", 2 },
                        { "sm9_35", 2 },
                        { "sm9_36", 2 },
                        { "sm9_38", 2 },
                        { "sm9_39", 2 },
                        { "sm9_40", 2 },
                        { "sm9_41", 2 },
                        { "sm9_42", 2 },
                        { "sm9_185", 2 },
                        { "sm9_44", 2 },
                        { "sm9_45", 2 },
                        { "sm9_46", 2 },
                        { "sm9_47", 2 },
                        { "sm9_48", 2 },
                        { "sm9_49", 2 },
                        { "sm9_50", 2 },
                        { "sm9_51", 1 },
                        { "sm9_52", 2 },
                        { "ec_1", 15 },
                        { "sm8_172", 4 },
                },
                deckName = "sm9Electric",
                valid = true,
                validExpanded = true
            };
            // The electric deck is submitted sixth.
            ManagerSingleton<PlayerInventoryManager>.instance.UpdateDeckInInventory(electricDeck);
        }


        {
            // Thirteen entries at 2 give 26. ec_1 at 20, three sm1_ entries at 4 and sm9_155 at 2
            // bring it to 60.
            SharedSDKUtils.DeckInfo colorlessDeck = new SharedSDKUtils.DeckInfo
            {
                cards = new Dictionary<string, int>
                {
                        { "sm9_191", 2 },
                        { "sm9_121", 2 },
                        { "sm9_122", 2 },
                        { "sm9_123", 2 },
                        { "sm9_124", 2 },
                        { "sm9_125", 2 },
                        { "sm9_126", 2 },
                        { "sm9_127", 2 },
                        { "sm9_128", 2 },
                        { "sm9_129", 2 },
                        { "sm9_130", 2 },
                        { "sm9_131", 2 },
                        { "sm9_132", 2 },
                        { "ec_1", 20 },
                        { "sm1_123", 4 },
                        { "sm1_132", 4 },
                        { "sm1_135", 4 },
                        { "sm9_155", 2 },
                },
                deckName = "sm9Colorless",
                valid = true,
                validExpanded = true
            };
            // The colorless deck is submitted seventh.
            ManagerSingleton<PlayerInventoryManager>.instance.UpdateDeckInInventory(colorlessDeck);
        }

        {
            // Keys may contain a hyphen, as in sm3-5_45; they are stored verbatim, with no
            // parsing. Twenty-one entries at 2 give 42, and sm1_123 at 4, ec_5 at 11 and ec_3 at 3
            // make 60.
            SharedSDKUtils.DeckInfo psychicDeck = new SharedSDKUtils.DeckInfo
            {
                cards = new Dictionary<string, int>
                {
                        { "sm2_60", 2 },
                        { "sm3-5_45", 2 },
                        { "sm9_186", 2 },
                        { "sm9_54", 2 },
                        { "sm9_55", 2 },
                        { "sm9_56", 2 },
                        { "sm9_58", 2 },
                        { "sm9_59", 2 },
                        { "sm9_60", 2 },
                        { "sm9_61", 2 },
                        { "sm9_62", 2 },
                        { "sm9_65", 2 },
                        { "sm9_66", 2 },
                        { "sm9_68", 2 },
                        { "sm9_69", 2 },
                        { "sm9_70", 2 },
                        { "sm1_135", 2 },
                        { "sm1_132", 2 },
                        { "sm1_123", 4 },
                        { "sm9_28", 2 },
                        { "sm9_57", 2 },
                        { "sm9_147", 2 },
                        { "ec_5", 11 },
                        { "ec_3", 3 },
                },
                deckName = "sm9Psychic",
                valid = true,
                validExpanded = true
            };
            // The psychic deck is submitted eighth.
            ManagerSingleton<PlayerInventoryManager>.instance.UpdateDeckInInventory(psychicDeck);
        }

        {
            // Four distinct ec_ keys each carry their own count. Initializer order has no effect
            // on dictionary lookups, so ec_1 coming first changes nothing.
            SharedSDKUtils.DeckInfo dragonDeck = new SharedSDKUtils.DeckInfo
            {
                cards = new Dictionary<string, int>
                {
                        { "ec_1", 7 },
                        { "sm9_115", 2 },
                        { "sm9_116", 2 },
                        { "sm9_117", 2 },
                        { "sm9_118", 2 },
                        { "sm9_119", 2 },
                        { "sm9_190", 4 },
                        { "sm9_8", 4 },
                        { "ec_4", 6 },
                        { "ec_5", 14 },
                        { "ec_3", 6 },
                        { "sm5_119", 4 },
                        { "sm9_172", 4 },
                },
                deckName = "sm9Dragon",
                valid = true,
                validExpanded = true
            };
            // The dragon deck is submitted ninth.
            ManagerSingleton<PlayerInventoryManager>.instance.UpdateDeckInInventory(dragonDeck);
        }

        {
            // Eight entries at 2 give 16. sm1_123 at 2, three entries at 4 (12), ec_6 at 26 and
            // sm9_156 at 4 make 16 + 2 + 12 + 26 + 4 = 60.
            SharedSDKUtils.DeckInfo fightingDeck = new SharedSDKUtils.DeckInfo
            {
                cards = new Dictionary<string, int>
                {
                        { "sm9_71", 2 },
                        { "sm9_72", 2 },
                        { "sm9_74", 2 },
                        { "sm9_75", 2 },
                        { "sm9_76", 2 },
                        { "sm9_77", 2 },
                        { "sm9_78", 2 },
                        { "sm9_81", 2 },
                        { "sm1_123", 2 },
                        { "sm1_135", 4 },
                        { "sm1_132", 4 },
                        { "sm9_155", 4 },
                        { "ec_6", 26 },
                        { "sm9_156", 4 },
                },
                deckName = "sm9Fighting",
                valid = true,
                validExpanded = true
            };
            // This is the last submission; the method then returns with no result and nothing read
            // back.
            ManagerSingleton<PlayerInventoryManager>.instance.UpdateDeckInInventory(fightingDeck);
        }

    }

    /// <summary>
    /// Each deck goes through the same steps: list the ids, import the joined string, set the name
    /// and cosmetic ids, set both flags, and append to the result. Storing or showing the decks is
    /// left to the caller.
    /// </summary>
    public static List<SharedSDKUtils.DeckInfo> GetInitialDeckList()
    {
        // A new list is created on every call, so a caller that edits the returned list does not
        // affect later calls.
        List<SharedSDKUtils.DeckInfo> validDecks = new List<SharedSDKUtils.DeckInfo>();

        // **PikaRom**
        {
            // Copies are spelled out one string each, so a card wanted four times, such as
            // sm8_172, is written four times.
            var cardList = new List<string>
        {
            "sm8_86", "sm8_86",
            "sm9_51",
            "sm9_33", "sm9_33", "sm9_33",
            "sm8_172", "sm8_172", "sm8_172", "sm8_172",
            "sm1_117", "sm1_117", "sm5_119", "sm5_119", "sm5_119", "sm5_119",
            "sm3_115", "sm3_115",
            "sm9_196", "sm9_196", "sm9_196", "sm9_196",
            "sm1_122", "sm1_122",
            "sm9_99", "sm9_99", "sm3_114", "sm3_114",
            "ec_4", "ec_4", "ec_4", "ec_4", "ec_4", "ec_4", "ec_4", "ec_4", "ec_4", "ec_4", "ec_4", "ec_4", "ec_4", "ec_4", "ec_4",
            "sm10_169", "sm10_169", "sm10_169", "sm10_195", "sm10_195",
            "sm11_220", "sm11_220",
            "sm11_66", "sm11_250", "sm11_250", "sm11_250",
            "sm11_206", "sm11_206", "sm9_156", "sm9_156", "sm9_127", "sm9_127"
        };

            // The list is flattened into one comma-separated string, for example
            // "sm8_86,sm8_86,sm9_51,...", for the deck-editor import. The returned flag is not
            // read; the out value is used as it comes back.
            SharedSDKUtils.DeckInfo.TryImportDeckEditorCardsString(string.Join(",", cardList), out var deck);
            // These assignments come after the import, so they replace whatever the import left in
            // the name and cosmetic fields.
            deck.deckName = "PikaRom";
            deck.deckBox = "DB_PC_Pokeballs";
            deck.sleeve = "CS_TrainersToolkit";
            deck.coin = "CN_PremiumTrainerPikachu_MTL";
            // Both flags are set to true here directly, not derived from the imported cards.
            deck.valid = true;
            deck.validExpanded = true;
            validDecks.Add(deck);
        }

        // **darkwater**
        {
            // This block follows the same steps as the PikaRom block; only the id list and the
            // cosmetic ids differ.
            var cardList = new List<string>
        {
            "sm10_107", "sm10_107", "sm10_195", "sm10_195",
            "ec_7", "ec_7", "ec_7", "ec_7", "ec_7", "ec_7", "ec_7", "ec_7", "ec_7", "ec_7", "ec_7", "ec_7", "ec_7", "ec_7", "ec_7", "ec_7", "ec_7", "ec_7",
            "sm9_174", "sm9_174", "sm9_134",
            "sm3_143", "sm3_143",
            "sm11_132", "sm11_132", "sm11_125", "sm11_126", "sm11_250", "sm11_250", "sm11_250",
            "sm9_196", "sm9_196", "sm9_196", "sm9_196", "sm11_131", "sm11_131",
            "sm10_111", "sm10_111", "sm10_111", "sm10_110", "sm10_110", "sm10_110",
            "sm9_172", "sm9_172", "sm5_148", "sm5_148", "sm5_148",
            "sm10_166", "sm10_166", "sm3_142",
            "sm1_161", "sm1_161", "sm1_161", "sm1_161",
            "sm11_193", "sm11_193"
        };

            // Joining uses the same comma separator as every other block, so all seven imports
            // receive strings in the same form.
            SharedSDKUtils.DeckInfo.TryImportDeckEditorCardsString(string.Join(",", cardList), out var deck);
            deck.deckName = "darkwater";
            deck.deckBox = "DB_PC_EeveeCapes";
            deck.sleeve = "CS_PC_Pokeballs";
            deck.coin = "CN_Kyogre_BLU";
            deck.valid = true;
            deck.validExpanded = true;
            // darkwater is second in the returned list.
            validDecks.Add(deck);
        }

        // **gardeon**
        {
            // Several ids are written without a space after the comma in the source
            // ("sm10_172","sm10_171"). That makes no difference, since these are separate list
            // elements before the join.
            var cardList = new List<string>
        {
            "sm10_130", "sm10_130", "sm10_130", "sm10_204", "sm9_158", "sm10_183", "sm10_183",
            "sm10_209", "sm10_209", "sm10_209", "sm10_209",
            "sm11_198", "sm11_198", "sm11_198", "sm11_198",
            "sm10_172","sm10_171","sm10_170","sm10_170",
            "sm11_253", "sm11_253", "sm11_253",
            "sm3_112", "sm3_112",
            "ec_9", "ec_9", "ec_9", "ec_9", "ec_9", "ec_9", "ec_9", "ec_9", "ec_9", "ec_9",
            "sm11_250", "sm11_250", "sm11_250", "sm11_250",
            "sm11_233", "sm11_233", "sm11_233", "sm11_233",
            "sm10_233", "sm10_233", "sm10_233",
            "sm3_143", "sm3_143",
            "sm9_112", "sm11_251", "sm11_251",
            "sm10_165", "sm10_165",
            "sm1_123", "sm1_123", "sm1_123", "sm1_123",
            "sm9_194", "sm9_194",
            "sm1_160", "sm1_160"
        };

            // This import is handled like the others; the deck is named gardeon and given its own
            // box, sleeve and coin ids.
            SharedSDKUtils.DeckInfo.TryImportDeckEditorCardsString(string.Join(",", cardList), out var deck);
            deck.deckName = "gardeon";
            deck.deckBox = "DB_PC_Mimikyu";
            deck.sleeve = "CS_PC_Mimikyu";
            deck.coin = "CN_ReshiramZekrom_COP";
            deck.valid = true;
            deck.validExpanded = true;
            validDecks.Add(deck);
        }

        // **Hit and Run**
        {
            // A card's copies may be split across lines, as with the ec_6 run, because only the
            // order of elements in the list matters.
            var cardList = new List<string>
        {
            "sm9_99", "sm9_99", "sm9_99", "sm9_99",
            "sm5_167", "sm5_167",
            "sm10_170", "sm10_170", "sm10_170",
            "sm11_252", "sm11_252",
            "sm10_179", "sm10_179",
            "sm1_123", "sm1_123", "sm1_123", "sm1_123",
            "sm1_161", "sm1_161", "sm1_161", "sm1_161",
            "sm1_160", "sm1_160", "sm1_160",
            "sm5_148", "sm5_148", "sm5_148", "sm5_148",
            "sm10_101", "sm10_101", "sm10_101",
            "sm9_73", "sm9_73", "sm9_73",
            "sm9_74", "sm9_74", "sm9_74", "sm9_74",
            "sm10_103", "sm10_103",
            "ec_6", "ec_6", "ec_6", "ec_6", "ec_6", "ec_6", "ec_6", "ec_6", "ec_6", "ec_6",
            "sm9_172",
            "sm10_82", "sm10_82", "sm9_174", "sm9_174", "sm9_174",
            "sm3_143", "sm3_143",
            "sm2_121", "sm2_121"
        };

            // The name contains spaces ("Hit and Run"), and it is assigned as is.
            SharedSDKUtils.DeckInfo.TryImportDeckEditorCardsString(string.Join(",", cardList), out var deck);
            deck.deckName = "Hit and Run";
            deck.deckBox = "DB_PC_Pokeballs";
            deck.sleeve = "CS_Default_Pokemon";
            deck.coin = "CN_CharizardPikachuMewtwo_SLVI";
            deck.valid = true;
            deck.validExpanded = true;
            validDecks.Add(deck);
        }

        // **Lure**
        {
            // sm10_231 appears twice, at separate places. A list, unlike the dictionaries above,
            // accepts repeats anywhere, and both stay in the joined string.
            var cardList = new List<string>
        {
            "sm11_27", "sm11_27", "sm11_27", "sm11_27",
            "sm11_29", "sm11_29", "sm11_29", "sm11_29",
            "sm11_30", "sm11_30", "sm11_30", "sm11_30",
            "sm9_14", "sm9_14", "sm9_14", "sm9_14",
            "ec_2", "ec_2", "ec_2", "ec_2", "ec_2", "ec_2", "ec_2", "ec_2", "ec_2", "ec_2", "ec_2",
            "sm10_29", "sm10_29",
            "sm9_16", "sm9_16",
            "sm9_196", "sm9_196", "sm9_196", "sm9_196",
            "sm10_53", "sm10_53", "sm10_53", "sm10_53",
            "sm9_133", "sm9_133",
            "sm9_172", "sm9_172",
            "sm10_209", "sm10_209", "sm10_209", "sm10_209",
            "sm10_233", "sm10_233", "sm10_233",
            "sm11_238",
            "sm10_167", "sm10_167",
            "sm10_31", "sm10_31", "sm10_231",
            "sm11_197", "sm11_197", "sm11_197", "sm10_231"
        };

            // This import is handled like the others; the Lure deck then takes its own cosmetic
            // ids.
            SharedSDKUtils.DeckInfo.TryImportDeckEditorCardsString(string.Join(",", cardList), out var deck);
            deck.deckName = "Lure";
            deck.deckBox = "DB_PC_EeveeCapes";
            deck.sleeve = "CS_PC_EeveeCapes";
            deck.coin = "CN_Groudon_RED";
            deck.valid = true;
            deck.validExpanded = true;
            validDecks.Add(deck);
        }

        // **SlowDuck**
        {
            // ec_3 is written out fourteen times in one run, one string per copy.
            var cardList = new List<string>
        {
            "sm11_218", "sm11_218", "sm11_218",
            "sm11_36", "sm11_36", "sm11_36", "sm11_36",
            "sm10_53", "sm10_53", "sm10_53", "sm10_53",
            "sm11_235", "sm11_235", "sm11_235", "sm11_235",
            "sm10_178", "sm10_178",
            "sm3_143", "sm3_143",
            "sm11_198", "sm11_198",
            "sm11_254", "sm11_254",
            "sm3_112", "sm3_112",
            "sm11_233", "sm11_233", "sm11_233", "sm11_233",
            "ec_3", "ec_3", "ec_3", "ec_3", "ec_3", "ec_3", "ec_3", "ec_3", "ec_3", "ec_3", "ec_3", "ec_3", "ec_3", "ec_3", "ec_3",
            "sm9_156", "sm9_156",
            "sm9_133", "sm9_133",
            "sm9_172",
            "sm1_160", "sm1_160",
            "sm1_123", "sm1_123", "sm1_123", "sm1_123",
            "sm10_233", "sm10_233", "sm10_233",
            "sm5_148", "sm5_148"
        };

            // Coin id CN_Kyogre_BLU is also used by darkwater; cosmetic ids may repeat across
            // decks.
            SharedSDKUtils.DeckInfo.TryImportDeckEditorCardsString(string.Join(",", cardList), out var deck);
            deck.deckName = "SlowDuck";
            deck.deckBox = "DB_PC_Pokeballs";
            deck.sleeve = "CS_Worlds14_AttendeeKit";
            deck.coin = "CN_Kyogre_BLU";
            deck.valid = true;
            deck.validExpanded = true;
            validDecks.Add(deck);
        }

        // **ReshiZard**
        {
            // sm3-5_67 keeps its hyphen inside the joined string, since string.Join adds only the
            // commas.
            var cardList = new List<string>
        {
            "sm11_25",
            "sm10_20", "sm10_20", "sm10_20",
            "sm9_15", "sm9_15", "sm9_16", "sm9_16",
            "sm10_189", "sm10_189", "sm10_189", "sm10_189",
            "sm11_197", "sm11_197", "sm11_197",
            "sm10_173", "sm10_173",
            "ec_2", "ec_2", "ec_2", "ec_2", "ec_2", "ec_2", "ec_2", "ec_2", "ec_2", "ec_2", "ec_2", "ec_2", "ec_2", "ec_2", "ec_2", "ec_2", "ec_2",
            "sm10_195", "sm10_195",
            "sm9_152", "sm9_152", "sm9_152", "sm9_152", "sm3-5_67", "sm3-5_67", "sm3-5_67", "sm3-5_67", "sm9_99", "sm9_99", "sm9_99", "sm9_99",
            "sm11_250", "sm11_250", "sm11_250", "sm11_250",
            "sm5_167", "sm5_167",
            "sm10_233", "sm10_233",
            "sm10_25", "sm10_25",
            "sm11_253", "sm11_253"
        };

            // ReshiZard is the seventh and last deck built.
            SharedSDKUtils.DeckInfo.TryImportDeckEditorCardsString(string.Join(",", cardList), out var deck);
            deck.deckName = "ReshiZard";
            deck.deckBox = "DB_PC_Pokeballs";
            deck.sleeve = "CS_ETB_SM10_ReshiramCharizard";
            deck.coin = "CN_Charizard_ORGI";
            deck.valid = true;
            deck.validExpanded = true;
            validDecks.Add(deck);
        }

        // Decks are returned in block order, from PikaRom first to ReshiZard last.
        return validDecks;
    }


    private static void OnInventoryServiceError(SharedLogicUtils.DataTypes.ErrorResponse response)
    {

    }


}
