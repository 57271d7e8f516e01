/// <summary>
/// A tutorial action name split into the class and the function it addresses, e.g.
/// ACTION_MANAGER_0_SET_GUIDE_FOCUS gives "ActionManager" and "SetGuideFocus".
/// </summary>
public class ActionData {
    public string className;
    public string funcName;
}
