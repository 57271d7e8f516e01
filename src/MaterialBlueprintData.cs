using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Recipe of a made material; reqTier is the workbench level it needs. dicData maps ingredient item names to counts.
/// </summary>
public class MaterialBlueprintData {
    public string name = string.Empty;
    public int reqTier;
    public Dictionary<string, int> dicData = new Dictionary<string, int>();

    /// <summary>Number of ingredient slots to show (entries above 0).</summary>
    public int Total() {
        return dicData.Count(value => value.Value > 0);
    }
}
