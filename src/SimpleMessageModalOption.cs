/*
 * A modal drawer entry that shows one message, given as a localization id or as raw text. Its
 * setup data carries the entry type, defaulting to StandardMessage, so this one option class can
 * serve other entry types too.
 */
using LANNOLIX.Localization;
using UnityEngine;

public class SimpleMessageModalOption : ModalDrawerOption
{
    public class SimpleMessageSetupData : ModalOptionSetupData
    {
        public enum MessageValueType
        {
            LocId,
            RawText
        }

        public string Message { get; }
        public MessageValueType ValueType { get; }
        private readonly ModalDrawerEntryType entryType;

        public override ModalDrawerEntryType EntryType => entryType;

        public SimpleMessageSetupData(string message, MessageValueType valueType, ModalDrawerEntryType entryType = ModalDrawerEntryType.StandardMessage)
        {
            Message = message;
            ValueType = valueType;
            this.entryType = entryType;
        }
    }

    [SerializeField] private LocText messageText;

    protected override void Populate(ModalOptionSetupData data)
    {
        // The cast throws if Setup was given another kind of setup data.
        var message = (SimpleMessageSetupData)data;
        if (message.ValueType == SimpleMessageSetupData.MessageValueType.LocId)
            messageText.SetTextByID(message.Message);
        else
            messageText.SetText(message.Message);
    }
}
