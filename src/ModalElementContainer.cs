/*
 * Base for modal containers that own an optional full-screen blocker button. Subclasses show it
 * either to swallow clicks or to close the modal, and hide it when done.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ModalElementContainer : MonoBehaviour
{
    public enum BlockerState
    {
        BLOCK,
        CLOSE
    }

    [SerializeField] private Button blocker;

    protected void SetBlocker(BlockerState state, UnityAction onClose)
    {
        if (!blocker) return;
        blocker.gameObject.SetActive(true);
        // Earlier listeners are removed first, so a BLOCK state never keeps a close callback left
        // by a previous modal.
        blocker.onClick.RemoveAllListeners();
        if (state == BlockerState.CLOSE)
        {
            blocker.onClick.AddListener(onClose);
        }
    }

    protected void HideBlocker()
    {
        if (blocker) blocker.gameObject.SetActive(false);
    }
}
