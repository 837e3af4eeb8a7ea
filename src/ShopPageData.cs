using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// A shop page read from its config document: the fields of its pageData key and, by keyName, the
/// collections it lists.
/// </summary>
public abstract class ShopPageData
{
    public string typeKey;

    [JsonIgnore]
    public Dictionary<string, JObject> collections = new Dictionary<string, JObject>();
}
