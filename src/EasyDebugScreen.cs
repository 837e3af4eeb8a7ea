/*
 * Debug items live in directories under root. RefreshItems walks the tree depth first and
 * refreshes only the items of the requested type.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The debug layover's screen: a tree of directories holding debug items.
/// </summary>
public class EasyDebugScreen : MonoBehaviour
{
    public abstract class Item
    {
        public string label;

        public abstract void Refresh();
    }

    public class DebugDirectory
    {
        public string name;
        public readonly List<DebugDirectory> directories = new List<DebugDirectory>();
        public readonly List<Item> items = new List<Item>();

        public IEnumerable<Item> AllItems()
        {
            // A directory's own items come before those of its subdirectories, recursively, and
            // items are produced lazily as the caller iterates.
            foreach (var item in items)
                yield return item;
            foreach (var directory in directories)
                foreach (var item in directory.AllItems())
                    yield return item;
        }
    }

    public readonly DebugDirectory root = new DebugDirectory { name = "Debug" };

    public void RefreshItems<T>() where T : Item
    {
        foreach (var item in root.AllItems())
        {
            // "is T" also matches subclasses, so RefreshItems<Item> refreshes every item.
            if (item is T)
                item.Refresh();
        }
    }
}
