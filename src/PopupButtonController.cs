using UnityEngine;

/// <summary>
/// The button of the global popup.
/// </summary>
public class PopupButtonController : MonoBehaviour
{
}
