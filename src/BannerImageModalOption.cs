/*
 * Modal drawer entry that shows a banner image. Its setup data carries only the asset name, which
 * Populate passes to the thumbnail loader. The data must be a BannerImageSetupData, or the cast
 * throws.
 */
using UnityEngine;

public class BannerImageModalOption : ModalDrawerOption
{
    public class BannerImageSetupData : ModalOptionSetupData
    {
        public string AssetName { get; }

        public override ModalDrawerEntryType EntryType => ModalDrawerEntryType.BannerImage;

        public BannerImageSetupData(string assetName)
        {
            AssetName = assetName;
        }
    }

    [SerializeField] private ThumbnailAssetBundleLoader bannerLoader;

    protected override void Populate(ModalOptionSetupData data)
    {
        bannerLoader.Load(((BannerImageSetupData)data).AssetName);
    }
}
