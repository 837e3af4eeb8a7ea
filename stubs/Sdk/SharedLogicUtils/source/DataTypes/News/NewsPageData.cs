// Stands in for the maker's shared logic library: one news page (header, banners, entries).
using System.Collections.Generic;

namespace SharedLogicUtils.source.DataTypes.News
{
    public class NewsPageData
    {
        public string headerLocId;
        public List<string> bannerAssets = new List<string>();
        public List<NewsContentEntryData> entriesInPage = new List<NewsContentEntryData>();

        public string FirstBannerAsset => bannerAssets != null && bannerAssets.Count > 0 ? bannerAssets[0] : null;
    }
}
