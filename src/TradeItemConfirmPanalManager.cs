/*
 * Confirmation popup for a barter. It holds the blueprint item and the item offered for it, sets
 * its two button labels, and places itself near a given point. Trade passes both items to
 * GameManager, and Cancel closes the popup and resets the item panel's trade and blueprint views.
 */
using UnityEngine;

public class TradeItemConfirmPanalManager : DefaultPanal
{
	#region Let's Rock
	
	public static TradeItemConfirmPanalManager instance;

	#endregion
	
	public Item item;
	public Item tradeItem;

	public UILabel lbBarter;
	public UILabel lbCancel;

	public override void Awake()
	{
		instance = this;
		
		base.Awake();		
	}
	
	public void SetText(string barter, string cancel)
	{
		lbBarter.text = barter;
		lbCancel.text = cancel;
	}
	
	public override void In()
	{
		base.In();
	}

	public override void Out()
	{
		base.Out();
	}
	
	public void Reset()
	{
		item = null;
	}
	
	/// <summary>
	/// Clamps x into a fixed symmetric range, so 0.5 becomes 0.30555558. It then sets that world
	/// position and moves the same object 200 units down in local space. objTargetPanal is moved
	/// when it is assigned; otherwise this object is.
	/// </summary>
	public void SetPosition(Vector3 pos)
	{
		float xPos = pos.x;
		if(xPos < -0.30555558f) xPos = -0.30555558f;
		if(xPos > 0.30555558f) xPos = 0.30555558f; // X limit
		
		pos.x = xPos;
		
		if(null != objTargetPanal)
		{
			objTargetPanal.transform.position = pos;
			
			pos = objTargetPanal.transform.localPosition;
			
			pos.y -= 200;			
			
			objTargetPanal.transform.localPosition = pos;			
		}
		else
		{
			transform.position = pos;
			
			pos = transform.localPosition;
			
			pos.y -= 200;			
			
			transform.localPosition = pos;	
		}
	}
	
	public void Cancel()
	{
		Out();
		
		ItemPanalManager.instance.OutCurrentTradeItem(); // Out
		ItemPanalManager.instance.ResetBluePrintItem();
		ItemPanalManager.instance.InfoReset();
	}
	
	public void Trade()
	{
		GameManager.instance.MakeItemByBlueprintByTrade(item, tradeItem);
	}
	
}
