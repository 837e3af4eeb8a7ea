/*
 * A modal drawer entry of type TitleBody that sets its title and body from localization ids.
 */
using LANNOLIX.Localization;
using UnityEngine;

public class TitleBodyModalOption : ModalDrawerOption
{
    public class TitleBodyOptionSetupData : ModalOptionSetupData
    {
        public string TitleLocId { get; }
        public string BodyLocId { get; }

        public override ModalDrawerEntryType EntryType => ModalDrawerEntryType.TitleBody;

        public TitleBodyOptionSetupData(string titleLocId, string bodyLocId)
        {
            TitleLocId = titleLocId;
            BodyLocId = bodyLocId;
        }
    }

    [SerializeField] private LocText title;
    [SerializeField] private LocText body;

    protected override void Populate(ModalOptionSetupData data)
    {
        // The cast throws if Setup was given another kind of setup data.
        var titleBody = (TitleBodyOptionSetupData)data;
        title.SetTextByID(titleBody.TitleLocId);
        body.SetTextByID(titleBody.BodyLocId);
    }
}
