using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SharedLogicUtils.Config.Controllers;
using SharedLogicUtils.Config.Models;
using SharedLogicUtils.DataTypes;
using UnityEngine;

/// <summary>
/// Handles shop pages for default manager mode
/// </summary>
public class DefaultShopDataController : IShopDataController
{
    private const string PageManifestName = "shop-pages-manifest";
    private const string PageManifestVersion = "0.0";

    //document keys
    private const string ManifestConfigKey = "manifest";
    private const string PageDataConfigKey = "pageData";
    private const string CollectionsConfigKey = "collections";
    private const string KeyNameConfigKey = "keyName";
    private const string TypeKeyConfigKey = "typeKey";

    private ShopPagesManifestData _shopPagesManifest;

    //c# properties can't be IEnumerators
    private WaitForEndOfFrame _wfeof = new WaitForEndOfFrame();

    public List<ShopPageData> LiveShopPages { get; private set; }


    public IEnumerator Initialize()
    {
        //First pull the manifest
        yield return LoadShopManifestData();

        // The list is created only after the manifest load has finished, so a missing or
        // unreadable manifest still leaves an empty list rather than null.
        LiveShopPages = new List<ShopPageData>();

        // A failed manifest fetch, a document without the "manifest" key, or JSON without
        // livePages all end here with no pages.
        if (_shopPagesManifest?.livePages is null)
        {
            yield break;
        }

        //iterate through pages and load data into LiveShopPages
        foreach (ShopPagesManifestData.ShopPageConfig pageInfoToLoad in _shopPagesManifest.livePages)
        {
            // Pages load one at a time in manifest order, so LiveShopPages keeps that order minus
            // any page that failed or had an unknown type.
            yield return LoadPageData(pageInfoToLoad.configName, pageInfoToLoad.configVersion);
        }
    }

    /// <summary>
    /// Coroutine that loads the shop pages manifest into a C# object
    /// </summary>
    private IEnumerator LoadShopManifestData()
    {
        // The error callback is empty; failure is detected only through the task's Exception
        // below.
        var pagesManifestAsync = ConfigManager.GetDocumentAsync(PageManifestName, PageManifestVersion, delegate(ErrorResponse response) { });
        while(!pagesManifestAsync.IsCompleted)
        {
            // Polls the task once per frame so the coroutine never blocks the main thread while
            // the document downloads.
            yield return _wfeof;
        }

        if(pagesManifestAsync.Exception != null)
        {
            // On failure _shopPagesManifest stays unset, which Initialize treats as an empty
            // store.
            yield break;
        }

        var config = pagesManifestAsync.Result;
        LoadManifestDataFromConfig(config);
    }

    /// <summary>
    /// Method to convert page manifest to C# object
    /// </summary>
    private void LoadManifestDataFromConfig(ConfigDocument config)
    {
        // A document without keys or without the "manifest" key leaves the manifest unset instead
        // of throwing.
        if (config.keys is null || !config.keys.ContainsKey(ManifestConfigKey))
        {
            return;
        }

        string manifestJson = config.keys[ManifestConfigKey].contentString;
        _shopPagesManifest = JsonConvert.DeserializeObject<ShopPagesManifestData>(manifestJson,
            new ShopPageManifestSerialization());
    }

    /// <summary>
    /// Coroutine that loads a shop page config, and calls DeserializePageByType to get the page into a derived ShopPageData object
    /// </summary>
    private IEnumerator LoadPageData(string pageName, string pageVersion)
    {
        var pagesAsync = ConfigManager.GetDocumentAsync(pageName, pageVersion, delegate(ErrorResponse response) { });

        // Same per-frame polling as the manifest load.
        while(!pagesAsync.IsCompleted)
        {
            yield return _wfeof;
        }

        if(pagesAsync.Exception != null)
        {
            // A page that fails to fetch is dropped; the remaining pages still load.
            yield break;
        }

        var configDocument = pagesAsync.Result;
        JObject wholePageJson = LoadPageDataIntoJObject(configDocument);

        if(wholePageJson is null)
        {
            yield break;
        }

        ShopPageData deserializedPage = DeserializePageByType(wholePageJson);
        if(deserializedPage != null)
        {
            // Only pages whose typeKey matched a known kind are added.
            LiveShopPages.Add(deserializedPage);
        }
    }

    /// <summary>
    /// Convert the keys objects within page shop config to a JSON object
    /// We need both the content of the pageData and anything the "collections" key says we need. We focus on this part of the config to minimize C#-JSON conversion. 
    /// </summary>
    private JObject LoadPageDataIntoJObject(ConfigDocument pageConfigDocument)
    {
        if(pageConfigDocument.keys is null || !pageConfigDocument.keys.ContainsKey(PageDataConfigKey))
        {
            return null;
        }

        var wholePageJson = new JObject();
        var pageData = JObject.Parse(pageConfigDocument.keys[PageDataConfigKey].contentString);
        if(pageData is null)
        {
            return null;
        }

        wholePageJson.Add(PageDataConfigKey, pageData);

        // Each collection entry names another key in the same document by its keyName; that key's
        // JSON is copied in under its own name so the page converter can find it. A pageData
        // without a "collections" array, such as a redemption page's, copies none.
        foreach(var collectionToLoad in pageData[CollectionsConfigKey]?.ToArray() ?? new JToken[0])
        {
            string collectionKey = collectionToLoad.Value<string>(KeyNameConfigKey);
                
            //don't load data if there's no config key with that name
            if(!pageConfigDocument.keys.ContainsKey(collectionKey))
            {
                // Collections naming a key absent from the document are skipped, not treated as
                // errors.
                continue;
            }

            var collectionJson = JObject.Parse(pageConfigDocument.keys[collectionKey].contentString);
            if(collectionJson != null)
            {
                wholePageJson.Add(collectionKey, collectionJson);
            }
        }

        return wholePageJson;
    }

    /// <summary>
    /// Use the typeKey config key to dynamically deserialize the type of page it is
    /// </summary>
    private ShopPageData DeserializePageByType(JObject wholePageJson)
    {
        // typeKey must exist inside pageData; the match below is exact and case-sensitive.
        string pageDeserializationType = wholePageJson[PageDataConfigKey][TypeKeyConfigKey].ToString();
        ShopPageData returnPage = null;
            
        // Any typeKey not listed here returns null, and the page is left out of the store.
        switch(pageDeserializationType)
        {
            case "bundles":
                returnPage = JsonConvert.DeserializeObject<ShopPageBundlesData>(wholePageJson.ToString(), new ShopPageSerialization_Bundles());
                break;
            case "redemption":
                // Redemption pages need no extra handling, so the generic converter is used.
                returnPage = JsonConvert.DeserializeObject<ShopPageCodeRedemptionData>(wholePageJson.ToString(), new ShopPageSerialization<ShopPageCodeRedemptionData>());
                break;
            case "currency":
                returnPage = JsonConvert.DeserializeObject<ShopPageCurrencyData>(wholePageJson.ToString(), new ShopPageSerialization_Currency());
                break;
            case "featured":
                returnPage = JsonConvert.DeserializeObject<ShopPageFeaturedData>(wholePageJson.ToString(), new ShopPageSerialization_Featured());
                break;
            case "expansion":
                returnPage = JsonConvert.DeserializeObject<ShopPageExpansionData>(wholePageJson.ToString(), new ShopPageSerialization_Expansion());
                break;
        }

        return returnPage;
    }
}
