using UnityEngine;

// The button of the global popup.
public class PopupButtonController : MonoBehaviour
{
}
