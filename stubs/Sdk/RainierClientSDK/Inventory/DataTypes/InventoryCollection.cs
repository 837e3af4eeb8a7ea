// Stand-in for the game's server SDK: a cached player collection (decks, outfits) with its disk copy and server store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SharedLogicUtils.DataTypes;

namespace RainierClientSDK.Inventory.DataTypes
{
    public class InventoryCollection<T> where T : class
    {
        private readonly string _name;
        private readonly Func<ServerState, Dictionary<string, T>> _serverStore;
        private readonly Func<T, string> _getId;
        private readonly Action<T, string> _setId;
        private readonly Dictionary<string, T> _cache = new Dictionary<string, T>();
        private readonly HashSet<string> _unsaved = new HashSet<string>();

        public InventoryCollection(string name, Func<ServerState, Dictionary<string, T>> serverStore, Func<T, string> getId, Action<T, string> setId)
        {
            _name = name;
            _serverStore = serverStore;
            _getId = getId;
            _setId = setId;
        }

        private string Folder => Path.Combine(ServerState.Current.localDataPath, ServerState.Current.accountID ?? "", _name);

        public void UpdateCollection(T item, Action<ErrorResponse> onError)
        {
            if (string.IsNullOrEmpty(_getId(item))) _setId(item, Guid.NewGuid().ToString("N"));
            _cache[_getId(item)] = item;
            _unsaved.Add(_getId(item));
        }

        public void DeleteCollection(T item, Action<ErrorResponse> onError)
        {
            var id = _getId(item);
            if (id == null || !_cache.Remove(id))
            {
                onError?.Invoke(new ErrorResponse { message = $"{_name}: {id} is not in the collection" });
                return;
            }
            _unsaved.Add(id);
        }

        public void WriteUnsavedCollectionsToDisk(Action<ErrorResponse> onError)
        {
            Directory.CreateDirectory(Folder);
            foreach (var id in _unsaved)
            {
                var path = Path.Combine(Folder, id + ".json");
                if (_cache.TryGetValue(id, out var item)) File.WriteAllText(path, JsonConvert.SerializeObject(item));
                else if (File.Exists(path)) File.Delete(path);
            }
        }

        public void DeleteUnsavedCollectionsOnDisk(Action<ErrorResponse> onError)
        {
            if (!Directory.Exists(Folder)) return;
            foreach (var file in Directory.GetFiles(Folder, "*.json")) File.Delete(file);
        }

        public Task<bool> SaveCollectionsAsync(Action<ErrorResponse> onError)
        {
            var store = _serverStore(ServerState.Current);
            store.Clear();
            foreach (var kv in _cache) store[kv.Key] = ServerState.Copy(kv.Value);
            _unsaved.Clear();
            ServerState.Current.collectionSaves.TryGetValue(_name, out var saves);
            ServerState.Current.collectionSaves[_name] = saves + 1;
            return Task.FromResult(true);
        }

        public Task<Dictionary<string, T>> GetCollectionsAsync(Dictionary<string, T> collections, Action<ErrorResponse> onError, bool loadFromDisk)
        {
            SyncFromServer();
            if (loadFromDisk && Directory.Exists(Folder))
            {
                foreach (var file in Directory.GetFiles(Folder, "*.json"))
                {
                    var id = Path.GetFileNameWithoutExtension(file);
                    if (_cache.ContainsKey(id)) continue;
                    var item = JsonConvert.DeserializeObject<T>(File.ReadAllText(file));
                    _setId(item, id);
                    _cache[id] = item;
                    _unsaved.Add(id);
                }
            }
            GetCachedCollections(ref collections);
            return Task.FromResult(collections);
        }

        public void GetCachedCollections(ref Dictionary<string, T> collections)
        {
            if (collections == null) collections = new Dictionary<string, T>();
            collections.Clear();
            foreach (var kv in _cache) collections[kv.Key] = kv.Value;
        }

        public bool TryGetCachedCollection(string id, out T item)
        {
            item = null;
            return id != null && _cache.TryGetValue(id, out item);
        }

        public void ClearCache()
        {
            _cache.Clear();
            _unsaved.Clear();
        }

        internal void SyncFromServer()
        {
            _cache.Clear();
            _unsaved.Clear();
            foreach (var kv in _serverStore(ServerState.Current))
            {
                var item = ServerState.Copy(kv.Value);
                _setId(item, kv.Key);
                _cache[kv.Key] = item;
            }
        }
    }
}
