/*
 * Singleton on the bird body, whose click handler checks for the forest map and takes no other
 * action.
 */
using UnityEngine;

public class BirdBody : MonoSingleton<BirdBody> {

	public override void Init() {
		base.Init();
	}

	void OnClick() {
		if (ShareInternalDataManager.instance.mapState == MAP_STATE.FOREST) {
		}
	}
}
