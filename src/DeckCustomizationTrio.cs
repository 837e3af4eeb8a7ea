/*
 * SetupForDeck starts loading the deck's box, sleeve and coin bundles, each through its own
 * loader. Each load runs with its camera disabled and no callbacks.
 */
using SharedSDKUtils;
using UnityEngine;

/// <summary>
/// Shows a deck's box, sleeve and coin.
/// </summary>
public class DeckCustomizationTrio : MonoBehaviour
{
    [SerializeField] private AssetBundleGraphicLoader deckBoxLoader;
    [SerializeField] private AssetBundleGraphicLoader sleeveLoader;
    [SerializeField] private AssetBundleGraphicLoader coinLoader;

    public void SetupForDeck(DeckInfo deck)
    {
        Load(deckBoxLoader, deck.deckBox);
        Load(sleeveLoader, deck.sleeve);
        Load(coinLoader, deck.coin);
    }

    private static void Load(AssetBundleGraphicLoader loader, string assetBundleName)
    {
        // Unassigned loaders are skipped.
        if (loader)
        {
            loader.StartLoad(assetBundleName, null, null, disableCamera: true);
        }
    }
}
