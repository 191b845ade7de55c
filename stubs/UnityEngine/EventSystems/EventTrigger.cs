// Stand-in for UnityEngine.EventSystems.EventTrigger and EventTriggerType (Unity engine): entries per event type whose callbacks the pointer handlers invoke.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerEnter = 0,
        PointerExit = 1,
        PointerDown = 2,
        PointerUp = 3,
        PointerClick = 4,
        Drag = 5,
        Drop = 6,
        Scroll = 7,
        UpdateSelected = 8,
        Select = 9,
        Deselect = 10,
        Move = 11,
        InitializePotentialDrag = 12,
        BeginDrag = 13,
        EndDrag = 14,
        Submit = 15,
        Cancel = 16
    }

    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        /// <summary>
        /// A public field that stays null until assigned in this stub, unlike Unity, whose triggers
        /// property creates an empty list on first read.
        /// </summary>
        public List<Entry> triggers;

        private void Execute(EventTriggerType aId, BaseEventData aEventData)
        {
            if (triggers == null)
            {
                return;
            }
            foreach (Entry entry in triggers.ToArray())
            {
                if (entry.eventID == aId && entry.callback != null)
                {
                    entry.callback.Invoke(aEventData);
                }
            }
        }

        public virtual void OnPointerEnter(PointerEventData aEventData)
        {
            Execute(EventTriggerType.PointerEnter, aEventData);
        }

        public virtual void OnPointerExit(PointerEventData aEventData)
        {
            Execute(EventTriggerType.PointerExit, aEventData);
        }

        public virtual void OnPointerDown(PointerEventData aEventData)
        {
            Execute(EventTriggerType.PointerDown, aEventData);
        }

        public virtual void OnPointerUp(PointerEventData aEventData)
        {
            Execute(EventTriggerType.PointerUp, aEventData);
        }

        public virtual void OnPointerClick(PointerEventData aEventData)
        {
            Execute(EventTriggerType.PointerClick, aEventData);
        }
    }
}
