using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The ground pieces the character stands on. Each round change sinks the current piece by
/// landDistance and raises the next one into its place while the character jumps
/// (Character.UpAndDown peaks at 0.7 × landDistance). MeshManager skins every piece from
/// GetLandList.
/// </summary>
public class LandController : MonoBehaviour
{
    public static LandController instance;

    /// <summary>
    /// At least two pieces, used in turn. Their scene positions are the rest positions.
    /// </summary>
    public GameObject[] objLandArr;

    /// <summary>
    /// How far a piece sinks out and rises in.
    /// </summary>
    public float landDistance = 2f;

    /// <summary>
    /// Matches the rising half of the character's jump.
    /// </summary>
    public float changeTime = 0.85f;

    private List<GameObject> objLandList = new List<GameObject>();
    private List<Vector3> initPosList = new List<Vector3>();
    private int curLandIndex = 0;

    /// <summary>
    /// Runs before Character.Awake and MeshManager.Start, which read landDistance and the list.
    /// </summary>
    void Awake()
    {
        instance = this;

        for (int i = 0; i < objLandArr.Length; i++)
        {
            objLandList.Add(objLandArr[i]);
            initPosList.Add(objLandArr[i].transform.localPosition);
        }

        Reset();
    }

    public List<GameObject> GetLandList()
    {
        return objLandList;
    }

    /// <summary>
    /// Shows the first piece at rest and hides the others.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < objLandList.Count; i++)
        {
            HOTween.Kill(TweenId(i));
            objLandList[i].transform.localPosition = initPosList[i];
            objLandList[i].SetActive(i == 0);
        }

        curLandIndex = 0;
    }

    /// <summary>
    /// The current piece sinks and is hidden; the next one rises from landDistance below its rest
    /// position.
    /// </summary>
    public void ChangeLand()
    {
        if (objLandList.Count == 0)
        {
            return;
        }

        int preIndex = curLandIndex;
        curLandIndex = (curLandIndex + 1) % objLandList.Count;

        if (preIndex != curLandIndex)
        {
            HOTween.Kill(TweenId(preIndex));
            HOTween.To(objLandList[preIndex].transform, changeTime, new TweenParms()
                .Prop("localPosition", Below(initPosList[preIndex]))
                .Ease(EaseType.EaseInOutSine)
                .Id(TweenId(preIndex))
                .OnComplete(HideOtherLands));
        }

        GameObject objNext = objLandList[curLandIndex];
        HOTween.Kill(TweenId(curLandIndex));
        objNext.transform.localPosition = Below(initPosList[curLandIndex]);
        objNext.SetActive(true);
        HOTween.To(objNext.transform, changeTime, new TweenParms()
            .Prop("localPosition", initPosList[curLandIndex])
            .Ease(EaseType.EaseOutSine)
            .Id(TweenId(curLandIndex)));
    }

    private void HideOtherLands()
    {
        for (int i = 0; i < objLandList.Count; i++)
        {
            if (i != curLandIndex)
            {
                objLandList[i].SetActive(false);
                objLandList[i].transform.localPosition = initPosList[i];
            }
        }
    }

    private Vector3 Below(Vector3 pos)
    {
        return new Vector3(pos.x, pos.y - landDistance, pos.z);
    }

    private string TweenId(int index)
    {
        return "land_" + index;
    }
}
