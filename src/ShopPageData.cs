using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// A shop page: the fields of its pageData key and the collections it lists by keyName.
/// </summary>
public abstract class ShopPageData
{
    public string typeKey;

    [JsonIgnore]
    public Dictionary<string, JObject> collections = new Dictionary<string, JObject>();
}
