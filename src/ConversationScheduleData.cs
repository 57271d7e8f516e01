using System.Collections.Generic;

/// <summary>
/// One step of a conversation: the line shown, the actions run, the guide focus they use and the
/// callback that waits for the player before the next step.
/// </summary>
public class ConversationScheduleData {
    public string text = string.Empty;
    public GuideFocusData guideFocusData = new GuideFocusData();
    public List<ACTION_EVENT_STATE> actionEventList = new List<ACTION_EVENT_STATE>();
    public ACTION_EVENT_CALLBACK_STATE actionEventCallback = ACTION_EVENT_CALLBACK_STATE.NONE;
}
