// Stand-in for the Unity engine's EventTrigger (not Unity's code): a list of entries, each a pointer event
// type and the callback run when the host sends that event to the object.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerExit, PointerDown, PointerUp, PointerClick }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        internal void Send(EventTriggerType type, BaseEventData data)
        {
            foreach (var entry in triggers.ToArray())
                if (entry.eventID == type) entry.callback.Invoke(data);
        }
    }
}
