/*
 * Fades the shop entry root in and out over 0.25 s and sets its label from the language pack on
 * Start. Deactivate hides objRoot once the fade finishes, and Activate cancels that pending hide.
 */
using UnityEngine;

public class JOMT_BTN_Controller : MonoBehaviour {

	public static JOMT_BTN_Controller instance;

	public GameObject objRoot;
	public UILabel lbText;

	private bool isAble = true;

	private void Awake() {
		instance = this;
	}

	private void Start() {
		lbText.text = LocalData.languagePack.commonDic[ "shop" ];
	}

	public void Activate() {
		this.objRoot.SetActive( true );
		// The TweenAlpha is looked up after Begin, so its callback list can be edited for the
		// tween that was just started.
		TweenAlpha.Begin( this.gameObject, 0.25f, 1f, 0f );
		var tweenAlpha = this.GetComponent<TweenAlpha>();
		// A TweenAlphaEnd callback left over from an earlier Deactivate is cleared here, or it
		// would switch objRoot off once this fade-in finishes.
		if ( tweenAlpha.onFinished.Count > 0 ) {
			tweenAlpha.onFinished.Clear();
		}
	}

	public void Deactivate() {
		TweenAlpha.Begin( this.gameObject, 0.25f, 0f, 0f );
		var tweenAlpha = this.GetComponent<TweenAlpha>();
		// The callback is added only when the list is empty, so repeated Deactivate calls do not
		// register TweenAlphaEnd more than once.
		if ( tweenAlpha.onFinished.Count == 0 ) {
			tweenAlpha.AddOnFinished( new EventDelegate( this, "TweenAlphaEnd" ) );
		}
	}

	void TweenAlphaEnd() {
		this.objRoot.SetActive( false );
	}
}
