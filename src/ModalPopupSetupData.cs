/*
 * Drawer setup data extended for popups. It adds a subtitle id, a width, a position and how that
 * position is applied, a callback for the blocker, fallback title text and whether the close
 * button shows. The bottom buttons always come as a list through the base's protected constructor.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ModalPopupSetupData : ModalDrawerSetupData
{
    public enum PositionMode
    {
        ANCHORED_POS
    }

    public string SubtitleLocId { get; }
    public float Width { get; }
    public Vector2 Position { get; }
    public PositionMode Mode { get; }
    public UnityAction OnBlockerClose { get; }
    public string TitleFallbackText { get; }
    public bool ShowCloseButton { get; }

    /// <summary>
    /// The header type is fixed to DEFAULT. By default there is no blocker callback and no fallback
    /// title, and the close button is shown.
    /// </summary>
    public ModalPopupSetupData(string titleLocId, string subtitleLocId, List<BottomButtonSetup> bottomButtons, AuxiliaryButtonSetup auxiliaryButton, ModalElementContainer.BlockerState blockerState, float width, Vector2 position, PositionMode positionMode, UnityAction onBlockerClose = null, string titleFallbackText = null, bool showCloseButton = true)
        : base(titleLocId, bottomButtons, auxiliaryButton, blockerState, UIDrawer.ModalDrawerHeaderType.DEFAULT)
    {
        SubtitleLocId = subtitleLocId;
        Width = width;
        Position = position;
        Mode = positionMode;
        OnBlockerClose = onBlockerClose;
        TitleFallbackText = titleFallbackText;
        ShowCloseButton = showCloseButton;
    }
}
