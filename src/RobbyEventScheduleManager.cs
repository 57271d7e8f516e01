/*
 * Decides at random whether a trading NPC visits, and counts how long the visit lasts in schedule
 * updates. UpdateSchedule restarts a short delayed coroutine that rebuilds the list of trade-able
 * NPCs, may pick a visitor with a 25 percent chance, counts curVisitTurn down and saves NPC data.
 * The visitor UI, NPC object and trade button are shown or hidden to match. Start rebuilds them
 * when loaded data shows a visit still running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RobbyEventScheduleManager : MonoSingleton<RobbyEventScheduleManager>
{
    public GameObject[] objNPC_List;

    public ItemObject[] ioNPC_List;

    public GameObject objVisiterUI;

    public NPC_TradeBtn tradeBtn;

    /// <summary>
    /// The roll succeeds when Random.Range(0, 100), which yields 0 to 99, is below 25, so 25 of the
    /// 100 values start a visit.
    /// </summary>
    const int visitProbability = 25;

    /// <summary>
    /// A visit sets curVisitTurn to 8 and the same update lowers it to 7, so counting the arrival
    /// the visitor UI is hidden on the eighth update.
    /// </summary>
    const int maxVisitTurn = 8;

    [HideInInspector] public int curVisitTurn;

    [HideInInspector] public NPC_INDEX currentNPC;

    IEnumerator corUpdateSchedule = null;
    List<int> ableNPC_List = new List<int>();

    int one;
    int two;
    int three;
    
    #region Basic
    public override void Init()
    {
        base.Init();
        Reset();
    }

    void Start()
    {
        LocalData.instance.LoadNPC_Data();

        // A non-zero count after LoadNPC_Data means a visit is still in progress, so the visitor
        // UI, NPC and trade button are brought back.
        if (curVisitTurn != 0)
        {
            objVisiterUI.SetActive(true);
            MonoSingleton<VisiterUI>.instance.ConfirmIcon();
            MonoSingleton<VisiterUI>.instance.SetNPC(currentNPC);
            ActiveNPC_AndIcon();
            TradePanalManager.instance.npcIndex = currentNPC;
            tradeBtn.gameObject.SetActive(true);
        }
    }

    public void Reset()
    {
        objVisiterUI.SetActive(false);
        tradeBtn.ImmediatelyDeactivate();
        currentNPC = NPC_INDEX.NONE;
        curVisitTurn = 0;

        for (int idx = 0; idx < objNPC_List.Length; ++idx) 
        { 
            objNPC_List[idx].SetActive(false);
        }
    }

    private void Save() 
    {
        LocalData.instance.SaveNPC_Data();
    }
    #endregion

    #region Schedule
    /// <summary>
    /// Stops any pending run before starting a new one, so rapid calls collapse into a single
    /// update 0.2 seconds after the last call.
    /// </summary>
    public void UpdateSchedule()
    {
        if(corUpdateSchedule != null)
        {
            StopCoroutine(corUpdateSchedule);
        }

        corUpdateSchedule = CorUpdateSchedule();
        StartCoroutine(corUpdateSchedule);
    }

    IEnumerator CorUpdateSchedule()
    {
        yield return new WaitForSeconds(0.2f);
        UpdateNPC_Schedule();
    }

    void UpdateNPC_Schedule()
    {
        // Visit Probaility
        int visitRand = UnityEngine.Random.Range(0, 100);

        // Current Able Npc
        ableNPC_List.Clear();
        // ableNPC_List stores positions in the NPC_BITMASK value array, not bit values, for each
        // flag set in bitmaskByNPC_TradeAble.
        NPC_BITMASK[] arrNPC = (NPC_BITMASK[])System.Enum.GetValues(typeof(NPC_BITMASK));
        for (int idx = 0; idx < arrNPC.Length; ++idx)
        {
            if (SharedFunc.BitmaskExists<NPC_BITMASK>(LocalData.bitmaskByNPC_TradeAble, arrNPC[idx]))
            {
                ableNPC_List.Add(idx);
            }
        }

        List<int> activedNPC_IndexList = LocalData.instance.GetActivedNPC_IndexList_ToBitmask();
        for (int idx = 0; idx < activedNPC_IndexList.Count; ++idx )
        {
            // A count of -1 for an active NPC is raised to 0 before any visit check reads it.
            if (LocalData.NPC_visitAbleCount[activedNPC_IndexList[idx]] == -1)
            {
                LocalData.NPC_visitAbleCount[activedNPC_IndexList[idx]] = 0;
            }
        }

        LocalData.instance.PrintNPC_VisitAbleCount();

        // Choose NPC
        // -> RND -> Set currentNPC one in able NPC list 
        if (curVisitTurn == 0 && visitProbability > visitRand)
        {
            // Runs only when no visit is active and the roll succeeds. With no trade-able NPC it
            // leaves at once, and with exactly one it takes that one. Otherwise it keeps drawing
            // from the active NPC list until CheckNPC_VisitAbleCount accepts one.
            while (true)
            {
                int rand = Random.Range(0,activedNPC_IndexList.Count);
                if(ableNPC_List.Count == 0) { break; }
                NPC_INDEX randNPC = (NPC_INDEX)activedNPC_IndexList[rand];
                if(ableNPC_List.Count == 1)
                {
                    currentNPC = (NPC_INDEX)ableNPC_List[0];
                    break;
                }
                else
                {
                    if(LocalData.instance.CheckNPC_VisitAbleCount((int)randNPC))
                    {
                        currentNPC = randNPC;
                        break;
                    }
                }
            }

            // The visit starts only if the chosen NPC's integer value appears in ableNPC_List,
            // which holds NPC_BITMASK positions, so the two enums must line up.
            if (ableNPC_List.Exists(npcIndex => npcIndex == (int)currentNPC))
            {
                MonoSingleton<VisiterUI>.instance.gameObject.SetActive(true);
                MonoSingleton<VisiterUI>.instance.SetNPC(currentNPC);
                TradePanalManager.instance.npcIndex = currentNPC;

                if (ShareInternalDataManager.instance.gameState == GAME_STATE.ROBBY) // Robby Scene
                {
                    ActiveNPC_AndIcon();
                }
                else if (ShareInternalDataManager.instance.gameState == GAME_STATE.IN_GAME) // Minigame Scene
                {
                    objVisiterUI.SetActive(true);
                }
                curVisitTurn = maxVisitTurn;

                objVisiterUI.SetActive(true);
            }
        }
        
        if (curVisitTurn > 0)
        {
            --curVisitTurn;
            if (curVisitTurn == 0)
            {
                objVisiterUI.SetActive(false);
                if (ShareInternalDataManager.instance.gameState == GAME_STATE.ROBBY) // Robby Scene
                {
                    DeactiveNPC_AndIcon();
                    // currentNPC is cleared only in the camp. Elsewhere it keeps the last
                    // visitor after the UI is hidden.
                    currentNPC = NPC_INDEX.NONE;
                }
            }
        }
        // Saved after every update, whether or not a visit changed.
        Save();
    }

    /// <summary>
    /// currentNPC minus one indexes ioNPC_List, so slot 0 belongs to the NPC_INDEX value 1; this
    /// method and ActiveNPC_AndIcon both need an actual NPC selected.
    /// </summary>
    public void DeactiveNPC_AndIcon()
    {
        int NPC_Index = (int)currentNPC - 1;
        ioNPC_List[NPC_Index].Deactivate();
        tradeBtn.gameObject.SetActive(true);
        tradeBtn.Deactivate();
    }

    public void ActiveNPC_AndIcon()
    {
        int NPC_Index = (int)currentNPC - 1;
        ioNPC_List[NPC_Index].Activate();
        tradeBtn.gameObject.SetActive(true);
        tradeBtn.Activate();
    }
    #endregion

    /// <summary>
    /// Returns null when no visitor is set, and otherwise uses the same minus-one mapping as the
    /// activate and deactivate methods.
    /// </summary>
    public ItemObject GetCurrentNPC_ItemObject()
    {
        if(currentNPC==NPC_INDEX.NONE)
        {
            return null;
        }
        else
        {
            return ioNPC_List[(int)currentNPC - 1];
        }
    }
}
