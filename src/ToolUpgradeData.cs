using System.Collections.Generic;

/// <summary>
/// Costs and texts of one tool type. upgradeData[0] is the making cost, [1] is unused and
/// [tier + 2] the cost of upgrading from tier.
/// </summary>
public class ToolUpgradeData {
    public TOOL_TYPE toolType = TOOL_TYPE.NONE;
    public List<ToolUpgradeStep> upgradeData = new List<ToolUpgradeStep>();
    public string desc = string.Empty;
    public string descByUpgrade = string.Empty;
    public string descBySetup = string.Empty;
    public string descByTurnRemain = string.Empty;
}
