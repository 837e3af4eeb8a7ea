/*
 * Rebuilds the rarity options for one archetype stack. Old options are destroyed, one prefab
 * instance is made per card, a click reports that card, and both counts are filled in.
 * UpdateRarityListQuantities can run again on its own to refresh the counts without rebuilding.
 */
using System;
using System.Collections.Generic;
using CardDatabase.DataAccess;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One option per rarity of the open archetype, with its deck and owned counts; a click selects it.
/// </summary>
public class RarityDrawerParts : MonoBehaviour
{
    [SerializeField] private CardCountStackParts rarityOptionPrefab;
    [SerializeField] private Transform optionsParent;

    private readonly List<CardCountStackParts> rarityOptions = new List<CardCountStackParts>();
    private ArchetypeDBCards archetypeStack;

    public IReadOnlyList<CardCountStackParts> RarityOptions => rarityOptions;

    public void CreateAndSetupRarityOptions(ArchetypeDBCards stack, Action<CardDataRow> onRaritySelected)
    {
        foreach (CardCountStackParts option in rarityOptions)
        {
            // Unity destroys the object at the end of the frame, but the list forgets it at once.
            Destroy(option.gameObject);
        }
        rarityOptions.Clear();
        archetypeStack = stack;

        foreach (CardDataRow card in stack.Cards)
        {
            CardCountStackParts option = Instantiate(rarityOptionPrefab, optionsParent);
            // Each option shows the card's thumbnail image.
            option.Setup(card, card.GetImageAssetBundleName(), isThumbnail: true);
            if (option.TryGetComponent(out Button button))
            {
                // Each lambda captures its own loop card, so each button reports its own rarity.
                // Options without a Button get no click handler.
                button.onClick.AddListener(() => onRaritySelected(card));
            }
            rarityOptions.Add(option);
        }
        UpdateRarityListQuantities();
    }

    public void UpdateRarityListQuantities()
    {
        foreach (CardCountStackParts option in rarityOptions)
        {
            // The top number is that card's count in the deck and the bottom is the owned count.
            // archetypeStack is read only when options exist, which CreateAndSetupRarityOptions
            // guarantees.
            option.SetTopQuantity(archetypeStack.DeckQuantityForCard(option.StoredCard));
            option.SetBottomQuantity(option.StoredCard.OwnedQuantity);
        }
    }
}
