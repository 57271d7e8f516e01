/*
 * Flies collected items from where they were picked up to a fixed point. Items come from a pool
 * made of this object's children, used in round-robin order. Awake copies each path root's
 * children into a list of world positions. MakeTool shows a pooled item at the pickup point. After
 * half a second, Path tweens it along the chosen path, with the last point replaced by tfFrom, and
 * plays the pickup sound.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using System.Collections.Generic;

public class TakeItemManager : MonoBehaviour
{
    public static TakeItemManager instance;
    List<GameObject> takeItemList = new List<GameObject>();
    public Transform tfPathLookAt;
    public Transform[] tfPathArr;
    List<List<Vector3>> pathListToList = new List<List<Vector3>>();
    public Transform tfFrom;
    /// <summary>
    /// Next pool slot to use. Once every child is in use, the oldest item is taken again, even if
    /// it is still flying.
    /// </summary>
    int indexCnt;

    void Awake()
    {
        instance = this;
        for (int i = 0; i < transform.childCount; i++)
            takeItemList.Add(transform.GetChild(i).gameObject);
        for (int i = 0; i < tfPathArr.Length; i++)
        {
            List<Vector3> list = new List<Vector3>();
            for (int j = 0; j < tfPathArr[i].childCount; j++)
            {
                // Positions are read once here, so moving the path children later has no effect.
                list.Add(tfPathArr[i].GetChild(j).position);
            }
            pathListToList.Add(list);
        }
    }

    public void MakeTakeItem(int index, Vector3 pos, ITEM_INDEX itemIndex)
    {
        if (indexCnt >= takeItemList.Count) indexCnt = 0;

        takeItemList[indexCnt].transform.localRotation = Quaternion.identity;
        takeItemList[indexCnt].GetComponent<TakeItem>().Active(pos, itemIndex);
        StartCoroutine(CorPath(pos, tfFrom.position, index, indexCnt));
        indexCnt++;
    }

    private IEnumerator CorPath(Vector3 to, Vector3 from, int posIndex, int itemIndex)
    {
        yield return new WaitForSeconds(0.5f);
        Path(to, from, posIndex, itemIndex);
    }

    public void Path(Vector3 to, Vector3 from, int posIndex, int itemIndex)
    {
        // The chosen path needs at least one child, because its last point is overwritten with the
        // destination.
        Vector3[] path = new Vector3[pathListToList[posIndex].Count];
        for (int i = 0; i < path.Length; i++)
        {
            path[i] = pathListToList[posIndex][i];
        }
        path[path.Length - 1] = from;
        // Over 1.1 s the item follows the path while facing tfPathLookAt and rotates by (0, 0, -1)
        // relative to its start.
        HOTween.To(takeItemList[itemIndex].transform, 1.1f, new TweenParms().Prop("position", new PlugVector3Path(path).LookAt(tfPathLookAt)).Prop("rotation", new Vector3(0, 0, -1), true).Ease(EaseType.EaseInOutQuad));
        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.GET_ITEM);
    }

    private void PathComplete()
    {
    }
}
