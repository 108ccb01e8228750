// Stand-in for Unity's EventSystems (engine not available here): no raycasts; Host.Click(go) hands a click to go's IPointerClickHandlers.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData { }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public enum EventTriggerType { PointerClick = 4 }

    public class EventTrigger : MonoBehaviour, IPointerClickHandler
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }
        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> delegates = new List<Entry>();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (delegates == null) return;
            foreach (Entry e in delegates.ToArray())
                if (e.eventID == EventTriggerType.PointerClick && e.callback != null) e.callback.Invoke(eventData);
        }
    }
}

namespace UnityEngine
{
    public static partial class Host
    {
        // As the event system does: only an active object, and only its enabled behaviours.
        public static void Click(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            var data = new EventSystems.PointerEventData();
            // Only go's own components are asked here, while Unity's event system passes a click
            // up to the nearest parent with a click handler.
            foreach (Component c in go.GetComponents<Component>())
                if (c is EventSystems.IPointerClickHandler && !(c is Behaviour && !((Behaviour)c).enabled))
                    ((EventSystems.IPointerClickHandler)c).OnPointerClick(data);
        }
    }
}
