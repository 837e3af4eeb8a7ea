using System;
using System.Collections;

/// <summary>
/// Loads a full card image, with or without its parallel holo finish.
/// </summary>
public class CardBasicGraphicLoader : AssetBundleGraphicLoader
{
    public bool IsParallelHolo { get; private set; }

    public void StartLoad(string assetBundleName, bool isParallelHolo, Func<string, IEnumerator> onFinishLoad, Action<string> onError)
    {
        IsParallelHolo = isParallelHolo;
        StartLoad(assetBundleName, onFinishLoad, onError);
    }
}
