/*
 * On click, closes the equipment repair panel and plays the cancel sound, without calling
 * RobbyBtnOverlapController.
 */
using UnityEngine;

public class RepairOutBtn : DefaultBtn
{
    private void OnClick()
    {
        EquipmentRepairPanalManager.instance.Out();

        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CANCEL);

        return;
    }



	//-- Event Methods ----------------------
	private void OnPress(bool press)
	{
		base.OnPress(press);
	}
}
