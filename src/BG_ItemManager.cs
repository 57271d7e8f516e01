using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The scenery around the stage. Each BG_Item shows the children of the current map; on a map
/// or round change they slide down out of view, switch to the map and slide back up. They stay
/// out of view in the menu.
/// </summary>
public class BG_ItemManager : MonoBehaviour
{
    public static BG_ItemManager instance;

    public BG_Item[] bgItemArr;

    /// <summary>
    /// How far below its scene position an item waits while out of view.
    /// </summary>
    public float outDistance = 10f;
    public float tweenTime = 0.8f;

    private Vector3[] initPosArr;

    void Awake()
    {
        instance = this;

        initPosArr = new Vector3[bgItemArr.Length];
        for (int i = 0; i < bgItemArr.Length; i++)
        {
            initPosArr[i] = bgItemArr[i].transform.localPosition;
        }

        Reset();
    }

    /// <summary>
    /// Out of view at once, showing the camp, as in the menu.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < bgItemArr.Length; i++)
        {
            HOTween.Kill(TweenId(i));
            bgItemArr[i].transform.localPosition = OutPos(i);
        }
    }

    /// <summary>
    /// Slides the items in for the current map when the camp opens from the menu.
    /// </summary>
    public void In()
    {
        for (int i = 0; i < bgItemArr.Length; i++)
        {
            HOTween.Kill(TweenId(i));
            bgItemArr[i].SetMap(ShareInternalDataManager.instance.mapState);
            bgItemArr[i].transform.localPosition = OutPos(i);
            HOTween.To(bgItemArr[i].transform, tweenTime, new TweenParms()
                .Prop("localPosition", initPosArr[i])
                .Ease(EaseType.EaseOutBack)
                .Id(TweenId(i)));
        }
    }

    /// <summary>
    /// Slides the items out, switches them to mapState and slides them back in.
    /// </summary>
    public void OutIn(MAP_STATE mapState)
    {
        for (int i = 0; i < bgItemArr.Length; i++)
        {
            int index = i;
            HOTween.Kill(TweenId(index));
            HOTween.To(bgItemArr[index].transform, tweenTime / 2f, new TweenParms()
                .Prop("localPosition", OutPos(index))
                .Ease(EaseType.EaseInOutSine)
                .Id(TweenId(index))
                .OnComplete(() => { MoveIn(index, mapState); }));
        }
    }

    private void MoveIn(int index, MAP_STATE mapState)
    {
        bgItemArr[index].SetMap(mapState);
        HOTween.To(bgItemArr[index].transform, tweenTime / 2f, new TweenParms()
            .Prop("localPosition", initPosArr[index])
            .Ease(EaseType.EaseOutBack)
            .Id(TweenId(index)));
    }

    private Vector3 OutPos(int index)
    {
        return new Vector3(initPosArr[index].x, initPosArr[index].y - outDistance, initPosArr[index].z);
    }

    private string TweenId(int index)
    {
        return "bg_item_" + index;
    }
}
