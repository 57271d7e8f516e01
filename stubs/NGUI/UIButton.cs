// Stand-in for NGUI's UIButton: runs its onClick delegates when the object is clicked.
using System.Collections.Generic;

public class UIButton : UIWidgetContainer
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>NGUI sends OnClick to the clicked object; a disabled button ignores it.</summary>
	protected void OnClick()
	{
		if (enabled) EventDelegate.Execute(onClick);
	}
}
