/*
 * Sets only the y of anchoredPosition and keeps x. The struct is copied, changed, then written
 * back, because changing the property's copy directly would not stick.
 */
using UnityEngine;

public static class RectTransformExtensions
{
    public static void SetAnchoredPosY(this RectTransform rect, float y)
    {
        var pos = rect.anchoredPosition;
        pos.y = y;
        rect.anchoredPosition = pos;
    }
}
