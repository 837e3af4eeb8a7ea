using UnityEngine.UI;

// A UI graphic that draws nothing and only catches raycasts.
public class InvisibleUIRaycastTarget : Graphic
{
}
