using UnityEngine.UI;

/// <summary>
/// A UI graphic that draws nothing and only catches raycasts.
/// </summary>
public class InvisibleUIRaycastTarget : Graphic
{
}
