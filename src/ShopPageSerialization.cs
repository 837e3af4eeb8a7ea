using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

// Reads a page JSON into T: the pageData fields, then each collection pageData names by keyName.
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
                page.collections[keyName] = collectionJson;
            }
        }
        return page;
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }
}
