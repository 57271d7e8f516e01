/*
 * Builds the journal panel: one button per log entry of every event type, unlocked from the counts
 * in LocalData, with the focused entry's title and text shown in two labels. Start creates the
 * buttons, clears the display and then sets the title, so the title survives the clearing.
 * UpdateEventLog and Reset change lock states and then run a coroutine that rebuilds and fades in
 * the grid. The focused button is held in objCurrentItem, which SetCurrentItem, DisplayEventLog,
 * FocusOutCurrentItem and InitEventLog all share.
 */
using UnityEngine;
using System.Collections;

public class EventLogPanalManager : DefaultPanal {

	public static EventLogPanalManager instance; // singleton

	public Transform tfPanalGrid;

	public GameObject pfEventLogItemBtn;
	public UIScrollBar sbEventLogItem;

	public UILabel lbTitle;
	public UILabel lbText;

	bool				bReflash;
	GameObject			objCurrentItem;



	public override void Awake () {
		instance = this; // singleton
		
		base.Awake ();
	}

	public void SetTitle ( string title ) {
		this.lbTitle.text = title;
	}

	void Start () {
		InitMakeBtns();
		InitEventLog();

		SetTitle ( LocalData.languagePack.commonDic["journal"] );
	}

	public void Reset () {
		for ( int i = 0; i < tfPanalGrid.childCount; i++ ) {
			// Only the buttons are locked again; the counts in LocalData are left as they are.
			tfPanalGrid.GetChild(i).gameObject.GetComponent<EventLogItemBtn>().SetLock ( true );
		}

		StartCoroutine ( CorCombinedItemGridBlank() );
	}
	public override void In () {
		SetTitle ( LocalData.languagePack.commonDic["journal"] );

		base.In();

		GemDepthController.instance.SetMinDepth ();
	}
	public override void Out () {
		base.Out ();

		GemDepthController.instance.SetMaxDepth ();
	}


	string preName = "EventLogItem";
	void InitMakeBtns () {
		int count = 0;

		// The array index is cast to LOG_EVENT_TYPE, so the enum order must match the order of
		// logEventCountMax.
		for ( int eventIndex = 0; eventIndex < LocalData.logEventCountMax.Length; eventIndex++ ) {
			LogEventPack pack = LocalData.languagePack.logEventPackList.Find (
				delegate ( LogEventPack value ) {
					return value.logData.logEventType.Equals((LOG_EVENT_TYPE)eventIndex);
				}
			);

			count = 0;
			for ( int number = 0; number < LocalData.logEventCountMax[eventIndex]; number++ ) {
				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

				GameObject obj = Instantiate ( pfEventLogItemBtn );
				
				obj.name = preName + "_" + ((LOG_EVENT_TYPE)eventIndex).ToString() + "_" + number.ToString();
				
				obj.transform.parent = this.tfPanalGrid;
				
				obj.transform.localScale = Vector3.one;
				
				Vector3 normalPosition = obj.transform.localPosition;
				// Depth is reset after reparenting so every button lies on the grid's plane.
				normalPosition.z = 0.0f;
				obj.transform.localPosition	= normalPosition;
				obj.GetComponent<EventLogItemBtn>().SetItem( new LogData((LOG_EVENT_TYPE)eventIndex, number) ); 

				// For example, number 1 of an event type with a maximum of 5 gets the label "#
				// 2/5".
				stringBuilder.Append ( "# " );
				stringBuilder.Append ( (number + 1).ToString() );
				stringBuilder.Append ( "/" );
				stringBuilder.Append ( LocalData.logEventCountMax[eventIndex] ); 
				obj.GetComponent<EventLogItemBtn>().lbName.text = stringBuilder.ToString();

				// count is reset per event type and equals number here, so a logEventCount of 3
				// unlocks numbers 0, 1 and 2.
				if ( LocalData.logEventCount[eventIndex] > count ) {
					obj.GetComponent<EventLogItemBtn>().SetLock ( false );
				}

				count++;
			}
		}

		// The grid is enabled only after all the buttons exist, so it lays them all out.
		this.tfPanalGrid.GetComponent<UIGrid>().enabled = true;
	}

	public void SetCurrentItem ( GameObject obj ) {
		objCurrentItem = obj;
	}

	public void FocusOutCurrentItem () {
		if ( objCurrentItem == null ) {
			return;
		}

		objCurrentItem.GetComponent<EventLogItemBtn>().OutFocus();

		objCurrentItem = null;
	}

	public void DisplayEventLog () {
		if ( objCurrentItem == null ) {
			return;
		}

		LogData logData    = objCurrentItem.GetComponent<EventLogItemBtn>().logData;
		LOG_EVENT_TYPE logEventType = logData.logEventType;
		int logNumber             = logData.logNumber;

		LogEventPack pack = LocalData.languagePack.logEventPackList.Find (
			delegate ( LogEventPack value ) {
				return value.logData.logEventType.Equals(logEventType);
			}
		);

		// For logNumber 2 the title ends in " # 3/5", and the text comes from the key "text2".
		lbTitle.text = pack.title + " # " + ( logNumber + 1 ).ToString() + "/" + LocalData.logEventCountMax[(int)logEventType].ToString();
		lbText.text  = pack.logEventTextDic["text" + logNumber.ToString()];
	}

	public void UpdateEventLog () {
		//release lock.
		int count = 0;

		for ( int i = 0; i < LocalData.logEventCountMax.Length; i++ ) {

			// j runs from 1, so logEventCount >= j unlocks the same entries as InitMakeBtns. count
			// indexes the grid's children across all types and relies on them keeping their
			// creation order.
			for ( int j = 1; j <= LocalData.logEventCountMax[i]; j++ ) {
				if ( LocalData.logEventCount[i] >= j ) {
					this.tfPanalGrid.GetChild(count).GetComponent<EventLogItemBtn>().SetLock ( false );
				}

				count++;
			}
		}

		StartCoroutine ( CorCombinedItemGridBlank() );
	}

	IEnumerator CorCombinedItemGridBlank () {
		// The scroll container is hidden for one frame and shown again before the grid is
		// repositioned.
		this.tfPanalGrid.parent.parent.gameObject.SetActive ( false );
		yield return new WaitForEndOfFrame ();
		this.tfPanalGrid.parent.parent.gameObject.SetActive ( true );

		this.tfPanalGrid.GetComponent<UIGrid>().Reposition ();
		// The panel is made transparent during repositioning, then faded from 0 to 1 over 0.25
		// seconds a frame later.
		this.tfPanalGrid.parent.GetComponent<UIPanel>().alpha = 0.0f;
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin ( this.tfPanalGrid.parent.gameObject, 0.25f, 1.0f, 0.0f );
	}

	public void InitEventLog () {
		if ( this.objCurrentItem != null ) {
			objCurrentItem.GetComponent<EventLogItemBtn>().OutFocus();
		}
		
		objCurrentItem = null;

		this.lbTitle.text   = string.Empty;
		this.lbText.text    = string.Empty;
	}
}
