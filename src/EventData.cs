/// <summary>
/// An NPC event on a map. id ("GIVE_NPC_LION_FOREST") is its PlayerPrefs key; remainTurn counts
/// down from startTurn; textArr holds the request text [0] and the thanks text [1].
/// </summary>
public class EventData {
    public string id;
    public EVENT_STATE eventState;
    public EVENT_OBJECT eventObject;
    public MAP_STATE startMap;
    public int startTurn;
    public int remainTurn;
    public bool shouldBeActive;
    public string[] textArr;

    public EventData(EVENT_STATE eventState, EVENT_OBJECT eventObject, MAP_STATE startMap, int startTurn, string[] textArr) {
        this.id = eventState.ToString() + "_" + eventObject.ToString() + "_" + startMap.ToString();
        this.eventState = eventState;
        this.eventObject = eventObject;
        this.startMap = startMap;
        this.startTurn = startTurn;
        this.remainTurn = startTurn;
        this.textArr = textArr;
    }
}
