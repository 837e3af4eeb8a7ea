// Stands in for the maker's shared logic library: loads config documents through a fetch function and caches them.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SharedLogicUtils.Config.Models;
using SharedLogicUtils.DataTypes;

namespace SharedLogicUtils.Config.Controllers
{
    public class ConfigLoader
    {
        private readonly Func<string, Action<ErrorResponse>, Task<ConfigDocument>> fetch;
        private readonly Dictionary<string, ConfigDocument> cache = new Dictionary<string, ConfigDocument>();

        public ConfigLoader(Func<string, Action<ErrorResponse>, Task<ConfigDocument>> fetch)
        {
            this.fetch = fetch;
        }

        public async Task<ConfigDocument> GetDocumentAsync(string docId, Action<ErrorResponse> onError)
        {
            var doc = await fetch(docId, onError);
            lock (cache)
            {
                if (doc != null) cache[docId] = doc;
                else cache.Remove(docId);
            }
            return doc;
        }

        public bool TryGetCachedDocument(string docId, out ConfigDocument doc)
        {
            lock (cache) return cache.TryGetValue(docId, out doc);
        }

        public async Task<T> GetValueAsync<T>(string docId, string key, Action<ErrorResponse> onError)
        {
            var doc = await GetDocumentAsync(docId, onError);
            return ReadValue<T>(doc, docId, key, onError);
        }

        public bool TryGetCachedValue<T>(string docId, string key, out T value)
        {
            value = default;
            if (!TryGetCachedDocument(docId, out var doc) || doc.keys == null || !doc.keys.TryGetValue(key, out var k)) return false;
            value = JsonConvert.DeserializeObject<T>(k.contentString);
            return true;
        }

        public async Task GetDocumentsNonAllocAsync(List<string> docIds, List<ConfigDocument> results)
        {
            results.Clear();
            foreach (var id in docIds)
            {
                var doc = await GetDocumentAsync(id, e => { });
                if (doc != null) results.Add(doc);
            }
        }

        public static T ReadValue<T>(ConfigDocument doc, string docId, string key, Action<ErrorResponse> onError)
        {
            if (doc == null) return default;
            if (doc.keys == null || !doc.keys.TryGetValue(key, out var k) || k?.contentString == null)
            {
                onError?.Invoke(new ErrorResponse { errorCode = 404, message = $"No key '{key}' in config document '{docId}'" });
                return default;
            }
            return JsonConvert.DeserializeObject<T>(k.contentString);
        }
    }
}
