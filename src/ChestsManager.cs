using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places the searchable objects of a no-battle round: one per chest item GameManager rolls, on
/// random spots. An item with a field model (a log) shows that model, any other a gold chest.
/// Object i holds chest item i and is searched with item button i.
/// </summary>
public class ChestsManager : MonoBehaviour
{
    public static ChestsManager instance;

    /// <summary>
    /// Gold chests, one per object a round can hold (maxObjectCount). Each needs its own name,
    /// since Chest tween ids use it.
    /// </summary>
    public Chest[] chestArr;

    /// <summary>
    /// Spots on the ground in front of the character, at least maxObjectCount.
    /// </summary>
    public Transform[] tfSpotArr;

    /// <summary>
    /// Holds the field models, named after the lower-case FIELD_ITEM_INDEX ("log"), optionally
    /// with a map and/or season suffix ("log_swamp", "log_winter", "log_forest_winter").
    /// </summary>
    public Transform tfFieldItemRoot;

    public int minObjectCount = 1;
    public int maxObjectCount = 3;

    /// <summary>
    /// Items already given to a chest this round; GameManager.MakeChestItemIndex rerolls these.
    /// </summary>
    [HideInInspector]
    public List<ITEM_INDEX> curRoundChestIndexList = new List<ITEM_INDEX>();

    private List<GameObject> objCurFieldItemList = new List<GameObject>();
    private IEnumerator corDelayedActive = null;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Rolls this round's chest items, shows their objects and item buttons, then lets the event
    /// schedule place its event object.
    /// </summary>
    public void ActiveObjectsSet()
    {
        MAP_STATE mapState = ShareInternalDataManager.instance.mapState;

        GameManager.instance.ResetChestItemIndex();
        curRoundChestIndexList.Clear();
        objCurFieldItemList.Clear();

        int itemLootingMax = 0;
        ShareInternalDataManager.instance.itemLootingMaxDataList.ForEach(value => {
            if (value.mapState == mapState)
            {
                itemLootingMax = value.value;
            }
        });

        int count = Random.Range(minObjectCount, maxObjectCount + 1);
        count = System.Math.Min(count, System.Math.Min(chestArr.Length, tfSpotArr.Length));

        List<int> spotIndexList = NoOverlapRandom.GetValue(0, tfSpotArr.Length, count);
        List<Vector3> posList = new List<Vector3>();
        List<int> btnIndexList = new List<int>();
        List<FieldItemData> fieldItemDataList = new List<FieldItemData>();

        for (int i = 0; i < count; i++)
        {
            FieldItemData fieldItemData = GameManager.instance.MakeChestItemIndex(mapState, itemLootingMax);
            GameObject obj = fieldItemData.gameObject;
            Chest chest = null;

            if (obj == null)
            {
                chest = chestArr[i];
                obj = chest.gameObject;
                fieldItemData = new FieldItemData(fieldItemData.index, obj);
            }

            obj.transform.position = tfSpotArr[spotIndexList[i]].position;

            if (chest != null)
            {
                ((IFieldItem)chest).Activate();
            }
            else
            {
                obj.SetActive(true);
                objCurFieldItemList.Add(obj);
                // Chests re-enable the round change when their fade ends; a field model has none.
                GameManager.instance.EnableRoundChangeFlag();
            }

            posList.Add(obj.transform.position);
            btnIndexList.Add(i);
            fieldItemDataList.Add(fieldItemData);
        }

        GameManager.instance.SetItemBtnsUI();
        ItemBtnManager.instance.RepositionItems(posList, btnIndexList, fieldItemDataList, count);

        InGameEventScheduleManager.instance.UpdateEvent(mapState);
    }

    /// <summary>
    /// Used after a won battle, so the chests come once the monster is gone.
    /// </summary>
    public void DelayedActiveObjectsSet(float delay)
    {
        if (corDelayedActive != null)
        {
            StopCoroutine(corDelayedActive);
        }

        corDelayedActive = CorDelayedActiveObjectsSet(delay);
        StartCoroutine(corDelayedActive);
    }

    IEnumerator CorDelayedActiveObjectsSet(float delay)
    {
        yield return new WaitForSeconds(delay);
        corDelayedActive = null;
        ActiveObjectsSet();
    }

    /// <summary>
    /// Fades out the chests left unopened and hides the field models when the round moves on.
    /// </summary>
    public void DeactiveAllObjectsSet()
    {
        if (corDelayedActive != null)
        {
            StopCoroutine(corDelayedActive);
            corDelayedActive = null;
        }

        for (int i = 0; i < chestArr.Length; i++)
        {
            if (chestArr[i].gameObject.activeSelf)
            {
                chestArr[i].Deactivate();
            }
        }

        objCurFieldItemList.ForEach(value => value.SetActive(false));
        objCurFieldItemList.Clear();
    }

    /// <summary>
    /// The searched object opens (a chest) or is picked up (a field model).
    /// </summary>
    public void ClickFieldObject(int index, FieldItemData fieldItemData)
    {
        if (fieldItemData == null || fieldItemData.gameObject == null)
        {
            return;
        }

        Chest chest = fieldItemData.gameObject.GetComponent<Chest>();

        if (chest != null)
        {
            ((IFieldItem)chest).Deactivate();
        }
        else
        {
            fieldItemData.gameObject.SetActive(false);
            objCurFieldItemList.Remove(fieldItemData.gameObject);
        }
    }

    public bool IndexOverlapCheck(ITEM_INDEX index)
    {
        return curRoundChestIndexList.Contains(index);
    }

    /// <summary>
    /// The unused field model for the item, preferring the one made for this map and season.
    /// Null when there is none, and the item then goes into a chest.
    /// </summary>
    public GameObject GetObjectToFieldItemIndex(FIELD_ITEM_INDEX index, MAP_STATE mapState, SEASON_STATE seasonState)
    {
        if (tfFieldItemRoot == null)
        {
            return null;
        }

        string item = index.ToString().ToLower();
        string map = mapState.ToString().ToLower();
        string season = seasonState.ToString().ToLower();
        string[] nameArr = new string[] {
            item + "_" + map + "_" + season,
            item + "_" + map,
            item + "_" + season,
            item
        };

        for (int n = 0; n < nameArr.Length; n++)
        {
            for (int i = 0; i < tfFieldItemRoot.childCount; i++)
            {
                GameObject obj = tfFieldItemRoot.GetChild(i).gameObject;

                if (obj.name.Equals(nameArr[n]) && !obj.activeSelf)
                {
                    return obj;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Clears the field at once after a game over.
    /// </summary>
    public void Reset()
    {
        if (corDelayedActive != null)
        {
            StopCoroutine(corDelayedActive);
            corDelayedActive = null;
        }

        for (int i = 0; i < chestArr.Length; i++)
        {
            chestArr[i].Reset();
        }

        objCurFieldItemList.ForEach(value => value.SetActive(false));
        objCurFieldItemList.Clear();
        curRoundChestIndexList.Clear();
        GameManager.instance.ResetChestItemIndex();
    }
}
