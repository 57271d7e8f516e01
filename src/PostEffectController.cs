/*
 * Turns the ambient occlusion, motion blur and color grading post effects on or off and keeps each
 * setting in a flag.
 */
using UnityEngine;

public class PostEffectController : MonoSingleton<PostEffectController>
{
    #region Contants
    public enum LUT_State
    {
        Spring,
        Summer,
        Fall,
        Winter,
        Cave,
        Down_Mental,
        DeathDoor,
        ForestOrJungle,
        Ruin,
        GameEnd,
        RolandOrFirstScene
    }
    public Texture[] textureArr;
    #endregion

    #region Public
    public AmplifyColorEffect[] amplifyColorEffect;
    public AmplifyOcclusionEffect[] amplifyOcclusion;
    public AmplifyMotionEffect amplifyMotionEffect;
    #endregion

    #region Private
    bool bLUT = true;
    bool bMotion = true;
    bool bAO = true;
    #endregion

    #region Public Func
    /// <summary>
    /// AO and color grading each drive two components, so amplifyOcclusion and amplifyColorEffect
    /// need at least two entries; any entry past index 1 is left as it is.
    /// </summary>
    public void SetActiveAO(bool value)
    {
        bAO = value;
        amplifyOcclusion[0].enabled = bAO;
        amplifyOcclusion[1].enabled = bAO;
    }
    public void SetActiveMotionBlur(bool value)
    {
        bMotion = value;
        amplifyMotionEffect.enabled = bMotion;
    }
    public void SetActiveColorGrading(bool value)
    {
        bLUT = value;
        amplifyColorEffect[0].enabled = bLUT;
        amplifyColorEffect[1].enabled = bLUT;
    }
    #endregion
}
