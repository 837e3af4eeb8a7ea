/*
 * Immutable settings for a modal drawer: a title localization id, the bottom buttons, an auxiliary
 * button, the blocker behaviour and the header type. The public constructor takes one bottom
 * button. The protected one takes a whole list, which subclasses such as the popup data use.
 */
using System.Collections.Generic;

public class ModalDrawerSetupData
{
    public string TitleLocId { get; }
    public List<BottomButtonSetup> BottomButtons { get; }
    public AuxiliaryButtonSetup AuxiliaryButton { get; }
    public ModalElementContainer.BlockerState BlockerState { get; }
    public UIDrawer.ModalDrawerHeaderType HeaderType { get; }

    /// <summary>
    /// The single button is wrapped in a one-element list, so BottomButtons is never null on this
    /// path; a null button gives a list holding null.
    /// </summary>
    public ModalDrawerSetupData(string titleLocId, BottomButtonSetup bottomButton, AuxiliaryButtonSetup auxiliaryButton, ModalElementContainer.BlockerState blockerState, UIDrawer.ModalDrawerHeaderType headerType)
        : this(titleLocId, new List<BottomButtonSetup> { bottomButton }, auxiliaryButton, blockerState, headerType)
    {
    }

    protected ModalDrawerSetupData(string titleLocId, List<BottomButtonSetup> bottomButtons, AuxiliaryButtonSetup auxiliaryButton, ModalElementContainer.BlockerState blockerState, UIDrawer.ModalDrawerHeaderType headerType)
    {
        TitleLocId = titleLocId;
        BottomButtons = bottomButtons;
        AuxiliaryButton = auxiliaryButton;
        BlockerState = blockerState;
        HeaderType = headerType;
    }
}
