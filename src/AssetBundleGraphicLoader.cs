/*
 * StartLoad sets the camera state, clears LoadedBundleName and starts a coroutine. The coroutine
 * waits one frame, checks that the bundle file exists under streaming assets, then records the
 * name and runs the finish callback as a nested coroutine. A null, empty or missing name reports
 * an error and leaves LoadedBundleName null.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads a graphic's asset bundle from the streaming assets folder, then calls back with the bundle name or an error.
/// </summary>
public class AssetBundleGraphicLoader : MonoBehaviour
{
    [SerializeField] private Camera renderCamera;

    public string LoadedBundleName { get; private set; }

    public void StartLoad(string assetBundleName, Func<string, IEnumerator> onFinishLoad, Action<string> onError, bool disableCamera = false)
    {
        if (renderCamera)
        {
            // The camera is enabled unless disableCamera is set; with no camera assigned, the flag
            // has no effect.
            renderCamera.enabled = !disableCamera;
        }
        LoadedBundleName = null;
        StartCoroutine(LoadBundle(assetBundleName, onFinishLoad, onError));
    }

    private IEnumerator LoadBundle(string assetBundleName, Func<string, IEnumerator> onFinishLoad, Action<string> onError)
    {
        string path = string.IsNullOrEmpty(assetBundleName) ? null : Path.Combine(Application.streamingAssetsPath, assetBundleName);
        // The check happens a frame after StartLoad, so neither callback ever runs inside the
        // StartLoad call itself.
        yield return null;
        if (path == null || !File.Exists(path))
        {
            onError?.Invoke($"Asset bundle '{assetBundleName}' not found");
            yield break;
        }
        LoadedBundleName = assetBundleName;
        if (onFinishLoad != null)
        {
            // Yielding the callback's enumerator makes this coroutine end only after the
            // callback's own coroutine finishes.
            yield return onFinishLoad(assetBundleName);
        }
    }
}
