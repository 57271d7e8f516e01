using UnityEngine;
using System.Collections;

/// <summary>
/// Sound and post-effect toggles. Each toggle flips its bit in LocalData's setting mask (saved as
/// setting_value) and applies it at once; the saved mask is applied at launch.
/// </summary>
public class SettingPanalManager : DefaultPanal
{
    public static SettingPanalManager instance;

    // A check mark per toggle, shown while its bit is set.
    public GameObject objSoundCheck;
    public GameObject objAOCheck;
    public GameObject objMotionBlurCheck;
    public GameObject objColorGradingCheck;

    public override void Awake()
    {
        instance = this;

        base.Awake();
    }

    IEnumerator Start()
    {
        // LocalData.Start reads setting_value; this runs after every Start.
        yield return null;

        ApplyAll();
    }

    /// <summary>
    /// Lobby buttons stay off while open; SettingOutBtn turns them back on.
    /// </summary>
    public override void In()
    {
        GameManager.instance.RobbyBtnOverlapController(false);

        base.In();

        UpdateChecks();
    }

    public void ToggleSound()
    {
        Toggle(SETTING_TOGGLE_TYPE.SOUND);
    }

    public void ToggleAO()
    {
        Toggle(SETTING_TOGGLE_TYPE.AO);
    }

    public void ToggleMotionBlur()
    {
        Toggle(SETTING_TOGGLE_TYPE.M_BLUR);
    }

    public void ToggleColorGrading()
    {
        Toggle(SETTING_TOGGLE_TYPE.COLOR_GRADING);
    }

    /// <summary>
    /// SettingAdd adds the bit, so it is only called while the bit is clear.
    /// </summary>
    void Toggle(SETTING_TOGGLE_TYPE type)
    {
        if (LocalData.instance.SettingConfirm(type))
        {
            LocalData.instance.SettingSubtract(type);
        }
        else
        {
            LocalData.instance.SettingAdd(type);
        }

        ApplyAll();
        UpdateChecks();

        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
    }

    void ApplyAll()
    {
        MonoSingleton<AudioManager>.instance.Mute(!LocalData.instance.SettingConfirm(SETTING_TOGGLE_TYPE.SOUND));
        MonoSingleton<PostEffectController>.instance.SetActiveAO(LocalData.instance.SettingConfirm(SETTING_TOGGLE_TYPE.AO));
        MonoSingleton<PostEffectController>.instance.SetActiveMotionBlur(LocalData.instance.SettingConfirm(SETTING_TOGGLE_TYPE.M_BLUR));
        MonoSingleton<PostEffectController>.instance.SetActiveColorGrading(LocalData.instance.SettingConfirm(SETTING_TOGGLE_TYPE.COLOR_GRADING));
    }

    void UpdateChecks()
    {
        objSoundCheck.SetActive(LocalData.instance.SettingConfirm(SETTING_TOGGLE_TYPE.SOUND));
        objAOCheck.SetActive(LocalData.instance.SettingConfirm(SETTING_TOGGLE_TYPE.AO));
        objMotionBlurCheck.SetActive(LocalData.instance.SettingConfirm(SETTING_TOGGLE_TYPE.M_BLUR));
        objColorGradingCheck.SetActive(LocalData.instance.SettingConfirm(SETTING_TOGGLE_TYPE.COLOR_GRADING));
    }
}
