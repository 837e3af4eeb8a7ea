/*
 * A serializable, reorderable map from drawer entry type to option component.
 */
using System;
using LANNOLIX.Collections.Reorderable;

[Serializable]
public class ModalDrawerOptionMap : ReorderableDictionary<ModalDrawerEntryType, ModalDrawerOption, ModalDrawerOptionMap.Kvp>
{
    public override ModalDrawerEntryType GetUniqueKey(ModalDrawerEntryType duplicateKey)
    {
        // On a key collision the next enum value is offered, e.g. a duplicate 3 becomes 4, even
        // when 4 is not a named member.
        return (ModalDrawerEntryType)((int)duplicateKey + 1);
    }

    [Serializable]
    public class Kvp : ReorderableDictionary<ModalDrawerEntryType, ModalDrawerOption, Kvp>.BKvp
    {
    }
}
