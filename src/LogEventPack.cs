using System.Collections.Generic;

/// <summary>
/// Journal text of one log event type: logData names the type, title heads the entry and
/// logEventTextDic holds one text per firing under "text0".."text{n-1}".
/// </summary>
public class LogEventPack {
    public LogData logData;
    public string title;
    public Dictionary<string, string> logEventTextDic = new Dictionary<string, string>();
}
