using System.Collections.Generic;
using LANNOLIX.Localization;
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

    protected override void Populate(ModalOptionSetupData data)
    {
        title.SetTextByID(((DeckGridOptionSetupData)data).TitleLocId);
    }
}
