/*
 * Closes the cooking panel along with the item, eat, equip, material, confirm, living-things and
 * mixed-item panels, then resets the shared item info and plays the cancel sound. The held-button
 * animation raises the top graphic 10 units and lowers it on release.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CookpotOutBtn : MonoBehaviour {

	public Transform tfTop;
	private Vector3 destPos = new Vector3( 0f, 10f, 0f );

	void OnClick() {
		GameManager.instance.RobbyBtnOverlapController( true );
		CookingPanalManager.instance.Out();
		ItemPanalManager.instance.Out();
		ItemEatPanalManager.instance.Out();
		ItemEquipPanalManager.instance.Out();
		ItemMaterialPanalManager.instance.Out();
		ItemConfirmPanalManager.instance.Out();
		LivingThingsPanalManager.instance.Out();
		MixedItemConfirmPanalManager.instance.Out();
		// InfoReset runs after every panel is out, so the item info cleared here is not left
		// showing the last selection.
		ItemPanalManager.instance.InfoReset();
		MonoSingleton<AudioManager>.instance.OneShot( SOUND_ONESHOT.CANCEL );
	}

	/// <summary>
	/// The tween id is this object's name, so Kill stops only this button's previous 0.1 s tween
	/// before the opposite one starts.
	/// </summary>
	void OnPress( bool isPress ) {
		if ( isPress ) {
			this.tfTop.localPosition = Vector3.zero;
			HOTween.Kill( this.name );
			HOTween.To( this.tfTop, 0.1f, new TweenParms().Prop( "localPosition", this.destPos ).Id( this.name ) );
		}
		else {
			this.tfTop.localPosition = this.destPos;
			HOTween.Kill( this.name );
			HOTween.To( this.tfTop, 0.1f, new TweenParms().Prop( "localPosition", Vector3.zero ).Id( this.name ) );
		}
	}
}
