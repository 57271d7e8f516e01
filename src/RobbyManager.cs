/*
 * Puts the lobby's three screen buttons over their 3D objects and switches the objects and buttons
 * on or off together. Start converts each object's world position to the 2D camera, places the
 * button there, then adjusts it in local space. The cook pot and workbench go into objectList, and
 * all three buttons go into objectBtnList. Reset, DeactiveAll and ActiveAll then act on those two
 * lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class RobbyManager : MonoBehaviour
{
    public static RobbyManager instance;
    public GameObject objCookPotRoot, objCookingTableBtn;
    public GameObject objWorkBenchRoot, objWorkBenchBtn;
    public GameObject objCamfire, objCamfireBtn;
    /// <summary>
    /// Holds only the cook pot and workbench roots. The campfire object is never added, so it is
    /// left alone by Reset, DeactiveAll and ActiveAll.
    /// </summary>
    List<GameObject> objectList = new List<GameObject>();
    List<GameObject> objectBtnList = new List<GameObject>();

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // Needs ItemBtnManager.instance to be set by the time this Start runs.
        Vector3 pos = ItemBtnManager.instance.ThreeD_CamToTwoD_CamConverter(objCookPotRoot.transform.position);
        objCookingTableBtn.transform.position = pos;
        // The position is set in world space, then read back as localPosition so z can be
        // flattened and the 100-unit lift applied in the button parent's units.
        pos = objCookingTableBtn.transform.localPosition;
        pos.z = 0;
        pos.y += 100;
        objCookingTableBtn.transform.localPosition = pos;
        objectList.Add(objCookPotRoot);
        objectBtnList.Add(objCookingTableBtn);

        pos = ItemBtnManager.instance.ThreeD_CamToTwoD_CamConverter(objWorkBenchRoot.transform.position);
        objWorkBenchBtn.transform.position = pos;
        pos = objWorkBenchBtn.transform.localPosition;
        pos.z = 0;
        pos.y += 100;
        objWorkBenchBtn.transform.localPosition = pos;
        objectList.Add(objWorkBenchRoot);
        objectBtnList.Add(objWorkBenchBtn);

        // The campfire button gets no upward offset, unlike the other two.
        pos = ItemBtnManager.instance.ThreeD_CamToTwoD_CamConverter(objCamfire.transform.position);
        objCamfireBtn.transform.position = pos;
        pos = objCamfireBtn.transform.localPosition;
        pos.z = 0;
        objCamfireBtn.transform.localPosition = pos;
        objectBtnList.Add(objCamfireBtn);
    }

    public void Reset()
    {
        objectList.ForEach(value => { value.GetComponent<ItemObject>().ImmediatelyActivate(); });
    }

    public void DeactiveAll()
    {
        for (int i = 0; i < objectList.Count; i++) objectList[i].GetComponent<ItemObject>().Deactivate();
        for (int i = 0; i < objectBtnList.Count; i++) TweenAlpha.Begin(objectBtnList[i], 1f, 0f, 0f);
        // The visiting NPC and its icon are hidden only when curVisitTurn is above zero. ActiveAll
        // uses the same check to show them.
        if (MonoSingleton<RobbyEventScheduleManager>.instance.curVisitTurn > 0) MonoSingleton<RobbyEventScheduleManager>.instance.DeactiveNPC_AndIcon();
    }

    public void ActiveAll()
    {
        for (int i = 0; i < objectList.Count; i++) objectList[i].GetComponent<ItemObject>().Activate();
        for (int i = 0; i < objectBtnList.Count; i++) TweenAlpha.Begin(objectBtnList[i], 1f, 1f, 0f);
        if (MonoSingleton<RobbyEventScheduleManager>.instance.curVisitTurn > 0) MonoSingleton<RobbyEventScheduleManager>.instance.ActiveNPC_AndIcon();
    }
}
