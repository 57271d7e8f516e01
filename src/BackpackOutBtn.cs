/*
 * Closes the backpack panel together with the item, eat, equip, material, confirm, living-things
 * and mixed-item panels, re-enables the lobby buttons and plays the cancel sound. While the button
 * is held, its top graphic is raised 10 units on y, and it drops back on release.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class BackpackOutBtn : MonoSingleton<BackpackOutBtn> {

	public Transform tfTop;
	private Vector3 destPos = new Vector3( 0f, 10f, 0f );

	public override void Init() {
		base.Init();
	}

	void OnClick() {
		GameManager.instance.RobbyBtnOverlapController( true );
		BackpackPanalManager.instance.Out();
		ItemPanalManager.instance.Out();
		ItemEatPanalManager.instance.Out();
		ItemEquipPanalManager.instance.Out();
		ItemMaterialPanalManager.instance.Out();
		ItemConfirmPanalManager.instance.Out();
		LivingThingsPanalManager.instance.Out();
		MixedItemConfirmPanalManager.instance.Out();
		// The shared item info is reset after all of the panels are sent out, so the next opening
		// starts without the last selected item.
		ItemPanalManager.instance.InfoReset();
		MonoSingleton<AudioManager>.instance.OneShot( SOUND_ONESHOT.CANCEL );
	}

	void OnPress( bool isPress ) {
		if ( isPress ) {
			this.tfTop.localPosition = Vector3.zero;
			// The tween is killed by this object's name and the new one gets the same id, so the
			// next press or release can cancel it and two tweens never drive localPosition at
			// once.
			HOTween.Kill( this.name );
			HOTween.To( this.tfTop, 0.1f, new TweenParms().Prop( "localPosition", this.destPos ).Id( this.name ) );
		}
		else {
			// Snapping to destPos first makes the 0.1 s return always start from the raised point,
			// even if the press tween was cut short.
			this.tfTop.localPosition = this.destPos;
			HOTween.Kill( this.name );
			HOTween.To( this.tfTop, 0.1f, new TweenParms().Prop( "localPosition", Vector3.zero ).Id( this.name ) );
		}
	}
}
