/*
 * A Json.NET converter for the shop manifest. It loads the whole object, then builds the live page
 * list by hand so that entries without a configName are dropped. No other manifest field is read.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

/// <summary>
/// Reads the shop pages manifest; a page entry without a config name is left out.
/// </summary>
public class ShopPageManifestSerialization : CustomCreationConverter<ShopPagesManifestData>
{
    public override ShopPagesManifestData Create(Type objectType) => new ShopPagesManifestData();

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        JObject manifestJson = JObject.Load(reader);
        var manifest = Create(objectType);
        // If livePages is missing or is not an array, manifest.livePages stays null.
        if (manifestJson["livePages"] is JArray pages)
        {
            manifest.livePages = new List<ShopPagesManifestData.ShopPageConfig>();
            foreach (JToken page in pages)
            {
                var config = page.ToObject<ShopPagesManifestData.ShopPageConfig>();
                // A JSON null entry becomes a null config and is skipped, as are empty names; e.g.
                // [{"configName":"a"},{}] keeps only the first.
                if (!string.IsNullOrEmpty(config?.configName))
                {
                    manifest.livePages.Add(config);
                }
            }
        }
        return manifest;
    }
}
