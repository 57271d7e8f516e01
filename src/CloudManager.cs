using UnityEngine;

/// <summary>
/// Rain clouds and rain. While it rains the rain clouds drift across the sky and the rain of the
/// given strength falls; when it stops the clouds finish their pass and park.
/// </summary>
public class CloudManager : MonoSingleton<CloudManager>
{
    /// <summary>
    /// Clouds that drift only while it rains.
    /// </summary>
    public Cloud[] rainCloudArr;

    public GameObject objLightRain;
    public GameObject objMediumRain;
    public GameObject objStrongRain;

    public override void Init()
    {
        base.Init();
        Reset();
    }

    public void SetRain(RAIN_STATE rainState)
    {
        objLightRain.SetActive(rainState == RAIN_STATE.LIGHT);
        objMediumRain.SetActive(rainState == RAIN_STATE.MEDIUM);
        objStrongRain.SetActive(rainState == RAIN_STATE.STRONG);

        bool raining = rainState != RAIN_STATE.NONE;

        for (int i = 0; i < rainCloudArr.Length; i++)
        {
            rainCloudArr[i].isAble = raining;

            if (raining)
            {
                if (!rainCloudArr[i].gameObject.activeSelf)
                {
                    // Enabling starts the cloud's first pass.
                    rainCloudArr[i].gameObject.SetActive(true);
                }
                else
                {
                    rainCloudArr[i].Restart();
                }
            }
        }
    }

    /// <summary>
    /// No rain, and the rain clouds stop after their current pass.
    /// </summary>
    public void Reset()
    {
        SetRain(RAIN_STATE.NONE);
    }
}
