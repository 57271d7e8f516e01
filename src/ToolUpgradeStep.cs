using System.Collections.Generic;

/// <summary>The item cost of one tool step (make or one upgrade).</summary>
public class ToolUpgradeStep {
    public Dictionary<string, int> dicData = new Dictionary<string, int>();
}
