/*
 * OK button that saves the allocated attribute points and then closes the attributes panel.
 */
using UnityEngine;

public class AttributePanalOkBtn : DefaultBtn {

	void OnClick() {
		AttributesPanalManager.instance.SaveAttributePoint();
		AttributesPanalManager.instance.Out();
	}
}
