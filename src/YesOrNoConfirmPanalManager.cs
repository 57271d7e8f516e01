/*
 * One yes/no popup reused for several confirmations. A caller sets confirmPanalType and the texts.
 * Ok then dispatches by that type to an explicit interface implementation, which does the work and
 * closes the popup. Cancel closes it, and only the review type does anything more.
 */
using UnityEngine;
using System.Collections;

public class YesOrNoConfirmPanalManager : DefaultPanal, IToolMenuSourceItemConfirm, IToolMenuSlotConfirm, IReviewRewardConfirm, IAD_RewardConfirm, IToolRemoveConfirm, IConversationSkipConfirm, ITorchTurnOffConfirm
{
	#region Let's Rock
	
	public static YesOrNoConfirmPanalManager instance;
	
	#endregion

	public GameObject objToggle;
	
	public UILabel lbTextTitle;
	public UILabel lbText;
	
	public UILabel lbYes;
	public UILabel lbNo;

	public UILabel lbSubText;

	public CONFIRM_PANAL_TYPE confirmPanalType;

	/// <summary>
	/// Checkbox state set by Toggle and read only when the review prompt is cancelled.
	/// </summary>
	private bool toggleValue;

	private void Awake()
	{
		instance = this;
	}

	public void SetSubText(string subText)
	{
		lbSubText.text = subText;
	}

	void Start()
	{
		// When the review reward is unavailable, Destory is called on ReviewBtn at start.
		if(false == LocalData.bAbleReviewReward)
		{
			ReviewBtn.instance.Destory();
		}
	}
	
	public void SetTitleText(string text)
	{
		lbTextTitle.text = text;
	}
	
	public void SetText(string text)
	{
		lbText.text = text;
	}
	
	public void SetYes(string text)
	{
		lbYes.text = text;
	}
	
	public void SetNo(string text)
	{
		lbNo.text = text;
	}
	
	public void In(string title, string text, string yes, string no)
	{
		SetTitleText(title);
		SetText(text);
		
		SetYes(yes);
		SetNo(no);
		
		In();
	}	
	
	public override void In()
	{
		base.In();

		MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.MESSAGE);
	}

	public override void Out()
	{
		base.Out();
	}

	public void Ok()
	{
		// A type with no case here does nothing, and the popup stays open.
		switch(confirmPanalType)
		{
			case CONFIRM_PANAL_TYPE.TOOL_MENU_SOURCE_ITEM_CONFIRM:
				((IToolMenuSourceItemConfirm)this).Ok();
			break;

			case CONFIRM_PANAL_TYPE.TOOL_MENU_SLOT_CONFIRM:
				((IToolMenuSlotConfirm)this).Ok();
			break;

			case CONFIRM_PANAL_TYPE.REVIEW_REWARD_CONFIRM:
				((IReviewRewardConfirm)this).Ok();
			break;

			case CONFIRM_PANAL_TYPE.AD_REWARD_CONFIRM:
				((IAD_RewardConfirm)this).Ok();
			break;

			case CONFIRM_PANAL_TYPE.TOOL_REMOVE_CONFIRM:
				((IToolRemoveConfirm)this).Ok();
			break;

			case CONFIRM_PANAL_TYPE.CONVERSATION_SKIP_COMFIRM:
				((IConversationSkipConfirm)this).Ok();
			break;

			case CONFIRM_PANAL_TYPE.TORCH_TURN_OFF_CONFIRM:
				((ITorchTurnOffConfirm)this).Ok();
			break;
		}
	}
	
	public void Cancel()
	{
		// The popup closes first, whatever the type.
		Out();
		switch(confirmPanalType)
		{
			case CONFIRM_PANAL_TYPE.REVIEW_REWARD_CONFIRM:
				((IReviewRewardConfirm)this).Cancel();
			break;
		}
	}

	#region CONFIRM_METHOD

	void IToolMenuSourceItemConfirm.Ok()
	{
		ToolMenuPopPanalManager.instance.RemoveAndChangeSlotItem();
		Out();
	}

	void IToolMenuSlotConfirm.Ok()
	{
		ToolMenuPopPanalManager.instance.RemoveSlotItem();
		Out();
	}

	void IAD_RewardConfirm.Ok()
	{
		MonoSingleton<ServicesManager>.instance.ShowRewardedAd();
		Out();
	}

	void IConversationSkipConfirm.Ok()
	{
		MonoSingleton<ActionManager>.instance.Reset();
		Out();
	}

	void ITorchTurnOffConfirm.Ok()
	{
		// Here the popup closes before the torch is released, while the other handlers act first
		// and close afterwards.
		Out();
		GameManager.instance.AutoReleaseTorch();
	}

	public void Toggle(bool toggleValue)
	{
		this.toggleValue = toggleValue;
	}

	void IReviewRewardConfirm.Ok()
	{
		// WatchedAds marks the reward as taken, so it is given only once, even to a second press
		// while the panel stays open until the delayed reward closes it.
		if(false == LocalData.bAbleReviewReward)
		{
			return;
		}

		// Opens a fixed store page before the reward is recorded and granted.
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.BRAVADEX.PocketSurvival&reviewId=0");

		// 한개만 받는다.
		LocalData.instance.WatchedAds();

		StartCoroutine(CorReward());

		ReviewBtn.instance.Destory();
	}

	void IToolRemoveConfirm.Ok()
	{
		ToolMenuPopPanalManager.instance.RemoveTool();
		Out();
	}

	private IEnumerator CorReward()
	{
		// The 80 gems are added only after the 0.5 second wait, and the close follows them.
		yield return new WaitForSeconds(0.5f);

		MonoSingleton<GemManager>.instance.UpdateCount(80);

		Out();
	}

	void IReviewRewardConfirm.Cancel()
	{
		// With the box ticked, declining calls WatchedAds just as accepting does, then calls
		// Destory on ReviewBtn. Unticked, only the checkbox is hidden.
		objToggle.SetActive(false);

		if(true == toggleValue)
		{
			// 다음부터 안보여줌
			LocalData.instance.WatchedAds();
			
			ReviewBtn.instance.Destory();
		}
	}

	#endregion
}
