/*
 * Asks the equipment repair panel to repair on click, with press feedback from DefaultBtn.
 */
using UnityEngine;

public class RepairBtn : DefaultBtn {

	void OnClick() {
		EquipmentRepairPanalManager.instance.Repair();
	}
}
