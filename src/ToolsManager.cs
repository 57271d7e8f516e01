/*
 * Places tools on numbered base slots, tracks them by the button index they were built from, and
 * keeps the tool menu buttons and the saved XML in step. Make and LoadTools both go through
 * MakeTool. It hides the slot's placeholder base and parents the prefab chosen by tool type under
 * that slot's root. Lookups search objCurrentToolList by clickedToolBtnIndex. Operations that
 * change growth or planting update that slot's menu button with the turns left in planted slot 0.
 * Growing, resetting and removing then call SaveTools, which writes every live tool's data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ToolsManager : MonoBehaviour
{
    public static ToolsManager instance;
    public GameObject objToolsRoot;
    /// <summary>
    /// Prefabs indexed by the integer value of TOOL_TYPE.
    /// </summary>
    public GameObject[] pfArr;
    /// <summary>
    /// Placeholder bases, one per slot. A base is hidden while a tool occupies that slot.
    /// </summary>
    public GameObject[] objBaseArr;
    public Transform[] tfBaseRootArr;
    /// <summary>
    /// Holds at most one tool per clickedToolBtnIndex, because MakeTool refuses an index that is
    /// already taken.
    /// </summary>
    private List<GameObject> objCurrentToolList = new List<GameObject>();

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        List<Vector3> list = new List<Vector3>();
        // Base world positions are passed in array order, so list position i is base i.
        for (int i = 0; i < objBaseArr.Length; i++) list.Add(objBaseArr[i].transform.position);
        ToolMenuPanalManager.instance.RepositionBtns(list);
    }

    public void SetActive(bool value)
    {
        objToolsRoot.SetActive(value);
    }

    public void ResetPlantedData()
    {
        for (int i = 0; i < objCurrentToolList.Count; i++)
        {
            objCurrentToolList[i].GetComponent<Tool>().Reset(0);
            // Beehives show their maximum growth turn after a reset. Every other tool clears its
            // turn display with -1.
            if (objCurrentToolList[i].GetComponent<Tool>().curToolData.toolType != TOOL_TYPE.BEEHIVE)
                ToolMenuPanalManager.instance.objToolBtnArr[objCurrentToolList[i].GetComponent<Tool>().curToolData.clickedToolBtnIndex].GetComponent<ToolBtn>().UpdateTurn(-1, false);
            else
                ToolMenuPanalManager.instance.objToolBtnArr[objCurrentToolList[i].GetComponent<Tool>().curToolData.clickedToolBtnIndex].GetComponent<ToolBtn>().UpdateTurn(ToolData.MaxGrowthTurn[(int)TOOL_TYPE.BEEHIVE], true);
        }
        SaveTools();
    }

    public void Reset()
    {
        // Destroy is deferred to the end of the frame. The list is cleared straight away so later
        // lookups ignore these tools.
        foreach (GameObject obj in objCurrentToolList) Destroy(obj);
        for (int i = 0; i < objBaseArr.Length; i++) objBaseArr[i].SetActive(true);
        objCurrentToolList.Clear();
        SaveTools();
    }

    public void TestReset()
    {
        foreach (GameObject obj in objCurrentToolList) Destroy(obj);
        for (int i = 0; i < objBaseArr.Length; i++) objBaseArr[i].SetActive(true);
        objCurrentToolList.Clear();
        SaveTools();
    }

    private GameObject GetObject(ToolData toolData)
    {
        // Returns null when no tool has this index.
        return objCurrentToolList.Find(value => { return value.GetComponent<Tool>().curToolData.clickedToolBtnIndex == toolData.clickedToolBtnIndex; });
    }

    public ToolData GetToolData(int index)
    {
        GameObject tObj = objCurrentToolList.Find(value => { return value.GetComponent<Tool>().curToolData.clickedToolBtnIndex == index; });
        // The index must have a tool, or tObj is null.
        return tObj.GetComponent<Tool>().curToolData;
    }

    public GameObject GetBtnObject(int index)
    {
        return objCurrentToolList.Find(value => { return value.GetComponent<Tool>().curToolData.clickedToolBtnIndex == index; });
    }

    public void Make(TOOL_TYPE toolType, int clickedToolBtnIndex)
    {
        ToolData toolData = null;
        switch (toolType)
        {
            case TOOL_TYPE.BEEHIVE:
                toolData = new ToolData(toolType, clickedToolBtnIndex, ITEM_INDEX.HONEY);
                LocalData.instance.SaveBeehiveMadeCount();
                break;
            case TOOL_TYPE.TRAP:
                toolData = new ToolData(toolType, clickedToolBtnIndex, ITEM_INDEX.NONE);
                LocalData.instance.SaveTrapMadeCount();
                break;
            case TOOL_TYPE.DRYING_RACK:
                toolData = new ToolData(toolType, clickedToolBtnIndex, ITEM_INDEX.NONE);
                LocalData.instance.SaveDryingLackMadeCount();
                break;
            case TOOL_TYPE.FARM:
                toolData = new ToolData(toolType, clickedToolBtnIndex, ITEM_INDEX.NONE);
                LocalData.instance.SaveFarmMadeCount();
                break;
        }
        // MakeTool returns null when the slot is already taken.
        GameObject obj = MakeTool(toolData);
        if (toolType == TOOL_TYPE.BEEHIVE)
        {
            // Beehives are looked up again rather than using MakeTool's return value, so the
            // button still gets the slot-0 turn count if the hive already existed.
            obj = GetObject(toolData);
            ToolMenuPanalManager.instance.objToolBtnArr[obj.GetComponent<Tool>().curToolData.clickedToolBtnIndex].GetComponent<ToolBtn>().UpdateTurn(obj.GetComponent<Tool>().curToolData.plantedDataList[0].remainGrowthTurn, true);
        }
    }

    private GameObject MakeTool(ToolData toolData)
    {
        if (GetObject(toolData) != null)
        {
            return null;
        }

        GameObject obj = Instantiate(pfArr[(int)toolData.toolType]);
        obj.GetComponent<Tool>().Make(toolData);
        // The slot's placeholder base is hidden while the tool occupies it.
        objBaseArr[toolData.clickedToolBtnIndex].SetActive(false);
        // Keeps the prefab's own height and takes only x and z from the slot root. The position is
        // set in world space after parenting.
        float y = obj.transform.position.y;
        obj.transform.parent = tfBaseRootArr[toolData.clickedToolBtnIndex].transform;
        Vector3 pos = tfBaseRootArr[toolData.clickedToolBtnIndex].transform.position;
        pos.y = y;
        obj.transform.position = pos;
        objCurrentToolList.Add(obj);
        return obj;
    }

    public HarvestData TakeCrops(ToolData toolData)
    {
        GameObject obj = GetObject(toolData);
        // Harvest reads slot 0 before Reset clears it.
        HarvestData harvestData = obj.GetComponent<Tool>().Harvest(0);
        obj.GetComponent<Tool>().Reset(0);
        return harvestData;
    }

    public void RemoveItem(ToolData toolData)
    {
        GameObject obj = GetObject(toolData);
        ToolMenuPanalManager.instance.objToolBtnArr[obj.GetComponent<Tool>().curToolData.clickedToolBtnIndex].GetComponent<ToolBtn>().UpdateTurn(-1, false);
        obj.GetComponent<Tool>().RemoveItem();
    }

    public HarvestData GetPredicateCrop(ToolData toolData)
    {
        GameObject obj = GetObject(toolData);
        return obj.GetComponent<Tool>().GetPredicate(0);
    }

    public HarvestData PredicateCrops(ToolData toolData)
    {
        GameObject obj = GetObject(toolData);
        return obj.GetComponent<Tool>().Predicate(0);
    }

    public void RemoveTool(int index)
    {
        GameObject tObj = objCurrentToolList.Find(value => { return value.GetComponent<Tool>().curToolData.clickedToolBtnIndex == index; });
        // An index with no tool is ignored.
        if (tObj == null) return;
        ToolMenuPanalManager.instance.objToolBtnArr[tObj.GetComponent<Tool>().curToolData.clickedToolBtnIndex].GetComponent<ToolBtn>().UpdateTurn(-1, false);
        objCurrentToolList.Remove(tObj);
        objBaseArr[index].SetActive(true);
        Destroy(tObj);
    }

    public void GrowTools()
    {
        foreach (GameObject obj in objCurrentToolList)
        {
            // Each tool advances a turn, and its button shows the turns left in planted slot 0.
            // Everything is saved once after the loop.
            obj.GetComponent<Tool>().Grow();
            ToolMenuPanalManager.instance.objToolBtnArr[obj.GetComponent<Tool>().curToolData.clickedToolBtnIndex].GetComponent<ToolBtn>().UpdateTurn(obj.GetComponent<Tool>().curToolData.plantedDataList[0].remainGrowthTurn, true);
        }
        instance.SaveTools();
    }

    private void UpgradeTools()
    {
        foreach (GameObject obj in objCurrentToolList)
        {
            obj.GetComponent<Tool>().Upgrade();
        }
    }

    public void UpgradeTool(int index)
    {
        GameObject obj = objCurrentToolList.Find(value => { return value.GetComponent<Tool>().curToolData.clickedToolBtnIndex == index; });
        obj.GetComponent<Tool>().Upgrade();
    }

    public void SetUpTool(ToolData toolData, int slot = 0)
    {
        GameObject obj = GetObject(toolData);
        // Plants the given slot, but the button always shows slot 0's remaining turns.
        obj.GetComponent<Tool>().SetUp(toolData.plantedDataList[slot].plantedItemIndex, slot);
        int index = toolData.clickedToolBtnIndex;
        int turn = toolData.plantedDataList[0].remainGrowthTurn;
        ToolMenuPanalManager.instance.objToolBtnArr[index].GetComponent<ToolBtn>().UpdateTurn(turn, true);
    }

    public void SaveTools()
    {
        List<ToolData> list = new List<ToolData>();
        for (int i = 0; i < objCurrentToolList.Count; i++)
        {
            list.Add(objCurrentToolList[i].GetComponent<Tool>().curToolData);
        }
        // Tool data is handed over in list order, which is placement order.
        XmlDataLoader.instance.SaveCurrentToolsXml(list);
    }

    public void LoadTools()
    {
        List<ToolData> list = XmlDataLoader.instance.LoadCurrentToolsXml();
        GameObject obj = null;
        foreach (ToolData data in list)
        {
            // Expects empty slots and no repeated index in the saved list. Otherwise MakeTool
            // returns null.
            obj = MakeTool(data);
            obj.GetComponent<Tool>().Load();
            ToolMenuPanalManager.instance.UpdateToolBtn(data.clickedToolBtnIndex, data.toolType, true);
            int index = obj.GetComponent<Tool>().curToolData.clickedToolBtnIndex;
            int turn = obj.GetComponent<Tool>().curToolData.plantedDataList[0].remainGrowthTurn;
            ToolMenuPanalManager.instance.objToolBtnArr[index].GetComponent<ToolBtn>().UpdateTurn(turn, true);
        }
    }

    public void ShowGrownUp()
    {
        objCurrentToolList.ForEach(value => { value.GetComponent<Tool>().Show(); });
    }

    public void Print()
    {
        objCurrentToolList.ForEach(value => { value.GetComponent<Tool>().curToolData.Print(); });
    }

    public bool CheckThereIsFullTool()
    {
        bool thereIsFullTool = false;
        objCurrentToolList.ForEach(value =>
        {
            if (value.GetComponent<Tool>().curToolData != null)
            {
                // True if any tool's planted slot 0 has zero turns left. Tools with no data are
                // skipped.
                if (value.GetComponent<Tool>().curToolData.plantedDataList[0].remainGrowthTurn == 0) thereIsFullTool = true;
            }
        });
        return thereIsFullTool;
    }
}
