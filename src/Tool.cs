using UnityEngine;

/// <summary>
/// A farm tool placed on a base slot (beehive, trap, drying rack, farm plot); ToolsManager makes
/// one from pfArr per slot. curToolData is the saved state. Each round a set slot grows by one
/// turn; at 0 it is ready, and its harvest is fixed beforehand (Predicate) so the menu can show
/// what it will give.
/// </summary>
public class Tool : MonoBehaviour
{
    [HideInInspector]
    public ToolData curToolData = null;

    /// <summary>
    /// Model per tier; a tier past the last keeps the last.
    /// </summary>
    public GameObject[] objTierArr;
    /// <summary>
    /// Shown while something is set in the tool (crops, bait, meat).
    /// </summary>
    public GameObject objPlanted;
    /// <summary>
    /// Shown when a slot is ready to take.
    /// </summary>
    public GameObject objGrownUp;

    /// <summary>
    /// A new tool (from ToolData's constructor: the beehive starts growing honey, the others are
    /// empty) or a loaded one.
    /// </summary>
    public void Make(ToolData toolData)
    {
        curToolData = toolData;

        for (int i = 0; i < curToolData.plantedDataList.Count; i++)
        {
            curToolData.plantedDataList[i].slot = i;
        }

        Show();
    }

    /// <summary>
    /// Called after Make for a tool read from the save. A set slot whose harvest was not saved
    /// gets it rolled again, since the menu shows a ready trap's catch.
    /// </summary>
    public void Load()
    {
        for (int i = 0; i < curToolData.plantedDataList.Count; i++)
        {
            PlantedData plantedData = curToolData.plantedDataList[i];
            if (plantedData.slotLock && plantedData.plantedItemIndex != ITEM_INDEX.NONE && plantedData.predicationData == null)
            {
                Predicate(i);
            }
        }

        Show();
    }

    /// <summary>
    /// One turn for every confirmed slot still growing.
    /// </summary>
    public void Grow()
    {
        curToolData.plantedDataList.ForEach(value => {
            if (value.slotLock && value.remainGrowthTurn > 0)
            {
                value.remainGrowthTurn--;
            }
        });

        Show();
    }

    /// <summary>
    /// Confirms what was chosen for the slot; it grows from the full time of this tool.
    /// </summary>
    public void SetUp(ITEM_INDEX itemIndex, int slot)
    {
        PlantedData plantedData = curToolData.plantedDataList[slot];
        plantedData.plantedItemIndex = itemIndex;
        plantedData.remainGrowthTurn = ToolData.MaxGrowthTurn[(int)curToolData.toolType];
        plantedData.slotLock = true;
        plantedData.predicationData = null;

        Show();
    }

    /// <summary>
    /// Rolls and keeps what the slot will give.
    /// </summary>
    public HarvestData Predicate(int slot)
    {
        PlantedData plantedData = curToolData.plantedDataList[slot];
        plantedData.predicationData = MakeHarvest(plantedData.plantedItemIndex);
        return plantedData.predicationData;
    }

    /// <summary>
    /// What the slot will give, rolled now if it was not yet.
    /// </summary>
    public HarvestData GetPredicate(int slot)
    {
        PlantedData plantedData = curToolData.plantedDataList[slot];

        if (plantedData.predicationData == null)
        {
            return Predicate(slot);
        }

        return plantedData.predicationData;
    }

    /// <summary>
    /// The slot's harvest; ToolsManager then resets the slot.
    /// </summary>
    public HarvestData Harvest(int slot)
    {
        return GetPredicate(slot);
    }

    /// <summary>
    /// Empties the slot. The beehive refills itself and starts a new honey cycle.
    /// </summary>
    public void Reset(int slot)
    {
        PlantedData plantedData = curToolData.plantedDataList[slot];
        plantedData.Reset();

        if (curToolData.toolType == TOOL_TYPE.BEEHIVE)
        {
            plantedData.plantedItemIndex = ITEM_INDEX.HONEY;
            plantedData.remainGrowthTurn = ToolData.MaxGrowthTurn[(int)TOOL_TYPE.BEEHIVE];
            plantedData.slotLock = true;
        }

        Show();
    }

    /// <summary>
    /// The menu has already cleared the slot's data; only the look follows.
    /// </summary>
    public void RemoveItem()
    {
        Show();
    }

    public void Upgrade()
    {
        curToolData.tier++;
        Show();
    }

    /// <summary>
    /// Model of the tier, what is set in it and whether it is ready.
    /// </summary>
    public void Show()
    {
        if (curToolData == null)
        {
            return;
        }

        for (int i = 0; i < objTierArr.Length; i++)
        {
            objTierArr[i].SetActive(i == System.Math.Min(curToolData.tier, objTierArr.Length - 1));
        }

        bool planted = false;
        bool ready = false;

        curToolData.plantedDataList.ForEach(value => {
            if (value.slotLock && value.plantedItemIndex != ITEM_INDEX.NONE)
            {
                planted = true;
                if (value.remainGrowthTurn == 0)
                {
                    ready = true;
                }
            }
        });

        if (objPlanted != null)
        {
            objPlanted.SetActive(planted);
        }

        if (objGrownUp != null)
        {
            objGrownUp.SetActive(ready);
        }
    }

    /// <summary>
    /// Yields, one more per tier: beehive 1-2 honey; farm 3-4 of the two seeds planted; trap
    /// catches a rat or a blue or red bird (one); drying rack turns the meat into its jerky.
    /// </summary>
    private HarvestData MakeHarvest(ITEM_INDEX plantedItemIndex)
    {
        int tier = curToolData.tier;

        switch (curToolData.toolType)
        {
            case TOOL_TYPE.BEEHIVE:
                return new HarvestData(ITEM_INDEX.HONEY, Random.Range(1, 3) + tier);

            case TOOL_TYPE.FARM:
                return new HarvestData(plantedItemIndex, Random.Range(3, 5) + tier);

            case TOOL_TYPE.TRAP:
                ITEM_INDEX[] catchArr = new ITEM_INDEX[] { ITEM_INDEX.RAT, ITEM_INDEX.BLUE_BIRD, ITEM_INDEX.RED_BIRD };
                return new HarvestData(catchArr[Random.Range(0, catchArr.Length)], 1 + tier / 2);

            case TOOL_TYPE.DRYING_RACK:
                ITEM_INDEX jerky = ITEM_INDEX.SMALL_JERKY;
                switch (plantedItemIndex)
                {
                    case ITEM_INDEX.MEAT:
                        jerky = ITEM_INDEX.JERKY;
                        break;
                    case ITEM_INDEX.MONSTER_MEAT:
                        jerky = ITEM_INDEX.MONSTER_JERKY;
                        break;
                }
                return new HarvestData(jerky, 1 + tier);
        }

        return new HarvestData(ITEM_INDEX.NONE, 0);
    }
}
