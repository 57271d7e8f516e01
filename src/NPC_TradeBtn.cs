/*
 * Opens the trade panel when clicked while isAble is true. On press it plays the info sound and
 * makes the current NPC item object jump if one exists. Activate and Deactivate fade the button
 * and set isAble to match.
 */
using UnityEngine;

public class NPC_TradeBtn : MonoBehaviour {

	public static NPC_TradeBtn instance;

	private ItemObject itemObject;

	public UILabel lbName;

	void Awake() {
		instance = this;
	}

	void Start() {
		this.lbName.text = LocalData.languagePack.commonDic[ "barter" ];
	}

	public bool isAble = true;

	public void Reset() {
		this.isAble = true;
	}

	void OnPress( bool press ) {

		if ( press ) {
			MonoSingleton<AudioManager>.instance.OneShot( SOUND_ONESHOT.OPEN_INFO );
			// The NPC object is fetched again on each press. When there is no current NPC, it is
			// null and the jump is skipped.
			this.itemObject = MonoSingleton<RobbyEventScheduleManager>.instance.GetCurrentNPC_ItemObject();
			if ( this.itemObject != null ) {
				this.itemObject.JumpTween();
			}
		}
	}

	/// <summary>
	/// The jump and sound in OnPress still run while disabled. Only opening the panel depends on
	/// isAble.
	/// </summary>
	void OnClick() {
		if ( ! this.isAble ) {
			return;
		}
		GameManager.instance.RobbyBtnOverlapController( false );

		TradePanalManager.instance.In();
	}

	public void Activate() {
		this.isAble = true;
		TweenAlpha.Begin( this.gameObject, 0.25f, 1f, 0f );
	}

	public void Deactivate() {
		this.isAble = false;
		TweenAlpha.Begin( this.gameObject, 0.25f, 0f, 0f );
	}

	/// <summary>
	/// Unlike Deactivate, this hides the object at once with no fade.
	/// </summary>
	public void ImmediatelyDeactivate() {
		this.isAble = false;
		this.gameObject.SetActive( false );
	}
}
