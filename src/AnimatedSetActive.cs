using UnityEngine;

/// <summary>
/// Shows or hides its object, changing it only when the state differs.
/// </summary>
public class AnimatedSetActive : MonoBehaviour
{
    public void SetActiveState(bool isActive)
    {
        if (gameObject.activeSelf != isActive)
        {
            gameObject.SetActive(isActive);
        }
    }
}
