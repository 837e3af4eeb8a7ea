using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

// Reads the shop pages manifest; a page entry without a config name is left out.
public class ShopPageManifestSerialization : JsonConverter
{
    public override bool CanWrite => false;

    public override bool CanConvert(Type objectType) => objectType == typeof(ShopPagesManifestData);

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        JObject manifestJson = JObject.Load(reader);
        var manifest = new ShopPagesManifestData();
        if (manifestJson["livePages"] is JArray pages)
        {
            manifest.livePages = new List<ShopPagesManifestData.ShopPageConfig>();
            foreach (JToken page in pages)
            {
                var config = page.ToObject<ShopPagesManifestData.ShopPageConfig>();
                if (!string.IsNullOrEmpty(config?.configName))
                {
                    manifest.livePages.Add(config);
                }
            }
        }
        return manifest;
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }
}
