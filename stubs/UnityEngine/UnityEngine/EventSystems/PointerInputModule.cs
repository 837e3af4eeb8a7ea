// Stand-in for the engine's PointerInputModule: keeps each pointer's event data and sends pointer, click and drag events to handlers under it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public abstract class PointerInputModule : BaseInputModule
    {
        public const int kMouseLeftId = -1;
        protected Dictionary<int, PointerEventData> m_PointerData = new Dictionary<int, PointerEventData>();
        readonly List<RaycastResult> m_RaycastResultCache = new List<RaycastResult>();

        protected PointerEventData GetLastPointerEventData(int id) => m_PointerData.TryGetValue(id, out var data) ? data : null;

        public override bool IsPointerOverGameObject(int pointerId) => GetLastPointerEventData(pointerId)?.pointerEnter != null;

        protected bool GetPointerData(int id, out PointerEventData data, bool create)
        {
            if (m_PointerData.TryGetValue(id, out data) || !create) return false;
            data = new PointerEventData(eventSystem) { pointerId = id };
            m_PointerData[id] = data;
            return true;
        }

        protected void ProcessPointer(int id, Vector2 position, bool pressed, bool released)
        {
            bool created = GetPointerData(id, out var data, true);
            data.delta = created ? Vector2.zero : position - data.position;
            data.position = position;
            eventSystem.RaycastAll(data, m_RaycastResultCache);
            data.pointerCurrentRaycast = m_RaycastResultCache.FirstOrDefault();
            var target = data.pointerCurrentRaycast.gameObject;

            // Enter and exit go only to the first handler found up the parent chain, while Unity
            // sends them to every object in the hierarchy that the pointer left or entered.
            if (data.pointerEnter != target)
            {
                if (data.pointerEnter) Send<IPointerExitHandler>(data.pointerEnter, h => h.OnPointerExit(data));
                data.pointerEnter = target;
                if (target) Send<IPointerEnterHandler>(target, h => h.OnPointerEnter(data));
            }

            if (pressed)
            {
                data.eligibleForClick = true;
                data.dragging = false;
                data.pressPosition = position;
                data.pointerPress = Send<IPointerDownHandler>(target, h => h.OnPointerDown(data)) ?? Handler<IPointerClickHandler>(target);
                data.pointerDrag = Handler<IDragHandler>(target);
            }

            if (!released && data.pointerDrag)
            {
                // The drag threshold here is fixed at 10 pixels (squared distance 100); Unity
                // reads it from EventSystem.pixelDragThreshold, whose default is also 10.
                if (!data.dragging && (position - data.pressPosition).sqrMagnitude >= 100)
                {
                    data.dragging = true;
                    data.eligibleForClick = false;
                    Send<IBeginDragHandler>(data.pointerDrag, h => h.OnBeginDrag(data));
                }
                if (data.dragging && data.delta.sqrMagnitude > 0) Send<IDragHandler>(data.pointerDrag, h => h.OnDrag(data));
            }

            if (released)
            {
                if (data.pointerPress) Send<IPointerUpHandler>(data.pointerPress, h => h.OnPointerUp(data));
                var click = Handler<IPointerClickHandler>(target);
                if (data.eligibleForClick && click && click == data.pointerPress) Send<IPointerClickHandler>(click, h => h.OnPointerClick(data));
                else if (data.dragging && target) Send<IDropHandler>(target, h => h.OnDrop(data));
                if (data.dragging && data.pointerDrag) Send<IEndDragHandler>(data.pointerDrag, h => h.OnEndDrag(data));
                data.eligibleForClick = data.dragging = false;
                data.pointerPress = data.pointerDrag = null;
            }
        }

        static GameObject Handler<T>(GameObject go) where T : class, IEventSystemHandler
        {
            for (var t = go ? go.transform : null; t != null; t = t.parent)
                if (t.GetComponents<T>().Any(h => !(h is Behaviour b) || b.isActiveAndEnabled)) return t.gameObject;
            return null;
        }

        static GameObject Send<T>(GameObject go, System.Action<T> call) where T : class, IEventSystemHandler
        {
            var handlerObject = Handler<T>(go);
            if (handlerObject)
                foreach (var h in handlerObject.GetComponents<T>())
                {
                    if (h is Behaviour b && !b.isActiveAndEnabled) continue;
                    try { call(h); }
                    catch (System.Exception e) { Debug.LogException(e); }
                }
            return handlerObject;
        }
    }
}
