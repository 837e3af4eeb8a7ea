/*
 * Builds a modal drawer from setup data. It clears the previous options, sets the title, fills the
 * fixed bottom button slots and the auxiliary button, applies popup-only settings, wires the
 * blocker, creates one option prefab per entry and opens the drawer. PopulateFromServerMessage and
 * ConfirmDestructiveActionBlur_Portait turn a server message or a confirm prompt into that same
 * call. Labels show raw fallback text when given, otherwise a localization id. Button listeners
 * are rebound from scratch on every build, so handlers never pile up.
 */
using System.Collections.Generic;
using LANNOLIX.Localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ModalDrawerBuilder : ModalElementContainer
{
    [SerializeField] private UIDrawer drawer;
    [SerializeField] private LocText titleText;
    [SerializeField] private RectTransform optionParent;
    [SerializeField] private ModalDrawerOptionMap optionPrefabs;
    [SerializeField] private List<Button> bottomButtons = new List<Button>();
    [SerializeField] private Button auxiliaryButton;
    [SerializeField] private Button closeButton;
    [SerializeField] private DynamicButtonStyleSave confirmStyle;

    public UIDrawer Drawer => drawer;
    public DynamicButtonStyleSave ConfirmStyle => confirmStyle;
    public ModalDrawerSetupData CurrentSetup { get; private set; }
    public List<ModalDrawerOption> ActiveOptions { get; } = new List<ModalDrawerOption>();

    public void SetupModalDrawer(ModalDrawerSetupData setup, List<ModalDrawerOption.ModalOptionSetupData> options)
    {
        // Old options are destroyed before the new setup is stored, so ActiveOptions holds only
        // this build's entries.
        ClearOptions();
        CurrentSetup = setup;
        // Only popup setups carry fallback title text, a close button, a width and a position; for
        // a plain drawer popup is null and those steps are skipped.
        var popup = setup as ModalPopupSetupData;
        SetLabel(titleText, setup.TitleLocId, popup?.TitleFallbackText);

        // Slots are filled by index. With three slots and two configured buttons, the third gets
        // null and is hidden, and configured buttons beyond the slot count are not shown.
        for (int i = 0; i < bottomButtons.Count; i++)
        {
            SetupButton(bottomButtons[i], i < setup.BottomButtons.Count ? setup.BottomButtons[i] : null);
        }
        var aux = setup.AuxiliaryButton;
        // The auxiliary setup is converted to a BottomButtonSetup that never closes the drawer, so
        // it can reuse the same wiring.
        SetupButton(auxiliaryButton, aux == null ? null : new BottomButtonSetup(aux.IsVisible, aux.LabelLocID, false, aux.OnClick));

        if (popup != null)
        {
            if (closeButton)
            {
                closeButton.gameObject.SetActive(popup.ShowCloseButton);
                closeButton.onClick.RemoveAllListeners();
                closeButton.onClick.AddListener(SnapCloseDrawer);
            }
            if (drawer.transform is RectTransform rect)
            {
                // Only the width comes from the popup; the drawer keeps its current height.
                rect.sizeDelta = new Vector2(popup.Width, rect.sizeDelta.y);
                rect.anchoredPosition = popup.Position;
            }
        }

        // A blocker close snaps the drawer shut before the popup's own blocker callback runs.
        SetBlocker(setup.BlockerState, () =>
        {
            SnapCloseDrawer();
            popup?.OnBlockerClose?.Invoke();
        });

        foreach (var data in options)
        {
            var option = Instantiate(optionPrefabs[data.EntryType], optionParent);
            option.gameObject.SetActive(true);
            option.Setup(this, data);
            ActiveOptions.Add(option);
        }

        drawer.Open();
    }

    public void PopulateFromServerMessage(ServerModalMessage message)
    {
        var options = new List<ModalDrawerOption.ModalOptionSetupData>();
        foreach (var entry in message.entries)
        {
            switch (entry.entryType)
            {
                case ServerModalEntryType.SHORT_TEXT:
                    // Server text is shown raw, not looked up as a localization id; long text
                    // differs only in its LongMessage entry type.
                    options.Add(new SimpleMessageModalOption.SimpleMessageSetupData(entry.value, SimpleMessageModalOption.SimpleMessageSetupData.MessageValueType.RawText));
                    break;
                case ServerModalEntryType.LONG_TEXT:
                    options.Add(new SimpleMessageModalOption.SimpleMessageSetupData(entry.value, SimpleMessageModalOption.SimpleMessageSetupData.MessageValueType.RawText, ModalDrawerEntryType.LongMessage));
                    break;
                case ServerModalEntryType.BANNER_IMAGE:
                    options.Add(new BannerImageModalOption.BannerImageSetupData(entry.value));
                    // Entry types without a case are skipped.
                    break;
            }
        }

        // Server modals always get one visible close button that closes the drawer, a hidden
        // auxiliary button and a blocker in CLOSE state.
        SetupModalDrawer(new ModalDrawerSetupData(message.title,
            new BottomButtonSetup(true, "global_close", true),
            new AuxiliaryButtonSetup(false, null, null),
            BlockerState.CLOSE,
            UIDrawer.ModalDrawerHeaderType.DEFAULT), options);
    }

    public void SnapCloseDrawer()
    {
        HideBlocker();
        drawer.SnapClose();
    }

    public void ConfirmDestructiveActionBlur(IOverlayBlurProvider blurProvider, UnityAction onConfirm, DynamicButtonStyleSave confirmStyleOverride, string headerLocId, string bodyLocId, string bodyFallbackText, string confirmLocId, string cancelLocId, UnityAction onCancel, string dismissalPrefKey)
    {
        ConfirmDestructiveActionBlur_Portait(blurProvider, onConfirm, confirmStyleOverride, headerLocId, bodyLocId, bodyFallbackText, confirmLocId, cancelLocId, onCancel, BlockerState.BLOCK, dismissalPrefKey);
    }

    public void ConfirmDestructiveActionBlur_Portait(IOverlayBlurProvider blurProvider, UnityAction onConfirm, DynamicButtonStyleSave confirmStyleOverride, string headerLocId, string bodyLocId, string bodyFallbackText, string confirmLocId, string cancelLocId, UnityAction onCancel, BlockerState blockerState, string dismissalPrefKey)
    {
        blurProvider.OpenBlur();

        var confirmEvent = new Button.ButtonClickedEvent();
        // On confirm, the dismissal key, if given, is saved as 1 before the blur closes and
        // onConfirm runs.
        confirmEvent.AddListener(() =>
        {
            if (dismissalPrefKey != null)
            {
                PlayerPrefs.SetInt(dismissalPrefKey, 1);
                PlayerPrefs.Save();
            }
            blurProvider.CloseBlur();
            onConfirm?.Invoke();
        });
        var cancelEvent = new Button.ButtonClickedEvent();
        // Cancel calls only onCancel; it does not close the blur.
        if (onCancel != null) cancelEvent.AddListener(onCancel);

        var buttons = new List<BottomButtonSetup>
        {
            new BottomButtonSetup(true, cancelLocId, true, cancelEvent),
            new BottomButtonSetup(true, confirmLocId, true, confirmEvent) { StyleOverride = confirmStyleOverride ?? confirmStyle }
        };
        // A non-null fallback body is shown raw and takes precedence over bodyLocId.
        var body = bodyFallbackText == null
            ? new SimpleMessageModalOption.SimpleMessageSetupData(bodyLocId, SimpleMessageModalOption.SimpleMessageSetupData.MessageValueType.LocId)
            : new SimpleMessageModalOption.SimpleMessageSetupData(bodyFallbackText, SimpleMessageModalOption.SimpleMessageSetupData.MessageValueType.RawText);

        SetupModalDrawer(new ModalPopupSetupData(headerLocId, null, buttons, new AuxiliaryButtonSetup(false, null, null), blockerState,
                CommonPopupSettings.PopupWidth, Vector2.zero, ModalPopupSetupData.PositionMode.ANCHORED_POS, onCancel),
            new List<ModalDrawerOption.ModalOptionSetupData> { body });
    }

    private void SetupButton(Button button, BottomButtonSetup setup)
    {
        if (!button) return;
        // A null setup and an invisible one are treated alike: the button is hidden and left with
        // no listeners.
        bool visible = setup != null && setup.IsVisible;
        button.gameObject.SetActive(visible);
        button.onClick.RemoveAllListeners();
        if (!visible) return;

        SetLabel(button.GetComponentInChildren<LocText>(true), setup.LabelLocID, setup.FallbackTextOverride);
        setup.StyleOverride?.Apply(button);
        // SnapCloseDrawer is added before the custom handler, so the drawer is already closing
        // when OnClick runs.
        if (setup.ClosesDrawer) button.onClick.AddListener(SnapCloseDrawer);
        if (setup.OnClick != null) button.onClick.AddListener(setup.OnClick.Invoke);
    }

    private static void SetLabel(LocText label, string locId, string fallbackText)
    {
        if (!label) return;
        if (fallbackText != null) label.SetText(fallbackText);
        else label.SetTextByID(locId);
    }

    private void ClearOptions()
    {
        foreach (var option in ActiveOptions)
        {
            // Each option is cleaned up before its GameObject is destroyed. Destroy takes effect
            // at the end of the frame, so old objects remain for the rest of the current frame.
            option.Cleanup();
            Destroy(option.gameObject);
        }
        ActiveOptions.Clear();
    }
}
