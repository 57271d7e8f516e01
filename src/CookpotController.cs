using UnityEngine;

/// <summary>
/// 농업의 요람의 화덕에서 재료를 녹이고 있는 cook_pot Object를 컨트롤 하는 Class
/// </summary>
public class CookpotController : RobbyObjectController
{
    #region 인스턴스
    public static CookpotController instance = null;

    void Awake()
    {
        instance = this;
    }
    #endregion

    /// <summary>
    /// 인자로 받은 티어별로 오브젝트의 상태를 업데이트 하는 메소드
    /// </summary>
    /// <param name="tier">티어값</param>
    public override void UpdateTier(int tier)
    {
        // The tier is used directly as a list index, so tier 0 shows the first entry and an
        // out-of-range tier throws.
        Reset();
        robbyObjectList[tier].gameObject.SetActive(true);
    }
}
