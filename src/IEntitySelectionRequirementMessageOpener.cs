/*
 * Opens messages for incomplete selections: required ones offer only cancel, optional ones offer
 * both submit and cancel, each with its own button text and click event.
 */
using UnityEngine.UI;

public interface IEntitySelectionRequirementMessageOpener
{
  void OpenIncompleteRequiredSelectionMessage(string message, string cancelText, Button.ButtonClickedEvent onCancel);

  void OpenIncompleteOptionalSelectionMessage(string message, string submitText, Button.ButtonClickedEvent onSubmit, string cancelText, Button.ButtonClickedEvent onCancel);
}
