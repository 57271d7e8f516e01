/*
 * Opens the generic confirm panel with the localised lock title and map-lock message, passing
 * false as its third argument.
 */
using UnityEngine;

public class LockBtn : MonoBehaviour {

	void OnClick() {
		DefaultComfirmPanalManager.instance.In( LocalData.languagePack.commonDic["lock"], LocalData.languagePack.confirmPanalDic[ "map_lock" ], false );
	}
}
