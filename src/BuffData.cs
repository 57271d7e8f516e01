using System.Collections.Generic;

/// <summary>
/// Strength of one buff kind: name is the BUFF_KIND name, dicData holds the stat it changes
/// ("dmg" is a percent, the others are flat).
/// </summary>
public class BuffData {
    public string name;
    public Dictionary<string, int> dicData = new Dictionary<string, int>();
}
