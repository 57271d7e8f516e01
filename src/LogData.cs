using System;

/// <summary>
/// A log event: its type, which firing of that type it is, and the event object of the same name.
/// </summary>
public class LogData {
    public LOG_EVENT_TYPE logEventType;
    public int logNumber;
    public EVENT_OBJECT eventObject = EVENT_OBJECT.NONE;

    public LogData(LOG_EVENT_TYPE logEventType, int logNumber) {
        this.logEventType = logEventType;
        this.logNumber = logNumber;

        EVENT_OBJECT obj;
        if (Enum.TryParse(logEventType.ToString(), out obj)) {
            eventObject = obj;
        }
    }
}
