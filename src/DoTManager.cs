/*
 * Shows repeating damage-over-time numbers from a pool of 20 score labels. AddDoTObject queues a
 * target, a coroutine starts at most one queued target per frame, and each started target pops its
 * value at its position once a second. Labels are reused in round-robin order, so past 20 at once
 * the oldest is taken over. An on-screen button adds test entries from tfTestArr.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DoTManager : MonoBehaviour {
	public GameObject pfScoreLabel;
	public Transform tfRoot;
	private GameObject clone;
		
	private List<GameObject> scoreLabelList = new List<GameObject>();
	private List<DoT> gameObjectList = new List<DoT>();

	private readonly int maxCnt = 20;
	/// <summary>
	/// Static, so the pool index is shared by every instance of this class.
	/// </summary>
	private static int cnt = 0;

	public Transform[] tfTestArr = new Transform[5];
	private static int testCnt;
	
	private class DoT {
		public GameObject obj;
		public int value;
		public int count;
		public int maxCount;

		public DoT(GameObject _obj, int _value, int _maxCount) {
			obj = _obj;
			value = _value;
			maxCount = _maxCount;
			count = 0;
		}
	}

	void Awake() {
		// The pool is built once, and the labels start hidden until AddEffect shows them.
		for (int i = 0; i < maxCnt; i++) {
			clone = Instantiate(pfScoreLabel);
			clone.transform.parent = tfRoot;
			clone.transform.localPosition = Vector3.zero;
			clone.transform.localScale = Vector3.one;
			clone.name = "ScoreLabel_" + i;
			clone.SetActive(false);

			scoreLabelList.Add(clone);
		}

		StartCoroutine(CorAddedObjectChecker());
	}

	IEnumerator CorAddedObjectChecker() {
		while (true) {
			if (gameObjectList.Count > 0) {
				StartCoroutine(CorStartEffect(gameObjectList[0]));
				gameObjectList.RemoveAt(0);
			}

			yield return new WaitForEndOfFrame();
		}
	}

	IEnumerator CorStartEffect(DoT dot) {
		// Runs while count is at most maxCount, so maxCount 5 shows six numbers over about five
		// seconds.
		while(dot.maxCount >= dot.count) {
			AddEffect(dot.obj.transform.localPosition, dot.value);
			dot.count++;
			yield return new WaitForSeconds(1.0f);
		}
	}

	void AddDoTObject(GameObject obj, int value, int maxCount) {
		gameObjectList.Add(new DoT(obj, value, maxCount));
	}

	void AddEffect(Vector3 pos, int value) {
		// The target's local position is copied as-is into the label's local position under
		// tfRoot.
		scoreLabelList[cnt].transform.localPosition = pos;
		scoreLabelList[cnt].SetActive(true);
		scoreLabelList[cnt].GetComponent<ScoreEffectForce>().SetText(value);

		cnt++;
		if (cnt >= maxCnt) {
			cnt = 0;
		}
	}

	void OnGUI() {
		if (GUI.Button(new Rect(10f, 10f, 100f, 50f), "Add Effect")) {
			// Each tap queues the next test transform with value 10 and maxCount 5; after the
			// fifth tap no case matches and nothing is queued.
			switch(testCnt) {
			case 0: AddDoTObject(tfTestArr[testCnt].gameObject, 10, 5); break;
			case 1: AddDoTObject(tfTestArr[testCnt].gameObject, 10, 5); break;
			case 2: AddDoTObject(tfTestArr[testCnt].gameObject, 10, 5); break;
			case 3: AddDoTObject(tfTestArr[testCnt].gameObject, 10, 5); break;
			case 4: AddDoTObject(tfTestArr[testCnt].gameObject, 10, 5); break;
			}
			testCnt++;
		}
	}
}
