/*
 * Enters its game state on a pointer click routed through an EventTrigger on another object. The
 * click entry is built once in Awake, added to the trigger's list when the state is entered and
 * removed when it is left, so clicks count only while the state is active.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class UIChangeStateOnTrigger : EnterGameStateAction {
    public GameObject targetEventTriggerGO;
    private EventTrigger trigger;
    private EventTrigger.Entry entry;

    void Awake () {
        // targetEventTriggerGO must be assigned, since it is used without a null check.
        trigger = targetEventTriggerGO.GetComponent<EventTrigger>();
        if(trigger == null)
        {
            trigger = targetEventTriggerGO.AddComponent<EventTrigger>();
        }
        // Replaces the trigger's entry list, dropping any entries already set on it.
        trigger.delegates = new List<EventTrigger.Entry>();
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback = new EventTrigger.TriggerEvent();
        entry.callback.AddListener(OnPointerClick);
    }

    /// <summary>
    /// Virtual so subclasses can change what a click does.
    /// </summary>
    public virtual void OnPointerClick(BaseEventData eventData)
    {
        Debug.Log(string.Format("UIChangeStateOnTrigger: {0}", this.name));
        EnterGameState();
    }
		
	protected override void OnEnter () {
        if (entry != null)
        {
            trigger.delegates.Add(entry);
        }
	}
	
	protected override void OnLeave () {
        if (trigger != null)
        {
            trigger.delegates.Remove(entry);
        }
	}

}
