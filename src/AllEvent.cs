using UnityEngine;

/// <summary>
/// What happened on the last exploration step: an event object (NPC, map piece) or a log event.
/// NONE in both means nothing happened.
/// </summary>
public class AllEvent {
    public EVENT_OBJECT eventObject = EVENT_OBJECT.NONE;
    public LOG_EVENT_TYPE logEvent = LOG_EVENT_TYPE.NONE;

    public void Reset() {
        eventObject = EVENT_OBJECT.NONE;
        logEvent = LOG_EVENT_TYPE.NONE;
    }

    public void SetLogEvent(LOG_EVENT_TYPE logEventType) {
        logEvent = logEventType;
    }

    public void Print() {
        Debug.Log("AllEvent eventObject=" + eventObject + " logEvent=" + logEvent);
    }
}
