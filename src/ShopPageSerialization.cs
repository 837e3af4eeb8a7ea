/*
 * A generic Json.NET page converter. T's fields are filled from the pageData object, then each
 * collection that pageData lists is copied as raw JSON into page.collections under its keyName.
 * The four subclasses only fix T.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

/// <summary>
/// Reads a page JSON into T: the pageData fields, then each collection pageData names by keyName.
/// </summary>
public class ShopPageSerialization<T> : CustomCreationConverter<T> where T : ShopPageData, new()
{
    private const string PageDataKey = "pageData";
    private const string CollectionsKey = "collections";
    private const string KeyNameKey = "keyName";

    public override T Create(Type objectType) => new T();

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        JObject wholePage = JObject.Load(reader);
        JObject pageData = (JObject)wholePage[PageDataKey];
        T page = Create(objectType);
        // A fresh default serializer fills the page, so converters and settings on the passed
        // serializer do not apply to these fields.
        JsonSerializer.CreateDefault().Populate(pageData.CreateReader(), page);

        // When pageData has no collections key, the loop runs over an empty array.
        foreach (JToken collection in pageData[CollectionsKey] ?? new JArray())
        {
            string keyName = collection.Value<string>(KeyNameKey);
            // E.g. the entry {"keyName":"offers"} copies the top-level "offers" object. An entry
            // without a keyName, or whose named value is missing or not an object, is skipped.
            if (keyName != null && wholePage[keyName] is JObject collectionJson)
            {
                page.collections[keyName] = collectionJson;
            }
        }
        return page;
    }
}
