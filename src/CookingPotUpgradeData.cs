using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Cost of raising the cooking pot from level reqTier to the next one (item name to count).
/// </summary>
public class CookingPotUpgradeData {
    public int reqTier;
    public Dictionary<string, int> dicData = new Dictionary<string, int>();

    /// <summary>Number of cost slots to show (entries above 0).</summary>
    public int Total() {
        return dicData.Count(value => value.Value > 0);
    }
}
