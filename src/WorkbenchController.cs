using UnityEngine;

/// <summary>
/// The camp workbench: one model per workbench level (LocalData.curWorkbenchLevel), winter look in
/// winter. Levels past the last model keep the last one.
/// </summary>
public class WorkbenchController : RobbyObjectController
{
    public static WorkbenchController instance = null;

    void Awake()
    {
        instance = this;
    }
}
