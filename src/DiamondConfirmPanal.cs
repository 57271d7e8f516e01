/*
 * Confirmation popup that plays a message sound on open. Ok closes it and opens the purchase
 * panel, Cancel only closes it, and both play a click sound.
 */
using UnityEngine;

public class DiamondConfirmPanal : DefaultPanal {
	
	public static DiamondConfirmPanal instance;
	
	public override void Awake()
	{
		base.Awake();
		
		instance = this;
	}

	public override void In()
	{

		base.In();
		AudioManager.instance.OneShot(SOUND_ONESHOT.MESSAGE);
    }

	public override void Out()
	{
		base.Out();
    }

	public void Ok()
	{
		Out();
		
		PurchasePanalManager.instance.In();

		AudioManager.instance.OneShot(SOUND_ONESHOT.CLICK);
	}

	public void Cancel()
	{
		Out();

		AudioManager.instance.OneShot(SOUND_ONESHOT.CLICK);
	}

}
