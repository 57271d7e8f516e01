using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One backpack level: weight is the capacity at level reqTier, dicData the cost of the next
/// level. onlyData marks the last level, which has a capacity but no upgrade.
/// </summary>
public class BackpackUpgradeData {
    public int reqTier;
    public int weight;
    public bool onlyData;
    public Dictionary<string, int> dicData = new Dictionary<string, int>();

    /// <summary>Number of cost entries to show (those above 0).</summary>
    public int Total() {
        return dicData.Count(value => value.Value > 0);
    }
}
