using System.Collections.Generic;

/// <summary>A scripted conversation: its steps in order.</summary>
public class ConversationEventData {
    public List<ConversationScheduleData> ConversationScheduleDataList = new List<ConversationScheduleData>();
}
