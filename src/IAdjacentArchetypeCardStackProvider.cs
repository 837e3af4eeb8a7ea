using System.Collections.Generic;
using CardDatabase.DataAccess;

/// <summary>
/// A list of archetype stacks the big card overlay can step through.
/// </summary>
public interface IAdjacentArchetypeCardStackProvider
{
    ArchetypeDBCards GetAdjacentArchetypeStack(ArchetypeDBCards current, SlideDirection direction);

    /// <summary>
    /// The stack next to current in stacks, wrapping at the ends; null for an empty list.
    /// </summary>
    static ArchetypeDBCards GetAdjacent(List<ArchetypeDBCards> stacks, ArchetypeDBCards current, SlideDirection direction)
    {
        if (stacks.Count == 0) return null;
        int index = stacks.FindIndex(stack => stack.ArchetypeID == current?.ArchetypeID);
        if (direction == SlideDirection.STAY && index >= 0) return stacks[index];
        int step = direction == SlideDirection.LEFT ? -1 : 1;
        if (index < 0)
        {
            // A stack no longer in the list (e.g. its last deck copy was removed) steps from where it stood.
            index = stacks.FindIndex(stack => stack.ArchetypeID > (current?.ArchetypeID ?? int.MinValue));
            if (index < 0) index = stacks.Count;
            if (step > 0) step = 0;
        }
        return stacks[((index + step) % stacks.Count + stacks.Count) % stacks.Count];
    }
}
