/*
 * Modal drawer entry showing a title and one label per deck definition id. Populate spawns the
 * labels under the option and keeps them in deckNames. Cleanup destroys them before the base
 * cleanup, so a reused option needs a Cleanup between Populate calls or its labels accumulate.
 */
using System.Collections.Generic;
using LANNOLIX.Localization;
using RainierClientSDK.Inventory;
using UnityEngine;

public class DeckGridModalOption : ModalDrawerOption
{
    public class DeckGridOptionSetupData : ModalOptionSetupData
    {
        public string TitleLocId { get; }
        public IReadOnlyList<string> DeckDefinitionIds { get; }

        public override ModalDrawerEntryType EntryType => ModalDrawerEntryType.DeckGrid;

        public DeckGridOptionSetupData(string titleLocId, IReadOnlyList<string> deckDefinitionIds)
        {
            TitleLocId = titleLocId;
            DeckDefinitionIds = deckDefinitionIds;
        }
    }

    [SerializeField] private LocText title;

    /// <summary>
    /// Label spawned under the option once per deck of the grid.
    /// </summary>
    [SerializeField] private LocText deckNamePrefab;

    private readonly List<LocText> deckNames = new List<LocText>();

    protected override void Populate(ModalOptionSetupData data)
    {
        // The cast throws for setup data of any other type.
        var deckGrid = (DeckGridOptionSetupData)data;
        title.SetTextByID(deckGrid.TitleLocId);
        foreach (string deckDefinitionId in deckGrid.DeckDefinitionIds)
        {
            LocText deckName = Instantiate(deckNamePrefab, transform);
            // Uses the deck's name from the inventory's deck definitions when the id is known, and
            // otherwise the id itself; either one is passed as a localization id.
            deckName.SetTextByID(InventoryService.deckDefinitions.TryGetValue(deckDefinitionId, out var deck) ? deck.deckName : deckDefinitionId);
            deckNames.Add(deckName);
        }
    }

    /// <summary>
    /// Removes the deck labels, so a pooled option does not keep the last page's decks.
    /// </summary>
    public override void Cleanup()
    {
        foreach (LocText deckName in deckNames)
        {
            Destroy(deckName.gameObject);
        }
        // Clearing after destroying makes a second Cleanup do nothing to the labels.
        deckNames.Clear();
        base.Cleanup();
    }
}
