/*
 * Loads a sprite by name from Resources into the image and records the name even when nothing
 * loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThumbnailAssetBundleLoader : MonoBehaviour
{
    [SerializeField] private Image image;

    public string LoadedAssetName { get; private set; }

    public void Load(string assetName)
    {
        LoadedAssetName = assetName;
        var sprite = Resources.Load<Sprite>(assetName);
        // When the sprite or the image is missing, the current sprite stays as it is.
        if (image && sprite) image.sprite = sprite;
    }
}
