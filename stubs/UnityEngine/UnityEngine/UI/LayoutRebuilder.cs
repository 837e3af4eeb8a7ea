// Stand-in for the engine's LayoutRebuilder: the stand-in has no automatic layout, so a rebuild re-fits the aspect-ratio fitters below the rect.
namespace UnityEngine.UI
{
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            foreach (var f in layoutRoot.GetComponentsInChildren<AspectRatioFitter>()) f.Fit();
        }
    }
}
