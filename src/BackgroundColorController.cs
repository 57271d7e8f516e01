/*
 * Tweens this object's material colour over two seconds to a preset for each time-of-day and
 * weather state. Each tween is tagged with the object's name, so the next ColorChange or Reset can
 * kill it before starting a new one or snapping back.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class BackgroundColorController : MonoBehaviour {
	public static BackgroundColorController instance;

	Color colorTo;

	void Awake() {
		instance = this;
	}

	public void Reset() {
		Holoville.HOTween.HOTween.Kill(name);
        // Reset snaps to the same colour as the SUNNY case, without tweening.
        transform.GetComponent<Renderer>().material.color = new Color32(62, 205, 239, 255);	}

    public void ColorChange(DAY_COLOR_STATE dayColorState) {
        // Killing by id first keeps two colour tweens from running on the material at once.
        Holoville.HOTween.HOTween.Kill(name);

        // A state with no case here leaves colorTo at whatever it held before.
        switch(dayColorState) {
            case DAY_COLOR_STATE.SUNNY:
                colorTo = new Color32(62, 205, 239, 255);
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

       // OnStepComplete calls ColorChangeComplete each time a tween step ends.
       Holoville.HOTween.HOTween.To(this.transform.GetComponent<Renderer>().material,
                                2f,
                                new TweenParms().Prop("color", colorTo)
                                                .Id(name)
                                                .OnStepComplete(ColorChangeComplete));
    }

    void ColorChangeComplete() {

    }
}
