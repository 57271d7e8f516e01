using UnityEngine;

/// <summary>
/// Scene-side helpers that need cameras, shared by the UI managers.
/// </summary>
public class SharedFuncManager : MonoBehaviour
{
    public static SharedFuncManager instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Maps a world position seen by the 3D camera onto the UI camera through viewport
    /// coordinates. The viewport z keeps the 3D depth, so callers flatten z in local space.
    /// </summary>
    public Vector3 ThreeD_CamToTwoD_CamConverter(Camera threeD_Cam, Camera twoD_Cam, Vector3 pos)
    {
        return twoD_Cam.ViewportToWorldPoint(threeD_Cam.WorldToViewportPoint(pos));
    }
}
