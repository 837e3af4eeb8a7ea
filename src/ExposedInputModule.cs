/*
 * Makes the input module's protected last pointer data readable through IPointerEventDataProvider.
 */
using UnityEngine.EventSystems;

public class ExposedInputModule : StandaloneInputModule, IPointerEventDataProvider
{
    public PointerEventData LastPointerEventData(int id)
    {
        return GetLastPointerEventData(id);
    }
}
