/*
 * Renders one news page's entries from pooled ModalDrawerOption objects kept per entry type. Awake
 * fills the pools once. PopulatePageEntries takes an option for each entry, sets it up, puts
 * dividers between entries and forces a layout rebuild a frame later. ReleaseAllEntries cleans up
 * every active option and returns it hidden to the inactive pool, so later pages reuse objects
 * instead of instantiating new ones.
 */
using System.Collections;
using System.Collections.Generic;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.source.DataTypes.News;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace LANNOLIX.UI.News
{
  public class NewsPage : MonoBehaviour
  {
    [SerializeField]
    private ModalDrawerOptionMap newsOptionPrefabs;

    [SerializeField]
    private RectTransform pageContentParent;

    /// <summary>
    /// Options currently shown, per type. Together with the inactive lists, each pooled option sits
    /// in exactly one list.
    /// </summary>
    private Dictionary<ModalDrawerEntryType, List<ModalDrawerOption>> activeContentEntries = new Dictionary<ModalDrawerEntryType, List<ModalDrawerOption>>();
    private Dictionary<ModalDrawerEntryType, List<ModalDrawerOption>> inactiveContentEntries = new Dictionary<ModalDrawerEntryType, List<ModalDrawerOption>>();
    private const int initialPoolSize = 1;
    private bool didInit = false;

    public void PopulatePageEntries(List<NewsContentEntryData> entriesInPage)
    {
      for (int index = 0; index < entriesInPage.Count; ++index)
      {
        // A divider goes before every entry after the first, so three entries give entry, divider,
        // entry, divider, entry.
        if (index > 0)
        {
          // Reused options keep their old sibling position, so moving each one last keeps the
          // children in page order.
          this.GetDivider().transform.SetAsLastSibling();
        }

        var entry = entriesInPage[index];
        // An unknown content type gets a divider and null setup data.
        var modalOptionData = GetModalOptionData(entry);
        var contentEntry = GetContentEntry(entry.NewsContentType);
        contentEntry.Setup(null, modalOptionData);
        contentEntry.transform.SetAsLastSibling();
      }

      ManagerSingleton<OverlayManager>.instance.StartCoroutine(WaitAFrameThenForceUpdateUI());
    }

    private IEnumerator WaitAFrameThenForceUpdateUI()
    {
      yield return null;
      LayoutRebuilder.ForceRebuildLayoutImmediate(pageContentParent);
    }

    private ModalDrawerOption.ModalOptionSetupData GetModalOptionData(NewsContentEntryData entry)
    {
      if (entry.NewsContentType == NewsContentType.TitleBodyContent)
      {
        return new TitleBodyModalOption.TitleBodyOptionSetupData(entry.titleLocId, entry.bodyLocId);
      }

      if (entry.NewsContentType == NewsContentType.DeckGridContent)
      {
        return new DeckGridModalOption.DeckGridOptionSetupData(
          entry.titleLocId,
          entry.deckDefinitionIDs);
      }
      
      return null;
    }

    private ModalDrawerOption GetContentEntry(NewsContentType contentType)
    {
      if (contentType == NewsContentType.TitleBodyContent)
      {
        return this.GetDrawerOption(ModalDrawerEntryType.TitleBody);
      }

      if (contentType == NewsContentType.DeckGridContent)
      {
        return this.GetDrawerOption(ModalDrawerEntryType.DeckGrid);
      }

      return this.GetDivider();
    }

    private ModalDrawerOption GetDivider()
    {
      return this.GetDrawerOption(ModalDrawerEntryType.Divider);
    }

    private ModalDrawerOption GetDrawerOption(ModalDrawerEntryType contentType)
    {
      ModalDrawerOption entry;
      // Takes the first pooled option of the type, or spawns a new one when that pool is empty;
      // either way it is recorded as active. The lists must already exist, so this works only
      // after Awake has run InitializePools.
      if (inactiveContentEntries[contentType].Count == 0)
      {
        entry = this.SpawnNewsElement(contentType);
        activeContentEntries[contentType].Add(entry);
      }
      else
      {
        entry = inactiveContentEntries[contentType][0];
        inactiveContentEntries[contentType].RemoveAt(0);
        activeContentEntries[contentType].Add(entry);
        entry.gameObject.SetActive(true);
      }
      return entry;
    }

    public void ReleaseAllEntries()
    {
      ModalDrawerEntryType type;
      // Walks every type whose value lies below ModalDrawerEntryType.Count, which serves as the
      // number of types.
      for (int index = 0; index < (int)ModalDrawerEntryType.Count; index++)
      {
        type = (ModalDrawerEntryType)index;
        if (activeContentEntries[type] != null)
        {
          foreach (ModalDrawerOption entry in activeContentEntries[type])
          {
            // Each option is cleaned up and hidden before reuse. The active list is cleared after
            // the loop, because removing items inside foreach would throw.
            entry.Cleanup();
            inactiveContentEntries[type].Add(entry);
            entry.gameObject.SetActive(false);
          }
          activeContentEntries[type].Clear();
        }
      }
    }

    private void InitializePools()
    {
      ModalDrawerEntryType type;
      for (int index = 0; index < (int)ModalDrawerEntryType.Count; index++)
      {
        type = (ModalDrawerEntryType)index;
        inactiveContentEntries[type] = new List<ModalDrawerOption>();
        activeContentEntries[type] = new List<ModalDrawerOption>();
      }

      // Pre-spawns one hidden DeckGrid option and one hidden TitleBody option per pool slot. A
      // divider is spawned only for slots after the first, so with a size of 1 none is made.
      int numToSpawn = initialPoolSize;
      for (int index = 0; index < numToSpawn; ++index)
      {
        ModalDrawerOption entry = this.SpawnNewsElement(ModalDrawerEntryType.DeckGrid);
        inactiveContentEntries[ModalDrawerEntryType.DeckGrid].Add(entry);
        entry.gameObject.SetActive(false);

        entry = this.SpawnNewsElement(ModalDrawerEntryType.TitleBody);
        inactiveContentEntries[ModalDrawerEntryType.TitleBody].Add(entry);
        entry.gameObject.SetActive(false);

        if (index > 0)
        {
          entry = this.SpawnNewsElement(ModalDrawerEntryType.Divider);
          inactiveContentEntries[ModalDrawerEntryType.Divider].Add(entry);
          entry.gameObject.SetActive(false);
        }
      }
    }

    private ModalDrawerOption SpawnNewsElement(ModalDrawerEntryType type)
    {
      ModalDrawerOption entry;
      // Instantiates the prefab mapped to the type under the content parent.
      if (newsOptionPrefabs.TryGetValue(type, out entry))
      {
        entry = Instantiate(entry, pageContentParent);
      }

      return entry;
    }

    private void Awake()
    {
      // The guard makes sure the pools are created only once per instance.
      if (!this.didInit)
      {
        this.InitializePools();
      }
      this.didInit = true;
    }
  }
}
