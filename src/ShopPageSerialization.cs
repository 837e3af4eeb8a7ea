using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// Reads a whole page JSON ({"pageData": {...}, "keyName": {...}}) into T: the pageData fields, then
/// each collection that pageData names and the JSON holds.
/// </summary>
public class ShopPageSerialization<T> : JsonConverter where T : ShopPageData, new()
{
    private const string PageDataKey = "pageData";
    private const string CollectionsKey = "collections";
    private const string KeyNameKey = "keyName";

    public override bool CanWrite => false;

    public override bool CanConvert(Type objectType) => typeof(T).IsAssignableFrom(objectType);

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        JObject wholePage = JObject.Load(reader);
        JObject pageData = (JObject)wholePage[PageDataKey];
        T page = new T();
        JsonSerializer.CreateDefault().Populate(pageData.CreateReader(), page);

        foreach (JToken collection in pageData[CollectionsKey] ?? new JArray())
        {
            string keyName = collection.Value<string>(KeyNameKey);
            if (keyName != null && wholePage[keyName] is JObject collectionJson)
            {
                ReadCollection(page, keyName, collectionJson);
            }
        }
        return page;
    }

    protected virtual void ReadCollection(T page, string keyName, JObject collectionJson)
    {
        page.collections[keyName] = collectionJson;
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }
}
