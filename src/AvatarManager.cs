/*
 * Initialize makes an avatar controller from a factory and waits for its Initialize, then starts
 * the controller's non-blocking step without waiting. The remaining public steps fill the avatar
 * state. Groups from config become itemGroups, a map from each item to its group, and owned items
 * come from the inventory cache. The player's first cached outfit (limited to known items) and the
 * default items fill cachedItems, and LoadPlayerAvatar builds playerAvatar from the defaults
 * overlaid by the outfit. Every outfit step reads itemGroups, so IE_LoadAvatarGroups and
 * IE_PreloadAvatarAssetData must run before them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LANNOLIX.Avatar;
using RainierClientSDK.Inventory;
using SharedLogicUtils.DataTypes;
using UnityEngine;

/// <summary>
/// Brings the player's avatar up: its groups and default items from the server's config, the avatar from the player's outfit.
/// </summary>
public class AvatarManager : ManagerSingleton<AvatarManager>
{
    private const string AVATAR_GROUPS_DOC_ID = "avatar-groups_0.0";
    private const string AVATAR_DEFAULT_ITEMS_DOC_ID = "avatar-default-items_0.0";

    [SerializeField] private Material baseAvatarMaterial;
    [SerializeField] private GameObject avatarPrefab;

    private IAvatarController _avatarController;

    public Material avatarMaterial { get; private set; }
    public GameObject avatarRoot { get; private set; }
    public Dictionary<string, List<string>> avatarGroups { get; private set; } = new Dictionary<string, List<string>>();
    public Dictionary<string, string> itemGroups { get; private set; } = new Dictionary<string, string>();
    public Dictionary<string, int> ownedItems { get; private set; } = new Dictionary<string, int>();
    public Dictionary<string, string> defaultItems { get; private set; } = new Dictionary<string, string>();
    public HashSet<string> cachedItems { get; private set; } = new HashSet<string>();
    public Dictionary<string, string> playerAvatar { get; private set; } = new Dictionary<string, string>();

    /// <summary>
    /// GameManager's dependency sort places these managers ahead of this one in its start order.
    /// </summary>
    public override List<Type> Dependencies => new List<Type> { typeof(ConfigManager), typeof(PlayerInventoryManager) };

    protected override IEnumerator Initialize()
    {
        _avatarController = AvatarControllerFactory.Create(this);
        yield return _avatarController.Initialize(this);
        // Started rather than yielded, so this manager's Initialize ends while that work is still
        // running.
        StartCoroutine(_avatarController.RequiredNonBlockingInitialize(this));
    }

    public void SetupMaterialsAndShaders()
    {
        if (baseAvatarMaterial)
            avatarMaterial = Instantiate(baseAvatarMaterial);
    }

    public void InstantiateNecessaryObjects()
    {
        // Without a prefab, an empty GameObject named Avatar is used; SetParent with false keeps
        // its local position, rotation and scale under this manager.
        avatarRoot = avatarPrefab ? Instantiate(avatarPrefab, transform) : new GameObject("Avatar");
        avatarRoot.transform.SetParent(transform, false);
    }

    /// <summary>
    /// Groups map a body slot to the item ids that fit it.
    /// </summary>
    public IEnumerator IE_LoadAvatarGroups()
    {
        // The response callback does nothing; a failed or null result leaves avatarGroups as it
        // was, an empty dictionary unless an earlier call filled it.
        Task<Dictionary<string, List<string>>> task = ConfigManager.GetValueAsync<Dictionary<string, List<string>>>(AVATAR_GROUPS_DOC_ID, "groups", response => { });
        yield return task.AsIEnumerator();
        if (task.Status == TaskStatus.RanToCompletion && task.Result != null)
            avatarGroups = task.Result;
    }

    public IEnumerator IE_PreloadAvatarAssetData()
    {
        // Inverts avatarGroups; an item listed in two groups keeps the first group met while
        // enumerating. Example: {head: [h1], hat: [h1, h2]} gives {h1: head, h2: hat}.
        itemGroups = avatarGroups.SelectMany(g => g.Value.Select(item => (item, group: g.Key)))
            .GroupBy(p => p.item).ToDictionary(p => p.Key, p => p.First().group);
        yield break;
    }

    public IEnumerator IE_InitializeRequirements()
    {
        var owned = new Dictionary<string, int>();
        // The fresh dictionary is filled through ref and then replaces ownedItems as a whole.
        InventoryService.GetCachedOwnedOutfitItems(ref owned);
        ownedItems = owned;
        yield break;
    }

    public IEnumerator IE_PreCacheAvatarForStart()
    {
        Outfit outfit = GetPlayerOutfit();
        // Only outfit items that belong to some group are cached.
        if (outfit != null)
            cachedItems.UnionWith(outfit.items.Where(itemGroups.ContainsKey));
        yield break;
    }

    /// <summary>
    /// Default items: one per group, worn where the player's outfit has none.
    /// </summary>
    public IEnumerator IE_DownloadDefaultAvatarItems()
    {
        Task<Dictionary<string, string>> task = ConfigManager.GetValueAsync<Dictionary<string, string>>(AVATAR_DEFAULT_ITEMS_DOC_ID, "items", response => { });
        yield return task.AsIEnumerator();
        if (task.Status == TaskStatus.RanToCompletion && task.Result != null)
            defaultItems = task.Result;
        // Runs even when the fetch failed, caching whatever defaultItems already holds.
        cachedItems.UnionWith(defaultItems.Values);
    }

    public IEnumerator LoadPlayerAvatar()
    {
        // Starts as a copy of defaultItems (group to item), so every group keeps its default until
        // an outfit item of that group replaces it. Example: defaults {head: h0, body: b0} and
        // outfit [h1, x] give {head: h1, body: b0}; x has no group and is dropped. If two outfit
        // items share a group, the later one wins.
        var avatar = new Dictionary<string, string>(defaultItems);
        Outfit outfit = GetPlayerOutfit();
        if (outfit != null)
        {
            foreach (string item in outfit.items)
            {
                if (itemGroups.TryGetValue(item, out string group))
                    avatar[group] = item;
            }
        }
        playerAvatar = avatar;
        yield break;
    }

    public IEnumerator IE_PreCacheSecondaryAvatarForStart()
    {
        foreach (string item in ownedItems.Keys)
        {
            // Add is false for items that are already cached, so only new grouped items cost a
            // frame, which spreads the work one item per frame.
            if (itemGroups.ContainsKey(item) && cachedItems.Add(item))
                yield return null;
        }
    }

    private static Outfit GetPlayerOutfit()
    {
        var outfits = new Dictionary<string, Outfit>();
        InventoryService.outfits.GetCachedCollections(ref outfits);
        // Returns the first outfit in dictionary order, or null when no outfits are cached.
        return outfits.Values.FirstOrDefault();
    }
}
