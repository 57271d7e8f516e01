/*
 * Places a pool of UI buttons over items in a 3D scene and fades them in and out. Awake collects
 * every child of tfBtnRoot into a list and hides them, and only SetItem reactivates one.
 * RepositionItems projects each world position through cam3d's viewport into camUI, lifts the
 * button above the item, fades it in and binds its field item data.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemBtnManager : MonoBehaviour {
	public static ItemBtnManager instance = null;

    public Camera cam3d;
    public Camera camUI;

    /// <summary>
    /// Child order under tfBtnRoot fixes each button's index, which every method here takes as its
    /// index argument.
    /// </summary>
    List<GameObject> UI_btnList = new List<GameObject>();
    public Transform tfBtnRoot;

    float alphaTweenDelay = 0.25f;

    [HideInInspector] public List<InGameItemBtn> inGameItemBtnList = new List<InGameItemBtn>();

	void Awake () {
        instance = this;

        for (int i = 0; i < tfBtnRoot.childCount; i++) {
            UI_btnList.Add(tfBtnRoot.GetChild(i).gameObject);
            tfBtnRoot.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void Reset() {
        // Sets sprite alpha to 0 at once, with no tween, and leaves each button's active state
        // unchanged.
        UI_btnList.ForEach(value => value.GetComponent<UISprite>().alpha = 0);
    }

    public void RepositionItems(List<Vector3> posList, List<int> randIndexList, List<FieldItemData> fieldItemDataList, int objMax) {
        Vector3 temPos = Vector3.zero;

        inGameItemBtnList.Clear();

        // randIndexList and fieldItemDataList are read at the same i as posList, so both need at
        // least posList.Count entries; randIndexList[i] picks which button shows item i.
        for (int i = 0; i < posList.Count; i++) {
            temPos = ThreeD_CamToTwoD_CamConverter(posList[i]);

            UI_btnList[randIndexList[i]].transform.position = temPos;

            // Reading back localPosition turns the placed world point into the root's local space,
            // so the offsets are local units: local (40,-20,5) becomes (40,80,0), or (40,230,0)
            // for a log in forest or swamp.
            temPos = UI_btnList[randIndexList[i]].transform.localPosition;
            temPos.z = 0;
            temPos.y += 100;

            if (fieldItemDataList[i].index == FIELD_ITEM_INDEX.LOG) {
                if (ShareInternalDataManager.instance.mapState == MAP_STATE.FOREST || ShareInternalDataManager.instance.mapState == MAP_STATE.SWAMP) {
                    temPos.y += 150;
                }
            }

            UI_btnList[randIndexList[i]].transform.localPosition = temPos;

            ItemEnable(randIndexList[i], fieldItemDataList[i]);

            inGameItemBtnList.Add(UI_btnList[randIndexList[i]].GetComponent<InGameItemBtn>());
        }
    }

    public void SetItem(int index, Item item) {
        UI_btnList[index].SetActive(true);

        // Clearing onFinished drops the callback an earlier ItemDisable added, so it does not run
        // when a later tween on this reused button finishes.
        if (UI_btnList[index].GetComponent<TweenAlpha>() != null) {
            UI_btnList[index].GetComponent<TweenAlpha>().onFinished.Clear();
        }

        UI_btnList[index].GetComponent<InGameItemBtn>().SetItem(item);
    }

    public Vector3 ThreeD_CamToTwoD_CamConverter(Vector3 pos) {
        // Viewport coordinates run 0 to 1 on both cameras; z stays the distance from cam3d, and
        // RepositionItems zeroes the local z afterwards.
        pos = cam3d.WorldToViewportPoint(pos);
        pos = camUI.ViewportToWorldPoint(pos);

        return pos;
    }

    public void AllItemDisable() {
        for (int i = 0; i < UI_btnList.Count; i++) {
            // Fades without adding the OnFinished callback that ItemDisable adds.
            TweenAlpha.Begin(UI_btnList[i], alphaTweenDelay, 0, 0);
        }
    }

    public void ItemDisable(int index) {
        TweenAlpha.Begin(UI_btnList[index], alphaTweenDelay, 0, 0);
        // Adds one callback per call; only SetItem clears them.
        UI_btnList[index].GetComponent<TweenAlpha>().onFinished.Add(new EventDelegate(UI_btnList[index].GetComponent<InGameItemBtn>(), "OnFinished"));
    }

    public void ItemEnable(int index, FieldItemData fieldItemData) {
        TweenAlpha.Begin(UI_btnList[index], alphaTweenDelay, 1, 0);
        UI_btnList[index].GetComponent<InGameItemBtn>().index = index;
        UI_btnList[index].GetComponent<InGameItemBtn>().fieldItemData = fieldItemData;
    }

    public Vector3 GetItemPosition(int index) {
        return UI_btnList[index].transform.position;
    }
}
