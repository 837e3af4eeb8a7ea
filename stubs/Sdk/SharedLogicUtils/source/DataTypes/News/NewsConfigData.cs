// Stands in for the maker's shared logic library: the news config document (pages, overflow label and banner).
using System.Collections.Generic;

namespace SharedLogicUtils.source.DataTypes.News
{
    public class NewsConfigData
    {
        public string news_id;
        public string overflow_label_id;
        public string overflow_banner_id;
        public List<NewsPageData> news_pages = new List<NewsPageData>();

        public bool HasData => news_pages != null && news_pages.Count > 0;
    }
}
