using UnityEngine;

/// <summary>
/// The seasonal ambience in the sky (spring petals, summer haze, falling leaves, winter frost):
/// only the current season's effect is shown.
/// </summary>
public class WeatherEffect : MonoBehaviour
{
    public static WeatherEffect instance;

    /// <summary>
    /// One effect per season, in SEASON_STATE order (4).
    /// </summary>
    public GameObject[] objSeasonEffectArr;

    void Awake()
    {
        instance = this;
    }

    public void SetWeather(SEASON_STATE seasonState)
    {
        for (int i = 0; i < objSeasonEffectArr.Length; i++)
        {
            objSeasonEffectArr[i].SetActive(i == (int)seasonState);
        }
    }
}
