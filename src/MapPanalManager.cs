using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// World map. Each of the six areas keeps its own route of the next rounds (battle or not); the
/// area entered takes its route into curMapRoundStateList and gives it back when left. Areas
/// after the forest stay locked until four map pieces of them are found.
/// </summary>
public class MapPanalManager : DefaultPanal
{
    public static MapPanalManager instance;

    // wasteland, swamp, cave, ruins, roland (LocalData.mapPiecesCount order)
    public GameObject[] objLockArr;
    public UILabel[] lbPiecesArr;

    public GameObject objBossGuide;
    public UISprite spBossIcon;

    /// <summary>
    /// The round being played first, then the rounds the route guide shows after it.
    /// </summary>
    [HideInInspector]
    public List<MAP_ROUND_STATE> curMapRoundStateList = new List<MAP_ROUND_STATE>();

    // forest, wasteland, swamp, cave, ruins, roland
    private List<MAP_ROUND_STATE>[] mapRoundStateListArr = new List<MAP_ROUND_STATE>[6];

    private const int roundCount = 3;
    private const int piecesToOpen = 4;

    private int bossIndex = -1;

    private readonly string[] bossIconArr = new string[] { "boss_bear", "boss_behemoth", "boss_hydra", "boss_golem", "boss_ogre", "boss_cursed_roland_knight" };

    public override void Awake()
    {
        instance = this;

        base.Awake();

        MakeAllMapsRound();
    }

    public override void In()
    {
        base.In();

        GoToForestBtn.instance.SetFocus(false);
        GoToWastelandBtn.instance.SetFocus(false);
        GoToSwampBtn.instance.SetFocus(false);
        GoToCaveBtn.instance.SetFocus(false);
        GoToRuinsBtn.instance.SetFocus(false);
        GoToRolandBtn.instance.SetFocus(false);

        UpdateMapLockPieces();
        UpdateBossGuide();

        MonoSingleton<GemDepthController>.instance.SetMinDepth();
    }

    public override void Out()
    {
        base.Out();

        MonoSingleton<GemDepthController>.instance.SetMaxDepth();
    }

    /// <summary>
    /// New routes for every area and no boss mark; locks follow the saved map pieces.
    /// </summary>
    public void Reset()
    {
        MakeAllMapsRound();
        curMapRoundStateList.Clear();
        bossIndex = -1;
        UpdateBossGuide();
        UpdateMapLockPieces();
    }

    /// <summary>
    /// A locked area's button takes no clicks; its lock (a LockBtn) answers instead.
    /// </summary>
    public void UpdateMapLockPieces()
    {
        GoToBaseBtn[] btnArr = new GoToBaseBtn[] { GoToWastelandBtn.instance, GoToSwampBtn.instance, GoToCaveBtn.instance, GoToRuinsBtn.instance, GoToRolandBtn.instance };

        for (int i = 0; i < objLockArr.Length; i++)
        {
            int count = LocalData.mapPiecesCount[i];
            if (count > piecesToOpen)
            {
                count = piecesToOpen;
            }

            bool locked = count < piecesToOpen;
            objLockArr[i].SetActive(locked);
            lbPiecesArr[i].text = count.ToString() + "/" + piecesToOpen.ToString();

            Collider coll = btnArr[i].GetComponent<Collider>();
            if (coll != null)
            {
                coll.enabled = !locked;
            }
        }
    }

    /// <summary>
    /// index is the boss's map minus one: 0 forest … 5 roland.
    /// </summary>
    public void SetBoss(int index)
    {
        bossIndex = index;
        UpdateBossGuide();
    }

    /// <summary>
    /// The boss is gone, so its mark leaves the map.
    /// </summary>
    public void InitBossGuide()
    {
        bossIndex = -1;
        UpdateBossGuide();
    }

    void UpdateBossGuide()
    {
        bool able = bossIndex >= 0 && bossIndex < bossIconArr.Length;

        objBossGuide.SetActive(able);
        if (able)
        {
            spBossIcon.spriteName = bossIconArr[bossIndex];
        }
    }

    public void SetCurrentMapRound(MAP_STATE mapState)
    {
        int index = (int)mapState - 1;

        curMapRoundStateList.Clear();
        if (index >= 0 && index < mapRoundStateListArr.Length)
        {
            curMapRoundStateList.AddRange(mapRoundStateListArr[index]);
        }
        else
        {
            FillRound(curMapRoundStateList);
        }
    }

    /// <summary>
    /// Keeps the route of the area being left, so the next visit goes on from it.
    /// </summary>
    public void UpdateMapRoundByCurrentMap(MAP_STATE mapState)
    {
        int index = (int)mapState - 1;

        if (index < 0 || index >= mapRoundStateListArr.Length || curMapRoundStateList.Count == 0)
        {
            return;
        }

        mapRoundStateListArr[index].Clear();
        mapRoundStateListArr[index].AddRange(curMapRoundStateList);
    }

    public MAP_ROUND_STATE GetNextRound()
    {
        return curMapRoundStateList[0];
    }

    /// <summary>
    /// Drops the round just reached and appends a new one at the end of the route, returning it.
    /// </summary>
    public MAP_ROUND_STATE MakeNextMapRound()
    {
        curMapRoundStateList.RemoveAt(0);

        MAP_ROUND_STATE next = MakeRound(curMapRoundStateList);
        curMapRoundStateList.Add(next);

        return next;
    }

    /// <summary>
    /// Time passes in every area while the player sleeps in camp.
    /// </summary>
    public void ShiftMapsRound()
    {
        for (int i = 0; i < mapRoundStateListArr.Length; i++)
        {
            mapRoundStateListArr[i].RemoveAt(0);
            mapRoundStateListArr[i].Add(MakeRound(mapRoundStateListArr[i]));
        }
    }

    void MakeAllMapsRound()
    {
        for (int i = 0; i < mapRoundStateListArr.Length; i++)
        {
            mapRoundStateListArr[i] = new List<MAP_ROUND_STATE>();
            FillRound(mapRoundStateListArr[i]);
        }
    }

    void FillRound(List<MAP_ROUND_STATE> list)
    {
        while (list.Count < roundCount)
        {
            list.Add(MakeRound(list));
        }
    }

    /// <summary>
    /// Half the rounds are fights, but a fight is never followed by another one.
    /// </summary>
    MAP_ROUND_STATE MakeRound(List<MAP_ROUND_STATE> list)
    {
        if (list.Count > 0 && list[list.Count - 1] == MAP_ROUND_STATE.BATTLE)
        {
            return MAP_ROUND_STATE.NO_BATTLE;
        }

        return Random.Range(0, 2) == 0 ? MAP_ROUND_STATE.BATTLE : MAP_ROUND_STATE.NO_BATTLE;
    }
}
