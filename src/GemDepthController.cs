using UnityEngine;

/// <summary>
/// Draw order of the gem counter's panel: on top of the camp UI normally, below a full panel
/// (backpack, cooking, workbench, trade, character info, journal) while one is open.
/// </summary>
public class GemDepthController : MonoSingleton<GemDepthController>
{
    public UIPanel panel;

    public int minDepth = 1;
    public int maxDepth = 20;

    public override void Init()
    {
        base.Init();
        SetMaxDepth();
    }

    public void SetMinDepth()
    {
        panel.depth = minDepth;
    }

    public void SetMaxDepth()
    {
        panel.depth = maxDepth;
    }
}
