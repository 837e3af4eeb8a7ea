using CardDatabase.DataAccess;
using UnityEngine;

/// <summary>
/// Overlay showing one archetype's card large, stepping to adjacent archetypes of the list it was opened from.
/// </summary>
public class BigCardOverlayController : OverlayScreenGroup
{
    [SerializeField] protected CardBasicGraphicLoader centerCardGraphicLoader;

    protected ArchetypeDBCards selectedStack;
    protected CardDataRow selectedCard;

    private IAdjacentArchetypeCardStackProvider adjacentProvider;

    protected void SetAdjacentProvider(IAdjacentArchetypeCardStackProvider provider)
    {
        adjacentProvider = provider;
    }

    public void Setup(ArchetypeDBCards archetypeStack)
    {
        SetupForNewArchetype(archetypeStack, SlideDirection.STAY);
        Activate();
    }

    /// <summary>
    /// Moves to the next archetype of the list; with none left the overlay closes.
    /// </summary>
    public void NextClicked()
    {
        ArchetypeDBCards next = adjacentProvider?.GetAdjacentArchetypeStack(selectedStack, SlideDirection.RIGHT);
        if (next == null)
        {
            Deactivate();
            return;
        }
        // As for the first stack, the rarity choices include missing archetypes.
        next.AddMissingArchetypes();
        SetupForNewArchetype(next, SlideDirection.RIGHT);
    }

    protected virtual void SetupForNewArchetype(ArchetypeDBCards archetypeStack, SlideDirection direction)
    {
        selectedStack = archetypeStack;
        SetupLargeCard(archetypeStack, direction);
    }

    protected virtual void SetupLargeCard(ArchetypeDBCards archetypeStack, SlideDirection direction = SlideDirection.STAY)
    {
        ShowCard(archetypeStack.GetPreferredDisplayCard());
    }

    protected virtual void SetupLargeCard(CardDataRow card)
    {
        ShowCard(card);
    }

    private void ShowCard(CardDataRow card)
    {
        selectedCard = card;
        if (centerCardGraphicLoader)
        {
            centerCardGraphicLoader.StartLoad(card.GetImageAssetBundleName(), card.IsParallelHolo, null, null);
        }
    }
}
