/*
 * Builds a fixed pool of ten hidden score labels under tfRoot and shows them one after another.
 * Activating a label starts its own animation.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScoreEffectManager : MonoBehaviour
{
    public GameObject pfScoreLabel;

    public Transform tfRoot;
    GameObject clone;
    List<GameObject> scoreLabelList = new List<GameObject>();

    /// <summary>
    /// Static, so the next slot is shared by every manager instance.
    /// </summary>
    static int cnt = 0;
    readonly int maxCnt = 10;
    void Awake()
    {
        for(int i = 0; i < maxCnt; ++i)
        {
            clone = Instantiate(pfScoreLabel);
            clone.transform.parent = tfRoot;
            clone.transform.localPosition = Vector3.zero;
            clone.transform.localScale = Vector3.one;
            clone.name = "ScoreLabel_" + i;
            clone.SetActive(false);
            scoreLabelList.Add(clone);
        }
    }

    public void AddEffect () {
        // Activation fires the label's OnEnable, which starts its motion and fade.
        scoreLabelList[cnt].SetActive(true);
        scoreLabelList[cnt].GetComponent<ScoreEffectForce>().SetText(10);
        cnt++;
        // Wraps back to slot 0 after slot 9 and reuses the oldest label.
        if (cnt >= maxCnt)
            cnt = 0;
    }
	
}
