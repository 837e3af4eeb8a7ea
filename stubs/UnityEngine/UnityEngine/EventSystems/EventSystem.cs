// Stand-in for the engine's EventSystem: the current input module processed each frame, and UI raycasts against Graphic rects.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        public BaseInputModule currentInputModule { get; private set; }

        protected virtual void OnEnable() { if (current == null) current = this; }
        protected virtual void OnDisable() { if (current == this) current = null; }

        protected virtual void Update()
        {
            if (current != this) return;
            var module = GetComponents<BaseInputModule>().FirstOrDefault(m => m.IsModuleSupported() && m.isActiveAndEnabled);
            if (module != currentInputModule)
            {
                if (currentInputModule) currentInputModule.DeactivateModule();
                currentInputModule = module;
                if (module) module.ActivateModule();
            }
            if (currentInputModule) currentInputModule.Process();
        }

        /// <summary>
        /// Hits here come straight from Graphic rects under each active top-level Canvas, ordered
        /// by the canvas sortingOrder and then by reverse hierarchy walk order. Unity gathers hits
        /// through its registered raycaster components instead, so in this stub physics raycasters
        /// and blocking settings have no effect.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            var hits = new List<RaycastResult>();
            foreach (var canvas in FindObjectsOfType<Canvas>().Where(c => c.isActiveAndEnabled && !(c.transform.parent && c.transform.parent.GetComponentInParent<Canvas>())))
            {
                int order = 0;
                Walk(canvas.transform, canvas, eventData.position, hits, ref order);
            }
            raycastResults.AddRange(hits.OrderByDescending(h => h.sortingOrder).ThenByDescending(h => h.depth));
            for (int i = 0; i < raycastResults.Count; i++) { var r = raycastResults[i]; r.index = i; raycastResults[i] = r; }
        }

        void Walk(Transform t, Canvas root, Vector2 position, List<RaycastResult> hits, ref int order)
        {
            if (!t.gameObject.activeInHierarchy) return;
            order++;
            var g = t.GetComponent<UI.Graphic>();
            if (g && g.IsRaycastHit(position))
                hits.Add(new RaycastResult { gameObject = t.gameObject, depth = order, sortingOrder = root.sortingOrder, screenPosition = position, worldPosition = new Vector3(position.x, position.y, t.position.z), distance = 0 });
            foreach (Transform child in t) Walk(child, root, position, hits, ref order);
        }

        public bool IsPointerOverGameObject() => IsPointerOverGameObject(-1);
        public bool IsPointerOverGameObject(int pointerId) => currentInputModule && currentInputModule.IsPointerOverGameObject(pointerId);
    }
}
