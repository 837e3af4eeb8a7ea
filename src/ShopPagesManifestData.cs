/*
 * The live shop pages, each given by a config name and version.
 */
using System.Collections.Generic;

public class ShopPagesManifestData
{
    public List<ShopPageConfig> livePages;

    public class ShopPageConfig
    {
        public string configName;
        public string configVersion;
    }
}
