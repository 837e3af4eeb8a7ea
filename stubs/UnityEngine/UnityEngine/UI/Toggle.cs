// Stand-in for the engine's Toggle: an on/off control that fires onValueChanged when isOn changes and keeps its ToggleGroup exclusive.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group
        {
            get => m_Group;
            set
            {
                if (m_Group) m_Group.UnregisterToggle(this);
                m_Group = value;
                if (m_Group && isActiveAndEnabled) m_Group.RegisterToggle(this);
                if (m_Group && m_IsOn && isActiveAndEnabled) m_Group.NotifyToggleOn(this);
            }
        }

        public bool isOn { get => m_IsOn; set => Set(value, true); }
        public void SetIsOnWithoutNotify(bool value) => Set(value, false);

        void Set(bool value, bool notify)
        {
            if (m_IsOn == value) return;
            // When the last toggle that is on is asked to switch off, this stub returns before any
            // callback; Unity turns it back on and still fires onValueChanged with true.
            if (m_Group && m_Group.isActiveAndEnabled && isActiveAndEnabled && !value && !m_Group.m_AllowSwitchOff && !m_Group.AnyOtherOn(this)) return;
            m_IsOn = value;
            if (m_Group && m_Group.isActiveAndEnabled && isActiveAndEnabled && value) m_Group.NotifyToggleOn(this, notify);
            if (notify) onValueChanged.Invoke(m_IsOn);
        }

        protected virtual void OnEnable() { if (m_Group) { m_Group.RegisterToggle(this); if (m_IsOn) m_Group.NotifyToggleOn(this); } }
        protected virtual void OnDisable() { if (m_Group) m_Group.UnregisterToggle(this); }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) isOn = !isOn;
        }
    }
}
