/*
 * Shows one card stub whose image loads from an asset bundle. Three text fields are hidden on
 * setup and after a successful load, and shown again if the load fails. Setup stores the card and
 * chooses between a thumbnail load and a full load; the full load passes the card's parallel-holo
 * flag when the loader is a CardBasicGraphicLoader. The top and bottom counts are written through
 * two static StringBuilders that every instance shares.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using LANNOLIX.Localization;
using TMPro;
using CardDatabase.DataAccess;

public class CardCountStackParts : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI cardNameText;
    [SerializeField] private TextMeshProUGUI cardFileText;
    [SerializeField] private TextMeshProUGUI cardInfoText;
    [SerializeField] private LocText bottomCountText;
    [SerializeField] private LocText topCountText;
    [SerializeField] private AssetBundleGraphicLoader cardImageLoader;

    private CardBasicGraphicLoader fullCardLoader;

    /// <summary>
    /// These builders are static and shared by every instance. Each setter clears its builder
    /// before appending, so the setters must not overlap, which holds while they run on Unity's
    /// main thread.
    /// </summary>
    private static StringBuilder topQuantityBuilder = new StringBuilder();
    private static StringBuilder bottomQuantityBuilder = new StringBuilder();

    public CardDataRow StoredCard { get; private set; }

    private void OnDestroy()
    {
        // Bundle is locked and unloaded on removal via the ManagedBundle Mover methods no need to call it here.
    }

    public void Setup(CardDataRow card, string assetBundleName, bool isThumbnail)
    {
        StoredCard = card;
        HideLoadingText();
        if (isThumbnail)
        {
            BeginThumbnailCardImageLoad(assetBundleName);
        }
        else
        {
            BeginFullCardImageLoad(assetBundleName, card.IsParallelHolo);
        }
    }

    public void BeginFullCardImageLoad(string assetBundleName, bool isPH)
    {
        // The cast is done once and cached. AssignGraphicLoader replaces the cached value whenever
        // the loader changes.
        if (fullCardLoader == null)
        {
            fullCardLoader = cardImageLoader as CardBasicGraphicLoader;
        }

        if (fullCardLoader)
        {
            fullCardLoader.StartLoad(assetBundleName, isPH, OnImageFinishLoad, HandleLoadError);
        }
        else
        {
            // Any other loader takes the generic path with the camera disabled, the same way
            // thumbnails do.
            cardImageLoader.StartLoad(assetBundleName, OnImageFinishLoad, HandleLoadError, disableCamera: true);
        }
    }

    // Thumbnails need the camera to be disabled or they take the full card image.
    private void BeginThumbnailCardImageLoad(string assetBundleName)
    {
        cardImageLoader.StartLoad(assetBundleName, OnImageFinishLoad, HandleLoadError, disableCamera: true );
    }

    public void AssignGraphicLoader(AssetBundleGraphicLoader cardLoader)
    {
        cardImageLoader = cardLoader;
        fullCardLoader = cardLoader as Card3DGraphicLoader;
    }

    public AssetBundleGraphicLoader GetGraphicLoader()
    {
        return cardImageLoader;
    }

    public void SetTopQuantity(int quantity)
    {
        topQuantityBuilder.Clear();

        if (topCountText)
        {
            // A negative quantity hides the text: -1 hides it, while 0 shows "0". The text is set
            // in both cases.
            topCountText.gameObject.SetActive(quantity >= 0);
            topCountText.SetTextByIDFormat(topCountText.startResourceId, topQuantityBuilder.Append(quantity).ToString());
        }
    }

    public void SetBottomQuantity(int quantity)
    {
        bottomQuantityBuilder.Clear();

        if (bottomCountText)
        {
            bottomCountText.gameObject.SetActive(quantity >= 0);
            bottomCountText.SetTextByIDFormat(bottomCountText.startResourceId, bottomQuantityBuilder.Append(quantity).ToString());
        }
    }

    /// <summary>
    /// Completion callback for either loader. It hides the fallback texts and ends at once.
    /// </summary>
    private IEnumerator OnImageFinishLoad(string bundleName)
    {
        HideLoadingText();

        yield break;
    }

    private void HideLoadingText()
    {
        // The texts are toggled only when all three are assigned. If any one is missing, none of
        // them changes.
        if (cardNameText && cardFileText && cardInfoText)
        {
            cardNameText.gameObject.SetActive(false);
            cardFileText.gameObject.SetActive(false);
            cardInfoText.gameObject.SetActive(false);
        }
    }

    private void HandleLoadError(string err)
    {
        // The error string is forwarded, but only the visibility of the three texts changes.
        ShowLoadingText(err);
    }

    private void ShowLoadingText(string err)
    {
        if (cardNameText && cardFileText && cardInfoText)
        {
            cardNameText.gameObject.SetActive(true);
            cardFileText.gameObject.SetActive(true);
            cardInfoText.gameObject.SetActive(true);
        }
    }
}
