/*
 * Drives the map background: it picks the texture from the map and season and tints the material
 * by time of day. texArr holds the regular textures in its first half and the winter ones in its
 * second, each indexed by MAP_STATE. Colour changes run as HOTween tweens tagged with the object's
 * name, so Reset, ColorChange and the ImmediatelySetLight overloads can kill a running one before
 * setting a new colour.
 */
using UnityEngine;
using Holoville.HOTween;

public class BackgroundMapController : MonoBehaviour {
	public static BackgroundMapController instance;

	public Texture[] texArr;

	Color colorTo;

	public void Reset() {
		Holoville.HOTween.HOTween.Kill(name);
		GetComponent<MeshRenderer>().material.mainTexture = texArr[0];
        // Reset goes back to the first texture and the SUNNY sky colour.
        transform.GetComponent<Renderer>().material.color = new Color32(62, 205, 239, 255);	}

	void Awake() {
		instance = this;
	}

	public void SetMap(MAP_STATE mapState, SEASON_STATE seasonState) {
        if(seasonState == SEASON_STATE.WINTER) {
            // Winter offsets into the second half: with 8 textures, map index 2 in winter reads
            // texArr[6].
            GetComponent<MeshRenderer>().material.mainTexture = texArr[(int)mapState + (texArr.Length / 2)];

        }else {
            GetComponent<MeshRenderer>().material.mainTexture = texArr[(int)mapState];

        }
	}

	public void ColorChange(DAY_COLOR_STATE dayColorState, MAP_STATE mapState) {
        Holoville.HOTween.HOTween.Kill(name);

        switch(dayColorState) {
            case DAY_COLOR_STATE.SUNNY:
                // On sunny days these two maps get white instead of the sky colour.
                if(mapState == MAP_STATE.WASTE_LAND || mapState == MAP_STATE.FOREST) {
                    colorTo = Color.white;
                } else {
                    colorTo = new Color32(62, 205, 239, 255);
                }
                break;
            case DAY_COLOR_STATE.SUNSET:
                colorTo = new Color32(239, 179, 21, 255);
                break;
            case DAY_COLOR_STATE.NIGHT:
                colorTo = new Color32(50, 50, 128, 255);
                break;
            case DAY_COLOR_STATE.SUNNY_TO_RAIN_OR_SNOW:
                colorTo = new Color32(123, 170, 180, 255);
                break;
            case DAY_COLOR_STATE.SUNSET_TO_RAIN_OR_SNOW:
                colorTo = new Color32(75, 97, 100, 255);
                break;
            case DAY_COLOR_STATE.NIGHT_TO_RAIN_OR_SNOW:
                colorTo = new Color32(65, 65, 70, 255);
                break;
        }

        // The winter overrides come after the switch and read the current season from LocalData,
        // not from the mapState argument.
        if(LocalData.curSeasonData.seasonState == SEASON_STATE.WINTER && dayColorState == DAY_COLOR_STATE.SUNNY) {
            colorTo = Color.white;
        }

        if (LocalData.curSeasonData.seasonState == SEASON_STATE.WINTER && dayColorState == DAY_COLOR_STATE.NIGHT) {
            colorTo = new Color32(100, 100, 100, 255);
        }

        Holoville.HOTween.HOTween.To(this.transform.GetComponent<Renderer>().material,
                                2f,
                                new TweenParms().Prop("color", colorTo).Id(name));
    }

	/// <summary>
	/// Sets a grey level at once, where 1 is full white and 0.5 is half.
	/// </summary>
	public void ImmediatelySetLight(float value = 1.0f) {
		Holoville.HOTween.HOTween.Kill(name);
		GetComponent<Renderer>().material.color = new Color(value, value, value, 1.0f);
	}

	public void ImmediatelySetLight(DAY_STATE dayState) {
		Holoville.HOTween.HOTween.Kill(name);

		float value;
		// Day is full brightness, and any other day state is half.
		if (dayState == DAY_STATE.DAY) {
			value = 1.0f;
		} else {
			value = 0.5f;
		}
		
		GetComponent<Renderer>().material.color = new Color(value, value, value, 1.0f);
	}

	/// <summary>
	/// Same grey levels as the immediate overloads, but tweened over one second under the same id.
	/// </summary>
	public void SetLight(float value = 1.0f) {
		Holoville.HOTween.HOTween.To(GetComponent<Renderer>().material,
								1.0f,
								new TweenParms().Prop("color", new Color(value, value, value, 1.0f)).Id(name));
	}

	public void SetLight(DAY_STATE dayState) {
		float value;
		if (dayState == DAY_STATE.DAY) {
			value = 1.0f;
		} else {
			value = 0.5f;
		}

		Holoville.HOTween.HOTween.To(GetComponent<Renderer>().material,
								1.0f,
								new TweenParms().Prop("color", new Color(value, value, value, 1.0f)).Id(name));
	}
}
