/*
 * Slides a UI element vertically between a lowered and a raised anchored height, restarting any
 * running motion from the current position.
 */
using System.Collections;
using UnityEngine;

public class BackButtonMover : MonoBehaviour
{
    [SerializeField] private float loweredHeight;
    [SerializeField] private float raisedHeight = 400f;
    [SerializeField] private float duration = .5f;

    private RectTransform myRect;
    private Coroutine currMotion;

    private void Awake()
    {
        myRect = (RectTransform)transform;
    }

    public void Raise()
    {
        StopMotion();
        currMotion = StartCoroutine(MoveButton(loweredHeight, raisedHeight, myRect.anchoredPosition.y));
    }

    public void Lower()
    {
        StopMotion();
        currMotion = StartCoroutine(MoveButton(raisedHeight, loweredHeight, myRect.anchoredPosition.y));
    }

    private void StopMotion()
    {
        if (currMotion != null)
        {
            StopCoroutine(currMotion);
        }
        currMotion = null;
    }

    private IEnumerator MoveButton(float startPosY, float endPosY, float currPosY)
    {
        float t = 0;
        // InverseLerp(end, start, current) gives the share of the distance still to go, clamped to
        // 0..1, so the speed stays constant. For example, with lowered 0, raised 400 and duration
        // 0.5, raising from y 100 gives 0.75 and takes 0.375 seconds. If the element is already at
        // the target, the loop is skipped.
        float percentCompleted = Mathf.InverseLerp(endPosY, startPosY, currPosY);
        float totalDuration = percentCompleted * duration;
        while (t < totalDuration)
        {
            myRect.SetAnchoredPosY(Mathf.Lerp(currPosY, endPosY, t / totalDuration));
            yield return null;
            t += Time.smoothDeltaTime;
        }
        myRect.SetAnchoredPosY(endPosY);
    }
}
