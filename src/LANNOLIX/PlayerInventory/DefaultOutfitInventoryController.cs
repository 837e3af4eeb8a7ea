using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using RainierClientSDK.Inventory;
using SharedLogicUtils;
using SharedLogicUtils.DataTypes;
using LANNOLIX.Coroutines;
using UnityEngine;
using _Rainier._Core.Scripts.Utils;

namespace LANNOLIX.PlayerInventory
{
    /// <summary>
    /// Outfit edits go to the inventory cache at once, but the service save is batched into one
    /// delayed coroutine per burst of edits.
    /// </summary>
    public class DefaultOutfitInventoryController : IOutfitInventoryController
    {
        // In the case of many outfits saved to disk in a very short timeframe, we'll
        // save to service after a delay still, just so it doesn't happen too many times.
        private const float SAVE_OUTFITS_TO_SERVICE_DELAY_SECONDS = 30f;
        
        private Coroutine saveOutfitsCoroutine;
        
        /// <summary>
        /// The save runs only when forced or when the "prefs-outfit-auto-save-to-service" pref is
        /// above zero, and the pref defaults to 1. Otherwise it returns false without saving.
        /// </summary>
        public async Task<bool> SaveOutfitsToServiceAsync(bool force, Action<ErrorResponse> onError)
        {
            if (force ||
                UnityEngine.PlayerPrefs.GetInt("prefs-outfit-auto-save-to-service", 1) > 0)
            {
                // A direct save cancels any pending delayed save, so the same changes are not sent
                // twice and the next edit can schedule a new delayed save.
                if (saveOutfitsCoroutine != null)
                {
                    AnywhereCoroutine.Instance.StopCoroutine(saveOutfitsCoroutine);
                    saveOutfitsCoroutine = null;
                }

                return await InventoryService.outfits.SaveCollectionsAsync(onError);
            }

            return false;
        }

        public void UpdateOutfitInInventory(Outfit outfit, Action<ErrorResponse> onError)
        {
            InventoryService.outfits.UpdateCollection(outfit, onError);
            
            // At most one delayed save is pending. Edits made during the 30 s wait ride along with
            // it, and the onError of the first edit is the one that gets reported.
            if (saveOutfitsCoroutine == null)
            {
                // Save outfits to service automatically after a delay, unless a delayed save is already pending.
                saveOutfitsCoroutine = AnywhereCoroutine.Instance.StartCoroutine(SaveOutfitsToServiceAfterDelay(SAVE_OUTFITS_TO_SERVICE_DELAY_SECONDS, onError));
            }
        }

        public void AddDebugCommands(DebugLayover debugLayover, Action<ErrorResponse> onError)
        {
            return;
        }

        private void DeleteOutfitInInventory(Outfit outfit, Action<ErrorResponse> onError)
        {
            InventoryService.outfits.DeleteCollection(outfit, onError);

            if (saveOutfitsCoroutine == null)
            {
                // Save outfits to service automatically after a delay, unless a delayed save is already pending.
                saveOutfitsCoroutine = AnywhereCoroutine.Instance.StartCoroutine(SaveOutfitsToServiceAfterDelay(SAVE_OUTFITS_TO_SERVICE_DELAY_SECONDS, onError));
            }
        }
        
        /// <summary>
        /// The coroutine handle is cleared when the wait ends, whether or not the save then runs,
        /// which lets later edits reschedule a save.
        /// </summary>
        private IEnumerator SaveOutfitsToServiceAfterDelay(float delaySeconds, Action<ErrorResponse> onError)
        {
            yield return new WaitForSeconds(delaySeconds);
            saveOutfitsCoroutine = null;
            
            AsyncWrapper.WrapperAsync(SaveOutfitsToServiceAsync(false, onError), "SaveOutfitsToServiceAsync", "SaveOutfitsToServiceAfterDelay");
        }


        public void Debug_DeleteAllOutfits(Action<ErrorResponse> onError)
        {
            // fire and forget.
            AsyncWrapper.WrapperAsync(Debug_DeleteAllOutfitsAsync(onError), "DeleteAllOutfits", "Debug_DeleteAllOutfits");
        }

        /// <summary>
        /// Deletion is done in order: remove outfits from cache, save to service, drop unsaved
        /// copies on disk, clear the cache, then reset the randomized-avatar flag.
        /// </summary>
        private async Task Debug_DeleteAllOutfitsAsync(Action<ErrorResponse> onError)
        {
            Dictionary<string, Outfit> outfitsCache = new Dictionary<string, Outfit>();
            InventoryService.outfits.GetCachedCollections(ref outfitsCache);
            // The values are copied to a list so deleting does not modify the dictionary while it
            // is being iterated.
            List<Outfit> outfits = new List<Outfit>();
            outfits.AddRange(outfitsCache.Values);

            for (int i = 0; i < outfits.Count; i++)
            {
                // Each delete tries to schedule a delayed save, but only the first one starts a
                // coroutine, and the save that follows cancels it.
                DeleteOutfitInInventory(outfits[i], onError);
            }

            // The save is not forced, so it is skipped when the auto-save pref is 0, and the
            // deletions are then not sent to the service.
            await SaveOutfitsToServiceAsync(false, onError);
            InventoryService.outfits.DeleteUnsavedCollectionsOnDisk(onError);
            InventoryService.outfits.ClearCache();

            // make sure we don't regenerate any avatar data upon login
            await InventoryService.SetHasRandomizedAvatar(false, onError);
        }
    }
}
