using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// Close button of the barter panel (opened by NPC_TradeBtn).
/// </summary>
public class TradeOutBtn : MonoBehaviour {

	public Transform tfTop;
	private Vector3 destPos = new Vector3( 0f, 10f, 0f );

	/// <summary>
	/// Closes the barter panel with the item view and any open confirm or item box over it.
	/// </summary>
	void OnClick() {
		GameManager.instance.RobbyBtnOverlapController( true );
		TradeItemConfirmPanalManager.instance.Cancel();
		TradePanalManager.instance.Out();
		ItemPanalManager.instance.Out();
		ItemEatPanalManager.instance.Out();
		ItemEquipPanalManager.instance.Out();
		ItemMaterialPanalManager.instance.Out();
		ItemConfirmPanalManager.instance.Out();
		LivingThingsPanalManager.instance.Out();
		MonoSingleton<AudioManager>.instance.OneShot( SOUND_ONESHOT.CANCEL );
	}

	void OnPress( bool isPress ) {
		this.tfTop.localPosition = isPress ? Vector3.zero : this.destPos;
		HOTween.Kill( this.name );
		HOTween.To( this.tfTop, 0.1f, new TweenParms().Prop( "localPosition", isPress ? this.destPos : Vector3.zero ).Id( this.name ) );
	}
}
