/*
 * Holds the game's live state in static fields and moves it to and from PlayerPrefs, handing buffs
 * and equipment to XmlDataLoader and tools to ToolsManager. Awake fills the attribute table and
 * the experience thresholds; Start then runs LoadAll, whose loaders mostly seed a missing key with
 * a default before copying stored values into the statics. SaveAll writes the statics back, and
 * the two ResetAll overloads rebuild a fresh run before calling SaveAll. Turn counters for raids,
 * map pieces, NPC events, log events and wetness are advanced by Update methods that persist each
 * change at once. The remaining methods convert between item, monster and character enums, names,
 * categories, equipment slots and outline colours.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Unity component whose Awake publishes it through instance. Nearly all of its state lives in
/// static fields, so that state outlives this component, and the instance methods operate on those
/// statics and on PlayerPrefs.
/// </summary>
public class LocalData : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake. UpdateNextEventCount calls SaveEventDataRemainTurn through this field
    /// rather than through this, so the field must point at a live component before that call.
    /// </summary>
    public static LocalData instance;
    #region etc
    /// <summary>
    /// Definition tables looked up by index or name. Nothing in this class adds to them, yet
    /// LoadAll indexes seasonDataList, seasonTimeDataList, foodDataList and myCharacterDataList, so
    /// those lists must already hold their entries when Start runs.
    /// </summary>
    public static List<MonsterData> monsterDataList = new List<MonsterData>();
    public static List<BuffData> buffDataList = new List<BuffData>();
    public static List<BackpackUpgradeData> backpackUpgradeDataList = new List<BackpackUpgradeData>();
    public static List<FoodData> foodDataList = new List<FoodData>();
    public static List<EquipmentData> equipmentDataList = new List<EquipmentData>();
    public static List<CookBlueprintData> cookBlueprintDataList = new List<CookBlueprintData>();
    public static List<MaterialBlueprintData> materialBlueprintDataList = new List<MaterialBlueprintData>();
    public static List<EquipmentBlueprintData> equipmentBlueprintDataList = new List<EquipmentBlueprintData>();
    public static List<WorkbenchUpgradeData> workbenchUpgradeDataList = new List<WorkbenchUpgradeData>();
    public static List<CookingPotUpgradeData> cookingPotUpgradeDataList = new List<CookingPotUpgradeData>();
    public static List<SeasonData> seasonDataList = new List<SeasonData>();
    public static List<SeasonTimeData> seasonTimeDataList = new List<SeasonTimeData>();
    public static List<MonsterLootingData> monsterLootingDataList = new List<MonsterLootingData>();
    /// <summary>
    /// Per-map groups of box looting weights. CalculateItemLooting totals each group's ITEM entries
    /// into one ItemLootingMaxData per map and adds every other entry to the shared
    /// monsterLootingMax.
    /// </summary>
    public static List<BoxLootingByMap> boxLootingDataListOnlyForItems = new List<BoxLootingByMap>();
    /// <summary>
    /// Flat list filtered by category in CalulateMonsterLooting. Only MONSTER, NIGHT_MONSTER and
    /// the six per-map monster categories are counted there.
    /// </summary>
    public static List<BoxLootingData> boxLootingDataListOnlyForMonsters = new List<BoxLootingData>();
    /// <summary>
    /// Character templates indexed by (int)CHARACTER_INDEX, so their order has to match the enum.
    /// Entry 0 supplies the defaults that LoadCharacter uses for missing keys and that
    /// ResetCharacter writes. Each entry's curExp is overwritten from its _EXP key in
    /// LoadPlatformData.
    /// </summary>
    public static List<MyCharacterData> myCharacterDataList = new List<MyCharacterData>();
    public static List<NPC_Data> npcDataList = new List<NPC_Data>();
    public static List<ConversationEventData> conversationEventDataList = new List<ConversationEventData>();
    public static List<ToolUpgradeData> toolUpgradeDataList = new List<ToolUpgradeData>();

    /// <summary>
    /// Live run state. The load and reset methods assign fields on curSeasonData and
    /// curMyCharacterData instead of replacing the objects, so any other holder of these references
    /// sees the new values.
    /// </summary>
    public static SeasonData curSeasonData = new SeasonData();
    public static MyCharacterData curMyCharacterData = new MyCharacterData();
    /// <summary>
    /// Inventory counts keyed by the lowercase names in itemNameArr. The item methods build keys
    /// with ITEM_INDEX.ToString().ToLower(), so an enum name must lower-case to one of those
    /// strings, or the dictionary indexer throws KeyNotFoundException.
    /// </summary>
    public static Dictionary<string, int> curItemsDic = new Dictionary<string, int>();
    public static List<EquipmentData> curEquipmentItemList = new List<EquipmentData>();
    /// <summary>
    /// Equipped item per slot. ResetEquipmentItem nulls all five, and FindSlotNumber decides which
    /// slot a given equipment name belongs to.
    /// </summary>
    public static EquipmentData HeadSlot = null;
    public static EquipmentData BodySlot = null;
    public static EquipmentData HandSlot = null;
    public static EquipmentData clothesSlot = null;
    public static EquipmentData activeSlot = null;
    /// <summary>
    /// Upgrade levels read in LoadPlatformData, written in SavePlatformData and set back to 0 by
    /// ResetAll(characterIndex).
    /// </summary>
    public static int curBackpackLevel = 0;
    public static int curCookingPotLevel = 0;
    public static int curWorkbenchLevel = 0;
    /// <summary>
    /// Remains NONE until LoadPlatformData casts the stored CharacterIndex.
    /// ResetAll(characterIndex) replaces it with the chosen character.
    /// </summary>
    public static CHARACTER_INDEX curCharacterIndex = CHARACTER_INDEX.NONE;
    /// <summary>
    /// Holds -1 until LoadPlatformData reads max_survival_day, which is seeded as 1.
    /// SaveSurvivalDay only ever raises it.
    /// </summary>
    public static int maxSurvivalDay = -1;
    /// <summary>
    /// -1 means no boss. ResetBossData and ResetAll(characterIndex) put both indices back to -1.
    /// </summary>
    public static int bossIndex = -1;
    public static int passBossIndex = -1;
    public static bool isFirst = true; // PlayerPrefs("is_first") == 0 -> true
    /// <summary>
    /// Stored inverted, like isFirst: an able_tutorial value of 0 reads as true. LoadPlatformData
    /// reloads it from prefs only while it is still true; once it is false in memory, it is written
    /// back as 1 instead, so prefs cannot switch it on again while the static stays false.
    /// </summary>
    public static bool ableTutorial = true;
    public static int curClothes = 0;
    /// <summary>
    /// campfireTime, jomtTurn and raidLevel are persisted only through SavePlatformData and read
    /// back in LoadPlatformData.
    /// </summary>
    public static int campfireTime = 0;
    public static int jomtTurn = 0;
    /// <summary>
    /// The DIAMOND item. The item methods route DIAMOND here instead of to curItemsDic. It is
    /// stored under the diamond key, seeded with 200 on first load and written only by SaveDiamond.
    /// </summary>
    public static int gems = 0;
    public static int raidLevel = 0;
    /// <summary>
    /// x is the turn countdown that UpdateRaid decrements, y is the countdown that becomes x when a
    /// raid fires, and z records the value x started from. The components are floats in memory and
    /// are cast to int when saved.
    /// </summary>
    public static Vector3 curRaidData;
    /// <summary>
    /// Active buffs. ResetBuffData clears the list and has XmlDataLoader save it empty;
    /// LoadBuffData reloads it through XmlDataLoader.
    /// </summary>
    public static List<BuffInfo> curBuffList = new List<BuffInfo>();
    public static bool soundAble = true;
    public static bool donated = false;
    public static int[] mapExploreCount = new int[6]; // forest, wasteland, swamp, cave, ruins, roland
    public static int[] mapPiecesCount = new int[5]; // wasteland, swamp, cave, ruins, roland
    /// <summary>
    /// Holds -1 until LoadPlatformData reads the stored countdowns. UpdateNextMapPiecesEventCount
    /// decrements a slot and rolls a new value of 5 to 7 when the slot reaches 0 or less.
    /// </summary>
    public static int[] nextMapPiecesEventCount = new int[]{-1, -1, -1, -1, -1};   // wasteland, swamp, cave, ruins, roland

    public static int[] logEventCount = new int[13];    // forest-1, wasteland-1, swamp-1, cave-1, ruins-1, roland-1, forest-2, wasteland-2, ruins-2, 식량획득, forest-3, roland-2, ruins-3
    /// <summary>
    /// Parallel to logEventCount and indexed by (int)LOG_EVENT_TYPE. This array gives the countdown
    /// each slot receives from ResetLogEvent, before that slot's first log event can fire.
    /// </summary>
    public static int[] logEventNextInitCount = new int[13]{3, 3, 3, 3, 3, 3, 1, 8, 1, 3, 1, 1, 1};
    /// <summary>
    /// Countdown restored after a slot fires in UpdateLogEventForAllMap. For slot 0 the first event
    /// comes after 3 checks and the next ones every 7 checks, until logEventCountMax stops the
    /// checks.
    /// </summary>
    public static int[] logEventNextIntervalCount = new int[13]{7, 7, 7, 7, 7, 7, 7, 18, 1, 10, 1, 1, 1};
    /// <summary>
    /// Live countdowns, loaded from the LOG_EVENT_&lt;type&gt;_NEXT_COUNT keys and saved on every
    /// decrement.
    /// </summary>
    public static int[] logEventNextCount = new int[13];
    /// <summary>
    /// Cap on each slot's logEventCount. UpdateLogEvent clamps to it, and CalculateNextLogEvent
    /// stops decrementing a slot once its count has reached it.
    /// </summary>
    public static int[] logEventCountMax = new int[13]{7, 4, 4, 6, 4, 5, 8, 3, 1, 20, 1, 1, 1};
    /// <summary>
    /// Countdown a slot gets back from RevertLogEvent. With a value of 2, the first check takes it
    /// to 1 and the second check fires it.
    /// </summary>
    public static int logEventRevertCount = 2;

    // NPC
    // -1 : object is off
    // 0 : visited = false
    // 1 : visited = true
    // 9 : NPC not used 
    public static int[] NPC_visitAbleCount = new int[]{9, -1, -1, -1, -1, 9};
    /// <summary>
    /// Template copied by ResetNPC_VisitAbleCount. The copy is a clone rather than a shared
    /// reference, so later writes through NPC_visitAbleCount never alter this template.
    /// </summary>
    public static int[] initNPC_visitAbleCount = new int[]{9, -1, -1, -1, -1, 9};
    /// <summary>
    /// IDs of NPC events whose countdown has run out. NowEvent adds an ID only if it is not already
    /// present, and ResetPlatformData clears the list.
    /// </summary>
    public static List<string> activedEventID_List = new List<string>();
    /// <summary>
    /// Trade flags, one bit per NPC_BITMASK value. The value is loaded in LoadPlatformData, written
    /// back only by SaveBitmaskByNPC_TradeAble and decoded into positions by
    /// GetActivedNPC_IndexList_ToBitmask.
    /// </summary>
    public static int bitmaskByNPC_TradeAble = 0;

    /// <summary>
    /// Set in LoadPlatformData from review_reward. WatchedAds stores 1 and clears this flag.
    /// </summary>
    public static bool bAbleReviewReward = true;

    //language Start
    public static SystemLanguage curLanguage = SystemLanguage.English;   // 기본언어 : English
    public static Dictionary<SystemLanguage, bool> ableLanguageDic = new Dictionary<SystemLanguage, bool>();
    /// <summary>
    /// Load_NPC_eventData reads the event texts from confirmPanalDic, so the required keys must be
    /// present before LoadAll runs.
    /// </summary>
    public static LanguagePack languagePack = new LanguagePack();
    //language End
    public static Hashtable attributeInfoHashTable = new Hashtable();

    // 플레이어 레벨링.
    public static List<int> expPointList = new List<int>();
    /// <summary>
    /// Number of thresholds Awake puts into expPointList; the loop there shows the values.
    /// </summary>
    public static int maxExpLevel = 49;

    // 신규 보스 생성 여부
    public static bool activateNewBoss = false;

    // 현재 이벤트
    public static EventData[] eventDataArr;

    /// <summary>
    /// Passed as the start-turn argument to every EventData built in Load_NPC_eventData.
    /// </summary>
    private static int npcEventStartCount = 2;

    // 젖은 정도
    public static int wetCount = 0;
    /// <summary>
    /// NONE turns UpdateWetCount into a no-op. Any other value is cast to int and used to index
    /// intervalOfWetFromRainForceArr, so its int value must lie within 0 to 2.
    /// </summary>
    public static RAIN_STATE currentRainForce = RAIN_STATE.NONE;
    public static int[] intervalOfWetFromRainForceArr = new int[3]{3, 6, 12};
    /// <summary>
    /// UpdateColdCount adds this to the same wetCount that rain raises, so cold and rain share one
    /// meter capped at 100.
    /// </summary>
    public static int intervalOfColdFromWinter = 8;

    // 설정
    public static int settingMaskValue = (int)SETTING_TOGGLE_TYPE.SOUND;

    /// <summary>
    /// Built-object tallies loaded by LoadFarmObjectsCount. Each of the four Save…MadeCount methods
    /// raises its own tally and farmObjectsMadeCnt together, so farmObjectsMadeCnt grows with every
    /// object of any of the four kinds.
    /// </summary>
    public static int farmObjectsMadeCnt = 0;
    public static int farmMadeCnt = 0;
    public static int beehiveMadeCnt = 0;
    public static int trapMadeCnt = 0;
    public static int dryingLackMadeCnt = 0;

    #endregion
    #region string types
    /// <summary>
    /// Canonical item names. Each name serves as both a PlayerPrefs key and a curItemsDic key.
    /// ResetAll(characterIndex), LoadCommonItems, ResetCommonItems and SaveCommonItems all walk
    /// this array, so listing a name here is what makes that item counted and saved.
    /// </summary>
    string[] itemNameArr = {
        //실외 아이템
        "berry", "potato", "corn", "wheat", "honey",
        "red_mushroom", "blue_mushroom", "yellow_mushroom", "green_mushroom", "violet_mushroom",
        "small_meat", "meat", "monster_meat",
        "poison", "herb", "mold",
        "berry_pie", "potato_salad", "cookie", "corn_soup",
        "baked_red_mushroom", "baked_blue_mushroom",
        "baked_small_meat", "baked_meat", "baked_monster_meat",
        "small_healing_potion", "meat_soup", "grilled_skewers", "honey_ham", "pizza", "lollipop", "mushroom_soup", "mushroom_lasagna", "monster_soup",
        "healing_potion", "wind_potion", "blessing_potion", "brightening_potion", "vital_potion", "anti_poison", "bandage",
        //추가
        "grass", "log", "stone", "bone", "branch",
        "oil",
        //2
        "rope", "twine", "boards", "stone_block",
        "fur", "wolf_teeth", "ghost_teeth", "red_stone", "yellow_stone",
        "bear_fur", "behemoth_s_hand", "hydra_s_teeth", "golem_s_heart",
        "small_jerky", "jerky", "monster_jerky",
        "rat", "blue_bird", "red_bird",
        "blue_feather", "red_feather",
        "baguette",
        "beer", "whisky", "wine",
        "roland_jerky", "roland_steel", "soul_stone", "ceramic", "roland_emblem", "ogre_horn",
        //장비 아이템
        "tier0_helmet", "tier1_helmet", "tier2_helmet", "tier3_helmet", "tier4_helmet",
        "tier0_armor", "tier1_armor", "tier2_armor", "tier3_armor", "tier4_armor",
        "tier0_sword", "tier0_spear", "tier0_axe",
        "tier1_sword", "tier1_spear", "tier1_axe",
        "tier2_sword", "tier2_spear", "tier2_axe",
        "tier3_sword", "tier3_spear", "tier3_axe",
        "tier4_sword", "tier4_spear", "tier4_axe",
    };
    /// <summary>
    /// Lookup tables for FindSlotNumber. Names are compared exactly and case-sensitively, and a
    /// name present in two arrays resolves to the one checked first, in the order head, body, hand,
    /// clothes, active.
    /// </summary>
    string[] headSlotArr = {
        "tier0_helmet", "tier1_helmet",
        "tier2_helmet", "tier3_helmet",
        "tier4_helmet", "bear_hat",

        // 추가 - 열기구 착용시 획득
        "tier5_helmet"
    };
    string[] bodySlotArr = {
        "tier0_armor", "tier1_armor",
        "tier2_armor", "tier3_armor", "tier4_armor",
        "golem_armor",

        // 추가 - 열기구 착용시 획득
        "tier5_armor"
    };
    string[] handSlotArr = {
        "tier0_sword", "tier0_spear","tier0_axe",
        "tier1_sword","tier1_spear", "tier1_axe",
        "tier2_sword","tier2_spear", "tier2_axe",
        "tier3_sword","tier3_spear", "tier3_axe",
        "tier4_sword","tier4_spear", "tier4_axe","behemoth_gauntlet", "hydra_scythe",

        // 추가 - 열기구 착용시 획득
        "tier5_sword","tier5_spear", "tier5_axe"
    };
    string[] clothesSlotArr = {
        "rain_coat",
        "winter_coat"
    };
    string[] activeSlotArr = {
        "torch"
    };
    #endregion

    /// <summary>
    /// Hashtable.Add throws on a key that is already present, and both tables here are static and
    /// are added to without being cleared, so this body must run only once while the statics live.
    /// </summary>
    void Awake() {
        instance = this;
        // 능력치 정보 초기화 
        attributeInfoHashTable.Add(INFO_DISPLAY_STATE.HP, 2);
        attributeInfoHashTable.Add(INFO_DISPLAY_STATE.HUNGER, 3);
        attributeInfoHashTable.Add(INFO_DISPLAY_STATE.MENTAL, 3);
        // DMG and DF hold boxed floats while the other entries hold boxed ints, so a reader must
        // unbox each value with its own type.
        attributeInfoHashTable.Add(INFO_DISPLAY_STATE.DMG, 0.2f);
        attributeInfoHashTable.Add(INFO_DISPLAY_STATE.DF, 0.2f);
        attributeInfoHashTable.Add(INFO_DISPLAY_STATE.CRIT, 1);
        attributeInfoHashTable.Add(INFO_DISPLAY_STATE.LUCK, 1);
        attributeInfoHashTable.Add(INFO_DISPLAY_STATE.EVADE, 1);

        // 화살표 버튼 누를때 필요한 경험치 추가
        int preExpPoint = 2;
        // preExpPoint grows before each value is stored, so entry k is 2 + k(k+1)/2: 2, 3, 5, 8,
        // 12 and so on, up to 1178 at k = 48, giving maxExpLevel entries in all.
        for(int i=0; i<maxExpLevel; i++) {
            expPointList.Add(preExpPoint += i);
        }
    }

    /// <summary>
    /// LoadAll reaches ShareInternalDataManager.instance, XmlDataLoader.instance,
    /// ToolsManager.instance and the RobbyEventScheduleManager singleton, so all of them must be
    /// available by the time Start runs.
    /// </summary>
    void Start() {
        LoadAll();
    }


    #region NPC_eventData 관련.
    // 데이터가 없다면 초기화
    private void Load_NPC_eventData() {
        // Rebuilt from scratch on every call, so any remainTurn or shouldBeActive progress held by
        // the previous objects is dropped. Each event's two lines come from confirmPanalDic under
        // keys built from the enum names, for example GIVE_NPC_LION_FOREST_0 and
        // GIVE_NPC_LION_FOREST_1.
        eventDataArr = new EventData[]{
            new EventData(EVENT_STATE.GIVE, EVENT_OBJECT.NPC_LION, MAP_STATE.FOREST, npcEventStartCount,
                new string[]{
                    languagePack.confirmPanalDic[EVENT_STATE.GIVE.ToString() + "_" + EVENT_OBJECT.NPC_LION.ToString() + "_" + MAP_STATE.FOREST.ToString() + "_0"],
                    languagePack.confirmPanalDic[EVENT_STATE.GIVE.ToString() + "_" + EVENT_OBJECT.NPC_LION.ToString() + "_" + MAP_STATE.FOREST.ToString() + "_1"],
                }
            ),
            new EventData(EVENT_STATE.GIVE, EVENT_OBJECT.NPC_SCARECROW, MAP_STATE.WASTE_LAND, npcEventStartCount,
                new string[]{
                    languagePack.confirmPanalDic[EVENT_STATE.GIVE.ToString() + "_" + EVENT_OBJECT.NPC_SCARECROW.ToString() + "_" + MAP_STATE.WASTE_LAND.ToString() + "_0"],
                    languagePack.confirmPanalDic[EVENT_STATE.GIVE.ToString() + "_" + EVENT_OBJECT.NPC_SCARECROW.ToString() + "_" + MAP_STATE.WASTE_LAND.ToString() + "_1"],
                }
            ),
            new EventData(EVENT_STATE.GIVE, EVENT_OBJECT.NPC_GOBLIN, MAP_STATE.SWAMP, npcEventStartCount,
                new string[]{
                    languagePack.confirmPanalDic[EVENT_STATE.GIVE.ToString() + "_" + EVENT_OBJECT.NPC_GOBLIN.ToString() + "_" + MAP_STATE.SWAMP.ToString() + "_0"],
                    languagePack.confirmPanalDic[EVENT_STATE.GIVE.ToString() + "_" + EVENT_OBJECT.NPC_GOBLIN.ToString() + "_" + MAP_STATE.SWAMP.ToString() + "_1"],
                }
            ),
            new EventData(EVENT_STATE.GIVE, EVENT_OBJECT.NPC_EXPLORER, MAP_STATE.CAVE, npcEventStartCount,
                new string[]{
                    languagePack.confirmPanalDic[EVENT_STATE.GIVE.ToString() + "_" + EVENT_OBJECT.NPC_EXPLORER.ToString() + "_" + MAP_STATE.CAVE.ToString() + "_0"],
                    languagePack.confirmPanalDic[EVENT_STATE.GIVE.ToString() + "_" + EVENT_OBJECT.NPC_EXPLORER.ToString() + "_" + MAP_STATE.CAVE.ToString() + "_1"],
                }
            ),
        };
    }

    public void PrintEventDataArrText() {
    }
    #endregion

    #region etc functions
    /// <summary>
    /// list 데이터 복사
    /// </summary>
    public List<T> Clone<T>(IEnumerable<T> oldList) {
        // Shallow copy: the new list holds the same element references, so changing an element's
        // fields is visible through both lists.
        return new List<T>(oldList);
    }    
    #endregion

    #region  Data Init
    // 데이터 초기화 (<- 씬 변경 + 앱 처음 실행시)
    private void LoadAll() {
        // 데이터 초기화
        Load_NPC_eventData();

        // 시즌
        LoadSeason();

        // 아이템
        LoadCommonItems();
        // Equipment and tools are restored through XmlDataLoader and ToolsManager rather than
        // PlayerPrefs.
        LoadEquipmentItem();
        LoadTools();

        // 캐릭터
        LoadPlatformData();
        // Order matters here. Load_NPC_eventData must precede LoadPlatformData, which walks
        // eventDataArr to seed or read each event's turn key. LoadPlatformData must precede
        // LoadCharacter, which needs the curCharacterIndex and per-character curExp values it
        // sets.
        LoadCharacter();

        // A non-zero isRaiding key restores the raid counters from the backup that UpdateRaid
        // writes one turn before a raid. A missing key reads as 0, so the normal keys are used and
        // seeded on first run.
        if (PlayerPrefs.GetInt("isRaiding") == 0) {
            LoadRaidData();
        } else {
            LoadRaidBackupData();
        }        
        // Applies to both raid branches above, reading the boss indices straight from prefs.
        RevertBossData();

        // 옷
        LoadClothes();

        LoadDiamond();

        // 언어
        LoadLanguage();

        // Appends one total per map to itemLootingMaxDataList and adds to monsterLootingMax
        // without clearing either one, so each run of LoadAll adds to what earlier runs left.
        // CalulateMonsterLooting reads the last entry for a map.
        CalculateItemLooting();

        LoadBuffData();
        LoadLogEvent();

        SaveVersion();
        // Must come after LoadPlatformData, which seeds setting_value on first run.
        SettingLoad();

        LoadFarmObjectsCount();
    }


    /// <summary>
    /// Data 수정시
    /// </summary>
    public void SaveAll() {

        // 시즌 정보
        SaveSeason();
        // 캐릭터
        SaveCharacter();
        // 아이템
        SaveCommonItems();

        // SaveAll writes season, character vitals, inventory, equipment, raid, boss, clothes,
        // platform fields and language. Gems, log events, map counters, event turns, farm tallies
        // and the trade bitmask are not written here; their own methods save them when they
        // change.
        SaveEquipmentItem();

        SaveRaidData();
        SaveBossData();

        // 옷
        SaveClothes();

        // 라운지
        SavePlatformData();

        SaveLanguage();

    }

    /// <summary>
    /// 새 게임할 시
    /// </summary>
    public void ResetAll() {
        // New game with the default character, because ResetCharacter takes its values from
        // myCharacterDataList[0]. Each Reset method writes defaults to PlayerPrefs and reads them
        // back into the statics, and the final SaveAll writes the statics out again.
        ResetSeason();

        ResetCharacter();
        ResetCommonItems();

        // The list is emptied, saved through XmlDataLoader and then reloaded from that save, so
        // memory and storage both start from an empty loadout.
        curEquipmentItemList.Clear();
        SaveEquipmentItem();
        LoadEquipmentItem();

        ResetPlatformData();
        ResetRaidData();
        ResetBossData();

        ResetClothes();

        ResetBuffData();

        // ResetPlatformData has already rebuilt eventDataArr and written each event's start turn;
        // this call rebuilds the array again as fresh objects.
        ResetEventData();
        ResetLogEvent();
        // Restores the visit table from initNPC_visitAbleCount; no other step of this reset
        // touches it.
        ResetNPC_VisitAbleCount();

        // The statics now hold the reset values, and this call writes them over the keys the
        // individual resets stored.
        SaveAll();
    }

    /// <summary>
    /// 캐릭터 초기화 함수
    /// </summary>
    public void ResetAll(CHARACTER_INDEX characterIndex) {
        // 시즌 데이터 초기화
        curSeasonData.dayState = DAY_STATE.DAY_TIME;
        // This overload prepares a run for the chosen character and touches no prefs until SaveAll
        // at the end. Season rates come from seasonDataList[0], and both timers start full at the
        // ShareInternalDataManager maximums.
        curSeasonData.seasonState = SEASON_STATE.SPRING;
        curSeasonData.hunger = seasonDataList[0].hunger;
        curSeasonData.hp = seasonDataList[0].hp;
        curSeasonData.mental = seasonDataList[0].mental;
        curSeasonData.dayTime = ShareInternalDataManager.instance.maxDayTime;
        curSeasonData.seasonTime = ShareInternalDataManager.instance.maxSeasonTime;

        // 캐릭터 데어터 초기화
        curCharacterIndex = characterIndex;
        // characterIndex is cast and used as a list position, so it must be a valid index into
        // myCharacterDataList.
        curMyCharacterData.dpName = myCharacterDataList[(int)curCharacterIndex].dpName;
        curMyCharacterData.name = myCharacterDataList[(int)curCharacterIndex].name;
        curMyCharacterData.hp = myCharacterDataList[(int)curCharacterIndex].maxHp;
        curMyCharacterData.maxHp = myCharacterDataList[(int)curCharacterIndex].maxHp;
        curMyCharacterData.hunger = myCharacterDataList[(int)curCharacterIndex].maxHunger;
        curMyCharacterData.maxHunger = myCharacterDataList[(int)curCharacterIndex].maxHunger;
        curMyCharacterData.mental = myCharacterDataList[(int)curCharacterIndex].maxMental;
        curMyCharacterData.maxMental = myCharacterDataList[(int)curCharacterIndex].maxMental;

        // 레벨 데이터 불러오기 
        curMyCharacterData.dmg = (float[])myCharacterDataList[(int)curCharacterIndex].dmg.Clone();
        // dmg, above, is a cloned array, so changes made during the run leave the template's array
        // untouched. The scalar stats are plain value copies.
        curMyCharacterData.crit = myCharacterDataList[(int)curCharacterIndex].crit;
        curMyCharacterData.luck = myCharacterDataList[(int)curCharacterIndex].luck;
        curMyCharacterData.acc = myCharacterDataList[(int)curCharacterIndex].acc;
        curMyCharacterData.evade = myCharacterDataList[(int)curCharacterIndex].evade;
        curMyCharacterData.df = myCharacterDataList[(int)curCharacterIndex].df;
        curMyCharacterData.curExp = myCharacterDataList[(int)curCharacterIndex].curExp;

        // Added
        curMyCharacterData.addAcc = 0;
        // Bonuses start at zero. addedDmg gets a new two-element array that lines up with dmg's
        // low and high values.
        curMyCharacterData.addCrit = 0;
        curMyCharacterData.addEvade = 0;
        curMyCharacterData.addLuck = 0;
        curMyCharacterData.addedDmg = new float[2] { 0f, 0f };
        curMyCharacterData.addedDf = 0f;
        curMyCharacterData.addedHp = 0;
        curMyCharacterData.addedHunger = 0;
        curMyCharacterData.addedMental = 0;
        // buffList is cleared in place; curBuffList is cleared separately by ResetBuffData further
        // down.
        curMyCharacterData.buffList.Clear();

        // 스크립트 초기화
        curMyCharacterData.scripts = new List<string>(myCharacterDataList[(int)curCharacterIndex].scripts);

        // 아이템 초기화
        for (int i = 0; i < itemNameArr.Length; i++) {
            // Every name in itemNameArr is set to 0 in memory, and the indexer adds any key that
            // is missing. Names that appear only in foodDataList are not touched.
            curItemsDic[itemNameArr[i]] = 0;
        }

        // 장착 아이템 초기화
        curEquipmentItemList.Clear();

        // 최초 rd 데이터 초기화
        int raidMax = 2 * ShareInternalDataManager.instance.maxDayTime + 4;
        // First raid timing. With a maxDayTime of 10, raidMax is 24 and RemainRaidCalculator
        // returns 21 or 22, so x and z start at 24 and y starts at 21 or 22.
        int nextRaidRemain = RemainRaidCalculator(raidMax);
        curRaidData = new Vector3(raidMax, nextRaidRemain, raidMax);

        // 요리도구 세팅
        curBackpackLevel = 0;
        curCookingPotLevel = 0;
        curWorkbenchLevel = 0;

        // 보스 데이터
        bossIndex = -1;
        passBossIndex = -1;

        // 옷입기 착용 초기화
        ResetClothes();

        // 버프 데이터 초기화
        ResetBuffData();

        // 모닥불 타임 초기화
        campfireTime = 0;
        // raidLevel, campfireTime and wetCount restart at 0. Gems, map counters, log events and
        // NPC events are left as they are.
        raidLevel = 0;

        wetCount = 0;

        SaveAll();
    }


    private void LoadBuffData() {
        // The buff list comes from XmlDataLoader, not from PlayerPrefs.
        XmlDataLoader.instance.LoadBuffXml();

    }

    private void ResetBuffData() {
        curBuffList.Clear();
        // Clearing first means the XML save writes an empty buff list.
        XmlDataLoader.instance.SaveBuffXml();
    }

    /// <summary>
    /// 라운지 데이터 로드 
    /// </summary>
    private void LoadPlatformData() {

        // Keys read later in this method are created with defaults when absent. is_first and
        // able_tutorial default to 0, which the loaders read as true.
        if (!PlayerPrefs.HasKey("max_survival_day")) {
            PlayerPrefs.SetInt("max_survival_day", 1);
        }
        if (!PlayerPrefs.HasKey("current_survival_day")) {
            PlayerPrefs.SetInt("current_survival_day", 1);
        }
        if (!PlayerPrefs.HasKey("NewGame")) {
            PlayerPrefs.SetInt("NewGame", 1);
        }
        if (!PlayerPrefs.HasKey("CharacterIndex")) {
            PlayerPrefs.SetInt("CharacterIndex", 0);
        }
        if (!PlayerPrefs.HasKey("backpack_level")) {
            PlayerPrefs.SetInt("backpack_level", 0);
        }
        if (!PlayerPrefs.HasKey("cookingpot_level")) {
            PlayerPrefs.SetInt("cookingpot_level", 0);
        }
        if (!PlayerPrefs.HasKey("workbench_level")) {
            PlayerPrefs.SetInt("workbench_level", 0);
        }
        if (!PlayerPrefs.HasKey("is_first")) {
            PlayerPrefs.SetInt("is_first", 0);
        }
        if (!PlayerPrefs.HasKey("able_tutorial")) {
            PlayerPrefs.SetInt("able_tutorial", 0);
        }
        if (!PlayerPrefs.HasKey("campfire_time")) {
            PlayerPrefs.SetInt("campfire_time", 0);
        }
        if (!PlayerPrefs.HasKey("raid_level")) {
            PlayerPrefs.SetInt("raid_level", 0);
        }
        if (!PlayerPrefs.HasKey("jomt_turn")) {
            PlayerPrefs.SetInt("jomt_turn", 0);
        }
        if (!PlayerPrefs.HasKey("donate")) {
            PlayerPrefs.SetInt("donate", 0);
        }
        if (!PlayerPrefs.HasKey("current_npc")) {
            PlayerPrefs.SetInt("current_npc", 0);
        }
        if (!PlayerPrefs.HasKey("turn_by_the_visited_npc")) {
            PlayerPrefs.SetInt("turn_by_the_visited_npc", 0);
        }
        if (!PlayerPrefs.HasKey("map_explore_count_by_forest")) {
            PlayerPrefs.SetInt("map_explore_count_by_forest", 0);
        }
        if (!PlayerPrefs.HasKey("map_explore_count_by_wasteland")) {
            PlayerPrefs.SetInt("map_explore_count_by_wasteland", 0);
        }
        if (!PlayerPrefs.HasKey("map_explore_count_by_swamp")) {
            PlayerPrefs.SetInt("map_explore_count_by_swamp", 0);
        }
        if (!PlayerPrefs.HasKey("map_explore_count_by_cave")) {
            PlayerPrefs.SetInt("map_explore_count_by_cave", 0);
        }
        if (!PlayerPrefs.HasKey("map_explore_count_by_ruins")) {
            PlayerPrefs.SetInt("map_explore_count_by_ruins", 0);
        }
        if (!PlayerPrefs.HasKey("map_explore_count_by_roland")) {
            PlayerPrefs.SetInt("map_explore_count_by_roland", 0);
        }
        if (!PlayerPrefs.HasKey("map_pieces_count_by_wasteland")) {
            PlayerPrefs.SetInt("map_pieces_count_by_wasteland", 0);
        }
        if (!PlayerPrefs.HasKey("map_pieces_count_by_swamp")) {
            PlayerPrefs.SetInt("map_pieces_count_by_swamp", 0);
        }
        if (!PlayerPrefs.HasKey("map_pieces_count_by_cave")) {
            PlayerPrefs.SetInt("map_pieces_count_by_cave", 0);
        }
        if (!PlayerPrefs.HasKey("map_pieces_count_by_ruins")) {
            PlayerPrefs.SetInt("map_pieces_count_by_ruins", 0);
        }
        if (!PlayerPrefs.HasKey("map_pieces_count_by_roland")) {
            PlayerPrefs.SetInt("map_pieces_count_by_roland", 0);
        }
        if (!PlayerPrefs.HasKey("next_map_pieces_event_count_by_wasteland")) {
            // Each map-pieces countdown starts at a random value of 5 to 7 rather than a fixed
            // number.
            PlayerPrefs.SetInt("next_map_pieces_event_count_by_wasteland", MapEventRandomValue());
        }
        if (!PlayerPrefs.HasKey("next_map_pieces_event_count_by_swamp")) {
            PlayerPrefs.SetInt("next_map_pieces_event_count_by_swamp", MapEventRandomValue());
        }
        if (!PlayerPrefs.HasKey("next_map_pieces_event_count_by_cave")) {
            PlayerPrefs.SetInt("next_map_pieces_event_count_by_cave", MapEventRandomValue());
        }
        if (!PlayerPrefs.HasKey("next_map_pieces_event_count_by_ruins")) {
            PlayerPrefs.SetInt("next_map_pieces_event_count_by_ruins", MapEventRandomValue());
        }
        if (!PlayerPrefs.HasKey("next_map_pieces_event_count_by_roland")) {
            PlayerPrefs.SetInt("next_map_pieces_event_count_by_roland", MapEventRandomValue());
        }
        if (!PlayerPrefs.HasKey("wet_count")) {
            PlayerPrefs.SetInt("wet_count", 0);
        }

        // 이벤트
        for (int i = 0; i < eventDataArr.Length; i++) {
            // A missing event key is set to the event's startTurn and the loop moves on, leaving
            // remainTurn as the EventData was constructed. An existing key overrides remainTurn.
            if (!PlayerPrefs.HasKey(eventDataArr[i].id)) {
                PlayerPrefs.SetInt(eventDataArr[i].id, eventDataArr[i].startTurn);
                continue;
            }

            eventDataArr[i].remainTurn = PlayerPrefs.GetInt(eventDataArr[i].id);
        }

        // Review Reward
        if (!PlayerPrefs.HasKey("review_reward")) {
            PlayerPrefs.SetInt("review_reward", 0);
        }

        // 라운지 경험치
        if (!PlayerPrefs.HasKey("exp_point")) {
            PlayerPrefs.SetInt("exp_point", 0);
        }

        // 데이지, 잭 lock 상태 변수
        if (!PlayerPrefs.HasKey("daisy_lock_state")) {
            PlayerPrefs.SetInt("daisy_lock_state", 0);
        }

        if (!PlayerPrefs.HasKey("jack_lock_state")) {
            PlayerPrefs.SetInt("jack_lock_state", 0);
        }

        if (!PlayerPrefs.HasKey("bitmask_by_npc_trade_able")) {
            PlayerPrefs.SetInt("bitmask_by_npc_trade_able", 0);
        }

        // 캐릭터별 경험치 
        if (!PlayerPrefs.HasKey("ALICE_EXP")) {
            PlayerPrefs.SetInt("ALICE_EXP", 0);
        }
        if (!PlayerPrefs.HasKey("DAISY_EXP")) {
            PlayerPrefs.SetInt("DAISY_EXP", 0);
        }
        if (!PlayerPrefs.HasKey("JACK_EXP")) {
            PlayerPrefs.SetInt("JACK_EXP", 0);
        }


        bitmaskByNPC_TradeAble = PlayerPrefs.GetInt("bitmask_by_npc_trade_able");
        maxSurvivalDay = PlayerPrefs.GetInt("max_survival_day");
        ShareInternalDataManager.instance.curSurvivalDay = PlayerPrefs.GetInt("current_survival_day");
        ShareInternalDataManager.instance.curExpPoint = PlayerPrefs.GetInt("exp_point");
        ShareInternalDataManager.instance.daisyLockState = PlayerPrefs.GetInt("daisy_lock_state");
        ShareInternalDataManager.instance.jackLockState = PlayerPrefs.GetInt("jack_lock_state");

        if (PlayerPrefs.GetInt("NewGame") == 1) {
            ShareInternalDataManager.instance.isNewGame = true;
        } else {
            ShareInternalDataManager.instance.isNewGame = false;
        }

        // Stored as an int and cast back without a range check. The value must name a
        // CHARACTER_INDEX member that is also a valid position in myCharacterDataList, because
        // LoadCharacter indexes the list with it.
        curCharacterIndex = (CHARACTER_INDEX)PlayerPrefs.GetInt("CharacterIndex");

        curBackpackLevel = PlayerPrefs.GetInt("backpack_level");
        curCookingPotLevel = PlayerPrefs.GetInt("cookingpot_level");
        curWorkbenchLevel = PlayerPrefs.GetInt("workbench_level");

        // While isFirst is still true, the stored flag is read. Once it is false in memory, it is
        // written back as 1, so memory wins over prefs from then on.
        if (isFirst) {
            LoadIsFirst();
        } else {
            SaveIsFirst();
        }

        if (ableTutorial) {
            LoadAbleTutorial();
        } else {
            SaveAbleTutorial();
        }

        campfireTime = PlayerPrefs.GetInt("campfire_time");

        raidLevel = PlayerPrefs.GetInt("raid_level");

        jomtTurn = PlayerPrefs.GetInt("jomt_turn");

        // Pushes the stored NPC schedule into RobbyEventScheduleManager, which must exist at this
        // point.
        LoadNPC_Data();

        bool remainDonated = false;
        // A donate value of 0 means not donated; any other value means donated.
        if (PlayerPrefs.GetInt("donate") == 0) {
            remainDonated = false;
        } else {
            remainDonated = true;
        }        

        // Also inverted: 0 means the reward is still available.
        if (PlayerPrefs.GetInt("review_reward") == 0) {
            bAbleReviewReward = true;
        } else {
            bAbleReviewReward = false;
        }       

        donated = remainDonated;

        mapExploreCount[0] = PlayerPrefs.GetInt("map_explore_count_by_forest");
        mapExploreCount[1] = PlayerPrefs.GetInt("map_explore_count_by_wasteland");
        mapExploreCount[2] = PlayerPrefs.GetInt("map_explore_count_by_swamp");
        mapExploreCount[3] = PlayerPrefs.GetInt("map_explore_count_by_cave");
        mapExploreCount[4] = PlayerPrefs.GetInt("map_explore_count_by_ruins");
        mapExploreCount[5] = PlayerPrefs.GetInt("map_explore_count_by_roland");
        mapPiecesCount[0] = PlayerPrefs.GetInt("map_pieces_count_by_wasteland");
        mapPiecesCount[1] = PlayerPrefs.GetInt("map_pieces_count_by_swamp");
        mapPiecesCount[2] = PlayerPrefs.GetInt("map_pieces_count_by_cave");
        mapPiecesCount[3] = PlayerPrefs.GetInt("map_pieces_count_by_ruins");
        mapPiecesCount[4] = PlayerPrefs.GetInt("map_pieces_count_by_roland");
        nextMapPiecesEventCount[0] = PlayerPrefs.GetInt("next_map_pieces_event_count_by_wasteland");
        nextMapPiecesEventCount[1] = PlayerPrefs.GetInt("next_map_pieces_event_count_by_swamp");
        nextMapPiecesEventCount[2] = PlayerPrefs.GetInt("next_map_pieces_event_count_by_cave");
        nextMapPiecesEventCount[3] = PlayerPrefs.GetInt("next_map_pieces_event_count_by_ruins");
        nextMapPiecesEventCount[4] = PlayerPrefs.GetInt("next_map_pieces_event_count_by_roland");

        wetCount = PlayerPrefs.GetInt("wet_count");


        for(int i=0; i<myCharacterDataList.Count; i++) {
            // For list position i the key is ((CHARACTER_INDEX)i) + _EXP, for example ALICE_EXP,
            // so list order has to follow CHARACTER_INDEX. A position with no seeded key reads
            // PlayerPrefs' default of 0.
            myCharacterDataList[i].curExp = PlayerPrefs.GetInt(((CHARACTER_INDEX)i).ToString() + "_EXP");
        }

        // 옵션 key 처음 생성
        if (!PlayerPrefs.HasKey("setting_value")) {
            // On first run this stores the in-memory default mask, which starts as the SOUND flag
            // alone. SettingLoad reads it back later in LoadAll.
            PlayerPrefs.SetInt("setting_value", settingMaskValue);
        }
    }

    /// <summary>
    /// Adds addValue to every template whose name equals name exactly, then saves the new total
    /// under name.ToUpper() + _EXP. That key matches the one LoadPlatformData reads only when the
    /// upper-cased name equals the CHARACTER_INDEX member, as alice does with ALICE_EXP. If no
    /// template matches, nothing is saved.
    /// </summary>
    public void SaveCharacterExp(string name, int addValue) {

        int curValue = 0;
        for(int i=0; i<myCharacterDataList.Count; i++) {
            if (myCharacterDataList[i].name.Equals(name)) {
                curValue = myCharacterDataList[i].curExp + addValue;
                PlayerPrefs.SetInt(name.ToUpper() + "_EXP", curValue);
                myCharacterDataList[i].curExp = curValue;
            }
        }
    }

    /// <summary>
    /// Replaces eventDataArr with freshly built events. Their countdowns stay at their constructed
    /// values until LoadPlatformData or ResetPlatformData applies the stored keys.
    /// </summary>
    public void ResetEventData() {
        Load_NPC_eventData();
    }

    /// <summary>
    /// 후원 완료 처리
    /// </summary>
    public void DonateSuccess() {
        // Persists first, then updates memory, so the next LoadPlatformData reads donated as true.
        PlayerPrefs.SetInt("donate", 1);
        donated = true;
    }

    public void SettingLoad() {
        settingMaskValue = PlayerPrefs.GetInt("setting_value");
    }

    public bool SettingConfirm(SETTING_TOGGLE_TYPE mask) {
        // Both sides are cast to byte, so only flags in the low eight bits can be tested. Returns
        // true when every bit of mask is set in the stored value.
        if ((settingMaskValue & (byte)mask) == (byte)mask) {
            return true;
        }

        return false;
    }

    public void SettingAdd(SETTING_TOGGLE_TYPE mask) {
        // Callers must check SettingConfirm first. Addition matches setting a bit only while that
        // bit is clear; adding flag 1 to a value of 1 gives 2, which reads as a different flag.
        settingMaskValue += (byte)mask;
        PlayerPrefs.SetInt("setting_value", settingMaskValue);
    }

    public void SettingSubtract(SETTING_TOGGLE_TYPE mask) {
        // Subtraction matches clearing a bit only while that bit is set; otherwise it borrows from
        // the higher bits.
        settingMaskValue -= (byte)mask;
        PlayerPrefs.SetInt("setting_value", settingMaskValue);
    }

    public void SettingPrint() {
        bool aoValue = SettingConfirm(SETTING_TOGGLE_TYPE.AO);
        bool mbValue = SettingConfirm(SETTING_TOGGLE_TYPE.M_BLUR);
        bool cgValue = SettingConfirm(SETTING_TOGGLE_TYPE.COLOR_GRADING);
        bool soundValue = SettingConfirm(SETTING_TOGGLE_TYPE.SOUND);
    }


    private void ResetPlatformData() {
        // New-game reset of the platform keys. donate, review_reward, exp_point, diamond, the
        // daisy and jack lock states, the per-character _EXP keys, setting_value and language are
        // not written here, so they carry across a new game.
        PlayerPrefs.SetInt("max_survival_day", 1);
        PlayerPrefs.SetInt("current_survival_day", 1);
        PlayerPrefs.SetInt("NewGame", 1);
        PlayerPrefs.SetInt("CharacterIndex", 0);
        PlayerPrefs.SetInt("backpack_level", 0);
        PlayerPrefs.SetInt("cookingpot_level", 0);
        PlayerPrefs.SetInt("workbench_level", 0);
        PlayerPrefs.SetInt("is_first", 0);
        PlayerPrefs.SetInt("able_tutorial", 0);
        PlayerPrefs.SetInt("campfire_time", 0);
        PlayerPrefs.SetInt("raid_level", 0);
        PlayerPrefs.SetInt("jomt_turn", 0);
        PlayerPrefs.SetInt("current_npc", 0);
        PlayerPrefs.SetInt("turn_by_the_visited_npc", 0);
        PlayerPrefs.SetInt("map_explore_count_by_forest", 0);
        PlayerPrefs.SetInt("map_explore_count_by_wasteland", 0);
        PlayerPrefs.SetInt("map_explore_count_by_swamp", 0);
        PlayerPrefs.SetInt("map_explore_count_by_cave", 0);
        PlayerPrefs.SetInt("map_explore_count_by_ruins", 0);
        PlayerPrefs.SetInt("map_explore_count_by_roland", 0);
        PlayerPrefs.SetInt("bitmask_by_npc_trade_able", 0);
        PlayerPrefs.SetInt("wet_count", 0);
        // Rebuilds eventDataArr and writes each startTurn to its key, discarding the stored
        // countdowns.
        ResetEventData();
        for(int i=0; i<eventDataArr.Length; i++) {
            PlayerPrefs.SetInt(eventDataArr[i].id, eventDataArr[i].startTurn);
        }

        // The rest repeats LoadPlatformData's read-back so the statics match the keys just
        // written. Piece counts and their countdowns are reset through ResetMapPiecesCount.
        bitmaskByNPC_TradeAble = PlayerPrefs.GetInt("bitmask_by_npc_trade_able");
        ResetMapPiecesCount();
        maxSurvivalDay = PlayerPrefs.GetInt("max_survival_day");
        ShareInternalDataManager.instance.curSurvivalDay = PlayerPrefs.GetInt("current_survival_day");
        ShareInternalDataManager.instance.curExpPoint = PlayerPrefs.GetInt("exp_point");

        if (PlayerPrefs.GetInt("NewGame") == 1) {
            ShareInternalDataManager.instance.isNewGame = true;
        } else {
            ShareInternalDataManager.instance.isNewGame = false;
        }

        curCharacterIndex = (CHARACTER_INDEX)PlayerPrefs.GetInt("CharacterIndex");

        curBackpackLevel = PlayerPrefs.GetInt("backpack_level");
        curCookingPotLevel = PlayerPrefs.GetInt("cookingpot_level");
        curWorkbenchLevel = PlayerPrefs.GetInt("workbench_level");

        // Same rule as on load: a false isFirst or ableTutorial in memory is written back as 1,
        // overriding the 0 stored above.
        if (isFirst) {
            LoadIsFirst();
        } else {
            SaveIsFirst();
        }

        if (ableTutorial) {
            LoadAbleTutorial();
        } else {
            SaveAbleTutorial();
        }

        campfireTime = PlayerPrefs.GetInt("campfire_time");

        raidLevel = PlayerPrefs.GetInt("raid_level");

        jomtTurn = PlayerPrefs.GetInt("jomt_turn");

        LoadNPC_Data();

        mapExploreCount[0] = PlayerPrefs.GetInt("map_explore_count_by_forest");
        mapExploreCount[1] = PlayerPrefs.GetInt("map_explore_count_by_wasteland");
        mapExploreCount[2] = PlayerPrefs.GetInt("map_explore_count_by_swamp");
        mapExploreCount[3] = PlayerPrefs.GetInt("map_explore_count_by_cave");
        mapExploreCount[4] = PlayerPrefs.GetInt("map_explore_count_by_ruins");
        mapExploreCount[5] = PlayerPrefs.GetInt("map_explore_count_by_roland");

        // NPC 관련 init
        for (int i = 0; i < npcDataList.Count; i++) {
            // NPC templates in the shared list are restored to full health, alive, at tier 0.
            npcDataList[i].hp = npcDataList[i].maxHp;
            npcDataList[i].isDead = false;
            npcDataList[i].curTier = 0;
        }

        // Forgets every NPC event that had fired, so NowEvent can add those IDs again.
        activedEventID_List.Clear();

        wetCount = PlayerPrefs.GetInt("wet_count");
    }

    public void WatchedAds() {
        // Stored as 1, the value LoadPlatformData reads as the reward no longer being available.
        PlayerPrefs.SetInt("review_reward", 1);
        bAbleReviewReward = false;
    }

    public void SaveBitmaskByNPC_TradeAble() {
        // The only writer of bitmask_by_npc_trade_able apart from the seeding and reset code, so
        // changes to the bitmask are lost unless this is called.
        PlayerPrefs.SetInt("bitmask_by_npc_trade_able", bitmaskByNPC_TradeAble);
    }

    /// <summary>
    /// 튜토리얼 체크 로드
    /// </summary>
    private void LoadIsFirst() {
        // 0, the seeded default, reads as true; any other stored value reads as false.
        if (PlayerPrefs.GetInt("is_first") == 0) {
            isFirst = true;
        } else {
            isFirst = false;
        }
    }

    /// <summary>
    /// 튜토리얼 on off 로드
    /// </summary>
    private void LoadAbleTutorial() {
        if (PlayerPrefs.GetInt("able_tutorial") == 0) {
            ableTutorial = true;
        } else {
            ableTutorial = false;
        }
    }

    /// <summary>
    /// 언어 로드
    /// </summary>
    private void LoadLanguage() {
        // A missing key falls back to English and stores it; otherwise the int is cast straight
        // back to SystemLanguage.
        if (!PlayerPrefs.HasKey(("language"))) {
            PlayerPrefs.SetInt("language", (int)SystemLanguage.English);
            curLanguage = SystemLanguage.English;
        } else {
            curLanguage = (SystemLanguage)PlayerPrefs.GetInt("language");
        }
    }

    #region item system with npc function

    // 아이템 루팅 확률 총합 확인.
    private void CalculateItemLooting() {
        // Example: a map group with ITEM entries of 30 and 20 and one MONSTER entry of 10 adds a
        // total of 50 for that map and raises monsterLootingMax by 10.
        boxLootingDataListOnlyForItems.ForEach(map => {
            ItemLootingMaxData itemLootingMaxData = new ItemLootingMaxData();
            itemLootingMaxData.mapState = map.mapState;

            map.boxLootingDataList.ForEach(item => {
                if (item.category == BOX_LOOTING_CATEGORY.ITEM) {
                    itemLootingMaxData.value += item.value;
                } else {
                    ShareInternalDataManager.instance.monsterLootingMax += item.value;
                }
            });

            ShareInternalDataManager.instance.itemLootingMaxDataList.Add(itemLootingMaxData);
        });
    }


    /// <summary>
    /// 몬스터 만날 확률 계산.
    /// </summary>
    /// <param name="dayState"></param>
    /// <returns></returns>
    public int CalulateMonsterLooting(DAY_STATE dayState, MAP_STATE mapState) {
        // Returns the combined monster weight for this map and time of day, and as a side effect
        // sets totalLootingMax to that weight plus the map's item total. Example: forest items 60,
        // MONSTER 20, NIGHT_MONSTER 10, FOREST_MONSTER 15. At night totalLootingMax becomes 105
        // and 45 is returned; by day it becomes 95 and 35 is returned.
        int lootingValue = 0;
        int itemLootingMax = 0;

        ShareInternalDataManager.instance.itemLootingMaxDataList.ForEach(value => {
            if (value.mapState == mapState) {
                // If several entries share the map, the last one wins. If there is no entry, the
                // item total stays 0.
                itemLootingMax = value.value;
            }
        });

        // 기존 몬스터만 만날 확률 + 아이템 확률
        ShareInternalDataManager.instance.totalLootingMax = itemLootingMax;

        boxLootingDataListOnlyForMonsters.ForEach(value => {
            if (value.category == BOX_LOOTING_CATEGORY.MONSTER) {
                ShareInternalDataManager.instance.totalLootingMax += value.value;
                lootingValue += value.value;
            }
        });

        // 야간 몬스터 확률
        if (dayState == DAY_STATE.NIGHT_TIME) {
            boxLootingDataListOnlyForMonsters.ForEach(value => {
                if (value.category == BOX_LOOTING_CATEGORY.NIGHT_MONSTER) {
                    ShareInternalDataManager.instance.totalLootingMax += value.value;
                    lootingValue += value.value;
                }
            });
        }

        // Only the category matching mapState is added, so maps outside the six cases add nothing
        // here. DEFAULT_MONSTER entries are not counted anywhere in this method.
        boxLootingDataListOnlyForMonsters.ForEach(value => {
            switch (mapState) {
                case MAP_STATE.FOREST:
                    if (value.category == BOX_LOOTING_CATEGORY.FOREST_MONSTER) {
                        ShareInternalDataManager.instance.totalLootingMax += value.value;
                        lootingValue += value.value;
                    }
                    break;
                case MAP_STATE.WASTE_LAND:
                    if (value.category == BOX_LOOTING_CATEGORY.WASTE_LAND_MONSTER) {
                        ShareInternalDataManager.instance.totalLootingMax += value.value;
                        lootingValue += value.value;
                    }
                    break;
                case MAP_STATE.SWAMP:
                    if (value.category == BOX_LOOTING_CATEGORY.SWAMP_MONSTER) {
                        ShareInternalDataManager.instance.totalLootingMax += value.value;
                        lootingValue += value.value;
                    }
                    break;
                case MAP_STATE.CAVE:
                    if (value.category == BOX_LOOTING_CATEGORY.CAVE_MONSTER) {
                        ShareInternalDataManager.instance.totalLootingMax += value.value;
                        lootingValue += value.value;
                    }
                    break;
                case MAP_STATE.RUINS:
                    if (value.category == BOX_LOOTING_CATEGORY.RUINS_MONSTER) {
                        ShareInternalDataManager.instance.totalLootingMax += value.value;
                        lootingValue += value.value;
                    }
                    break;
                case MAP_STATE.ROLAND:
                    if (value.category == BOX_LOOTING_CATEGORY.ROLAND_MONSTER) {
                        ShareInternalDataManager.instance.totalLootingMax += value.value;
                        lootingValue += value.value;
                    }
                    break;
                default:
                    break;
            }
        });

        return lootingValue;
    }

    private void PrintItemLootingChance() {
    }
    #endregion

    /// <summary>
    /// 라운지 관련 데이터 SAVE 
    /// </summary>
    public void SavePlatformData() {
        // Writes the scalars LoadPlatformData reads, apart from map counters, event turns, the
        // trade bitmask and the inverted flags, which have their own save methods.
        PlayerPrefs.SetInt("max_survival_day", maxSurvivalDay);
        PlayerPrefs.SetInt("current_survival_day", ShareInternalDataManager.instance.curSurvivalDay);

        if (ShareInternalDataManager.instance.isNewGame) {
            PlayerPrefs.SetInt("NewGame", 1);
        } else {
            PlayerPrefs.SetInt("NewGame", 0);
        }

        PlayerPrefs.SetInt("CharacterIndex", (int)curCharacterIndex);
        PlayerPrefs.SetInt("backpack_level", curBackpackLevel);
        PlayerPrefs.SetInt("cookingpot_level", curCookingPotLevel);
        PlayerPrefs.SetInt("workbench_level", curWorkbenchLevel);
        PlayerPrefs.SetInt("campfire_time", campfireTime);
        PlayerPrefs.SetInt("raid_level", raidLevel);
        PlayerPrefs.SetInt("jomt_turn", jomtTurn);
        PlayerPrefs.SetInt("wet_count", wetCount);
    }

    /// <summary>
    /// 튜토리얼 체크 세이브
    /// </summary>
    public void SaveIsFirst() {

        // Inverse of LoadIsFirst: true is stored as 0.
        if (isFirst) {
            PlayerPrefs.SetInt("is_first", 0);
        } else {
            PlayerPrefs.SetInt("is_first", 1);
        }
    }

    /// <summary>
    /// 튜토리얼 on off체크 세이브
    /// </summary>
    public void SaveAbleTutorial() {
        if (ableTutorial) {
            PlayerPrefs.SetInt("able_tutorial", 0);
        } else {
            PlayerPrefs.SetInt("able_tutorial", 1);
        }
    }

    /// <summary>
    /// 언어 save
    /// </summary>
    public void SaveLanguage() {
        PlayerPrefs.SetInt("language", (int)curLanguage);
    }

    public void SaveNPC_Data() {
        // Mirror of LoadNPC_Data; currentNPC is stored as its int value.
        PlayerPrefs.SetInt("current_npc", (int)MonoSingleton<RobbyEventScheduleManager>.instance.currentNPC);
        PlayerPrefs.SetInt("turn_by_the_visited_npc", MonoSingleton<RobbyEventScheduleManager>.instance.curVisitTurn);
    }

    public void LoadNPC_Data() {
        // Needs the RobbyEventScheduleManager singleton. Both keys are seeded in LoadPlatformData
        // before this runs there.
        MonoSingleton<RobbyEventScheduleManager>.instance.currentNPC = (NPC_INDEX)PlayerPrefs.GetInt("current_npc");
        MonoSingleton<RobbyEventScheduleManager>.instance.curVisitTurn = PlayerPrefs.GetInt("turn_by_the_visited_npc");
    }

    /// <summary>
    /// 레이드 정보 로드
    /// </summary>
    private void LoadRaidData() {
        // Rolls fresh values on every call but stores them only for missing keys, so an existing
        // save keeps its raid timing.
        int raidMax = 2 * ShareInternalDataManager.instance.maxDayTime + 4;
        int nextRaidRemain = RemainRaidCalculator(raidMax);

        if (!PlayerPrefs.HasKey("raid_count")) {
            PlayerPrefs.SetInt("raid_count", raidMax);
        }

        if (!PlayerPrefs.HasKey("next_raid_remain_time")) {
            PlayerPrefs.SetInt("next_raid_remain_time", nextRaidRemain);
        }

        if (!PlayerPrefs.HasKey("current_raid_max")) {
            PlayerPrefs.SetInt("current_raid_max", raidMax);
        }

        curRaidData.x = PlayerPrefs.GetInt("raid_count");
        curRaidData.y = PlayerPrefs.GetInt("next_raid_remain_time");
        curRaidData.z = PlayerPrefs.GetInt("current_raid_max");
    }

    /// <summary>
    /// 레이드 정보 리셋
    /// </summary>
    private void ResetRaidData() {
        int raidMax = 2 * ShareInternalDataManager.instance.maxDayTime + 4;
        int nextRaidRemain = RemainRaidCalculator(raidMax);

        // Unlike LoadRaidData, overwrites all three keys with freshly rolled values.
        PlayerPrefs.SetInt("raid_count", raidMax);
        PlayerPrefs.SetInt("next_raid_remain_time", nextRaidRemain);
        PlayerPrefs.SetInt("current_raid_max", raidMax);

        curRaidData.x = PlayerPrefs.GetInt("raid_count");
        curRaidData.y = PlayerPrefs.GetInt("next_raid_remain_time");
        curRaidData.z = PlayerPrefs.GetInt("current_raid_max");
    }

    /// <summary>
    /// 백업용 레이드 정보 세이브
    /// </summary>
    private void SaveRaidBackupData() {
        // UpdateRaid calls this when the countdown is at 1, so the backup holds the state from the
        // turn before a raid.
        PlayerPrefs.SetInt("raid_count_backup", (int)curRaidData.x);
        PlayerPrefs.SetInt("next_raid_remain_time_backup", (int)curRaidData.y);
        PlayerPrefs.SetInt("current_raid_max_backup", (int)curRaidData.z);
    }

    /// <summary>
    /// 백업용 레이드 정보 로드 및 데이터 복사
    /// </summary>
    public void LoadRaidBackupData() {
        // Copies the backup into curRaidData and then into the main raid keys, replacing whatever
        // those held.
        curRaidData.x = PlayerPrefs.GetInt("raid_count_backup");
        curRaidData.y = PlayerPrefs.GetInt("next_raid_remain_time_backup");
        curRaidData.z = PlayerPrefs.GetInt("current_raid_max_backup");

        SaveRaidData();
    }

    /// <summary>
    /// 레이드 정보 세이브
    /// </summary>
    private void SaveRaidData() {
        PlayerPrefs.SetInt("raid_count", (int)curRaidData.x);
        PlayerPrefs.SetInt("next_raid_remain_time", (int)curRaidData.y);
        PlayerPrefs.SetInt("current_raid_max", (int)curRaidData.z);
    }

    /// <summary>
    /// 보스 정보 로드
    /// </summary>
    private void LoadBossData() {
        // Missing keys are seeded with the in-memory indices, which are -1 unless something
        // changed them earlier.
        if (!PlayerPrefs.HasKey("boss_index")) {
            PlayerPrefs.SetInt("boss_index", bossIndex);
        }
        if (!PlayerPrefs.HasKey("pass_boss_index")) {
            PlayerPrefs.SetInt("pass_boss_index", passBossIndex);
        }

        bossIndex = PlayerPrefs.GetInt("boss_index");
        passBossIndex = PlayerPrefs.GetInt("pass_boss_index");
    }

    /// <summary>
    /// 이벤트까지 남은 턴 수 저장.
    /// </summary>
    public void SaveEventDataRemainTurn() {
        // Writes every event's remainTurn under its id, the same key LoadPlatformData reads.
        for(int i=0; i<eventDataArr.Length; i++) {
            {
                PlayerPrefs.SetInt(eventDataArr[i].id, eventDataArr[i].remainTurn);
            }
        }
    }

    public void ResetBossData() {
        PlayerPrefs.SetInt("boss_index", -1);
        PlayerPrefs.SetInt("pass_boss_index", -1);

        bossIndex = PlayerPrefs.GetInt("boss_index");
        passBossIndex = PlayerPrefs.GetInt("pass_boss_index");
    }

    /// <summary>
    /// 보스 데이터 복귀(레이드 중단 후 재시작 했을 때)
    /// </summary>
    public void RevertBossData() {
        // Both indexes are read straight from prefs. -1 means no boss is pending, in which case
        // bossIndex takes pass_boss_index.
        bossIndex = PlayerPrefs.GetInt("boss_index");
        passBossIndex = PlayerPrefs.GetInt("pass_boss_index");
        if (bossIndex == -1) {
            bossIndex = passBossIndex;
        }
    }

    /// <summary>
    /// 보스 데이터 세이브
    /// </summary>
    public void SaveBossData() {
        PlayerPrefs.SetInt("boss_index", bossIndex);
        PlayerPrefs.SetInt("pass_boss_index", passBossIndex);
    }

    public int RemainRaidCalculator(int preRaid) {
        // Random.Range with int arguments excludes its upper bound, so this subtracts 2 or 3: an
        // input of 24 gives 22 or 21.
        return preRaid - UnityEngine.Random.Range(2, 4);
    }

    private void UpdateNewRaid() {
        // Schedules the raid after the one that just fired: the pending countdown y becomes the
        // new x and z. With maxDayTime 10, ampm is 8. y = 22 gives x = z = 22 and a new y of 19 or
        // 20, while y of 8 or less gives a new y of 6 or 7 instead of a subtraction.
        int curRaidRemain = (int)curRaidData.y;
        int newRaidRemain = RemainRaidCalculator(curRaidRemain);
        int ampm = (ShareInternalDataManager.instance.maxDayTime - 2);

        if (curRaidRemain <= ampm) {
            curRaidData = new Vector3(curRaidRemain, UnityEngine.Random.Range(ampm - 2, ampm), curRaidRemain);
        } else {
            curRaidData = new Vector3(curRaidRemain, newRaidRemain, curRaidRemain);
        }

        SaveRaidData();
    }

    public bool UpdateRaid() {
        // Advances the raid countdown by one turn and returns true on the turn a raid fires, after
        // the next raid has been scheduled. Example: x = 2 becomes 1, is saved, and false is
        // returned; x = 1 writes the backup, becomes 0, runs UpdateNewRaid and returns true.
        int current = (int)curRaidData.x;
        if (current == 1) {
            SaveRaidBackupData();
        }

        current--;
        if (current <= 0) {
            UpdateNewRaid();
            return true;

        } else {
            curRaidData.x = current;
            SaveRaidData();
            return false;
        }
    }


    /// <summary>
    /// Other MAP_STATE values are ignored and nothing is saved for them.
    /// </summary>
    public void UpdateMapExploreCount(MAP_STATE mapState) {
        switch (mapState) {
            case MAP_STATE.FOREST:
                mapExploreCount[0]++;
                PlayerPrefs.SetInt("map_explore_count_by_forest", mapExploreCount[0]);
                break;
            case MAP_STATE.WASTE_LAND:
                mapExploreCount[1]++;
                PlayerPrefs.SetInt("map_explore_count_by_wasteland", mapExploreCount[1]);
                break;
            case MAP_STATE.SWAMP:
                mapExploreCount[2]++;
                PlayerPrefs.SetInt("map_explore_count_by_swamp", mapExploreCount[2]);
                break;
            case MAP_STATE.CAVE:
                mapExploreCount[3]++;
                PlayerPrefs.SetInt("map_explore_count_by_cave", mapExploreCount[3]);
                break;
            case MAP_STATE.RUINS:
                mapExploreCount[4]++;
                PlayerPrefs.SetInt("map_explore_count_by_ruins", mapExploreCount[4]);
                break;
            case MAP_STATE.ROLAND:
                mapExploreCount[5]++;
                PlayerPrefs.SetInt("map_explore_count_by_roland", mapExploreCount[5]);
                break;
        }
    }

    /// <summary>
    /// Forest and any other map without a slot are ignored. Each count stops at 4; a fifth piece
    /// leaves it at 4 but still saves.
    /// </summary>
    public void UpdateMapPiecesCount(MAP_STATE mapState) {
        switch (mapState) {
            case MAP_STATE.WASTE_LAND:
                mapPiecesCount[0]++;
                if(mapPiecesCount[0] > 4) {
                    mapPiecesCount[0] = 4;
                }
                PlayerPrefs.SetInt("map_pieces_count_by_wasteland", mapPiecesCount[0]);
                break;
            case MAP_STATE.SWAMP:
                mapPiecesCount[1]++;
                if (mapPiecesCount[1] > 4) {
                    mapPiecesCount[1] = 4;
                }
                PlayerPrefs.SetInt("map_pieces_count_by_swamp", mapPiecesCount[1]);
                break;
            case MAP_STATE.CAVE:
                mapPiecesCount[2]++;
                if (mapPiecesCount[2] > 4) {
                    mapPiecesCount[2] = 4;
                }
                PlayerPrefs.SetInt("map_pieces_count_by_cave", mapPiecesCount[2]);
                break;
            case MAP_STATE.RUINS:
                mapPiecesCount[3]++;
                if (mapPiecesCount[3] > 4) {
                    mapPiecesCount[3] = 4;
                }
                PlayerPrefs.SetInt("map_pieces_count_by_ruins", mapPiecesCount[3]);
                break;
            case MAP_STATE.ROLAND:
                mapPiecesCount[4]++;
                if (mapPiecesCount[4] > 4) {
                    mapPiecesCount[4] = 4;
                }
                PlayerPrefs.SetInt("map_pieces_count_by_roland", mapPiecesCount[4]);
                break;
        }
    }

    public bool UpdateNextMapPiecesEventCount(MAP_STATE mapState) {
        // Exploring one map advances the pieces countdown of the next map in the order forest,
        // wasteland, swamp, cave, ruins, roland: FOREST drives slot 0 (wasteland), and so on up to
        // RUINS driving slot 4 (roland). ROLAND and any other state return false with no change,
        // and a slot whose map already has 4 pieces returns false without counting down.
        bool remainDoEvent = false;
        switch (mapState) {
            case MAP_STATE.FOREST:
                if (mapPiecesCount[0] == 4) {    // 황무지 조각 갯수가 모두 찼음.
                    return false;
                }
                // Countdown example: 1 becomes 0, a new value of 5 to 7 is rolled and saved, and
                // the method returns true; 3 becomes 2, is saved, and the method returns false.
                nextMapPiecesEventCount[0]--;
                if (nextMapPiecesEventCount[0] <= 0) {
                    nextMapPiecesEventCount[0] = MapEventRandomValue();
                    remainDoEvent = true;
                }
                PlayerPrefs.SetInt("next_map_pieces_event_count_by_wasteland", nextMapPiecesEventCount[0]);
                break;
            case MAP_STATE.WASTE_LAND:
                if (mapPiecesCount[1] == 4) {    // 늪지 조각 갯수가 모두 찼음.
                    return false;
                }
                nextMapPiecesEventCount[1]--;
                if (nextMapPiecesEventCount[1] <= 0) {
                    nextMapPiecesEventCount[1] = MapEventRandomValue();
                    remainDoEvent = true;
                }
                PlayerPrefs.SetInt("next_map_pieces_event_count_by_swamp", nextMapPiecesEventCount[1]);
                break;
            case MAP_STATE.SWAMP:
                if (mapPiecesCount[2] == 4) {    // 동굴 조각 갯수가 모두 찼음.
                    return false;
                }
                nextMapPiecesEventCount[2]--;
                if (nextMapPiecesEventCount[2] <= 0) {
                    nextMapPiecesEventCount[2] = MapEventRandomValue();
                    remainDoEvent = true;
                }
                PlayerPrefs.SetInt("next_map_pieces_event_count_by_cave", nextMapPiecesEventCount[2]);
                break;
            case MAP_STATE.CAVE:
                if (mapPiecesCount[3] == 4) {    // 폐허 조각 갯수가 모두 찼음.
                    return false;
                }
                nextMapPiecesEventCount[3]--;
                if (nextMapPiecesEventCount[3] <= 0) {
                    nextMapPiecesEventCount[3] = MapEventRandomValue();
                    remainDoEvent = true;
                }
                PlayerPrefs.SetInt("next_map_pieces_event_count_by_ruins", nextMapPiecesEventCount[3]);
                break;
            case MAP_STATE.RUINS:
                if (mapPiecesCount[4] == 4) {    // roland 조각 갯수가 모두 찼음.
                    return false;
                }
                nextMapPiecesEventCount[4]--;
                if (nextMapPiecesEventCount[4] <= 0) {
                    nextMapPiecesEventCount[4] = MapEventRandomValue();
                    remainDoEvent = true;
                }
                PlayerPrefs.SetInt("next_map_pieces_event_count_by_roland", nextMapPiecesEventCount[4]);
                break;
        }

        return remainDoEvent;
    }

    // 일부러 정보를 되돌림 (맵 이벤트 아이템은 가져오지 못함.
    public void RevertNextMapPiecesEventCount(MAP_STATE mapState) {
        // Uses the same map-to-slot shift as UpdateNextMapPiecesEventCount, but sets a short
        // countdown of 2 or 3 without checking piece counts.
        switch (mapState) {
            case MAP_STATE.FOREST:
                nextMapPiecesEventCount[0] = MapEventShortRandomValue();
                PlayerPrefs.SetInt("next_map_pieces_event_count_by_wasteland", nextMapPiecesEventCount[0]);
                break;
            case MAP_STATE.WASTE_LAND:
                nextMapPiecesEventCount[1] = MapEventShortRandomValue();
                PlayerPrefs.SetInt("next_map_pieces_event_count_by_swamp", nextMapPiecesEventCount[1]);
                break;
            case MAP_STATE.SWAMP:
                nextMapPiecesEventCount[2] = MapEventShortRandomValue();
                PlayerPrefs.SetInt("next_map_pieces_event_count_by_cave", nextMapPiecesEventCount[2]);
                break;
            case MAP_STATE.CAVE:
                nextMapPiecesEventCount[3] = MapEventShortRandomValue();
                PlayerPrefs.SetInt("next_map_pieces_event_count_by_ruins", nextMapPiecesEventCount[3]);
                break;
            case MAP_STATE.RUINS:
                nextMapPiecesEventCount[4] = MapEventShortRandomValue();
                PlayerPrefs.SetInt("next_map_pieces_event_count_by_roland", nextMapPiecesEventCount[4]);
                break;
        }
    }

    /// <summary>
    /// Zeroes the five piece counts, rolls new countdowns of 5 to 7, writes everything to prefs and
    /// reads the counts back.
    /// </summary>
    public void ResetMapPiecesCount() {
        PlayerPrefs.SetInt("map_pieces_count_by_wasteland", 0);
        PlayerPrefs.SetInt("map_pieces_count_by_swamp", 0);
        PlayerPrefs.SetInt("map_pieces_count_by_cave", 0);
        PlayerPrefs.SetInt("map_pieces_count_by_ruins", 0);
        PlayerPrefs.SetInt("map_pieces_count_by_roland", 0);
        mapPiecesCount[0] = PlayerPrefs.GetInt("map_pieces_count_by_wasteland");
        mapPiecesCount[1] = PlayerPrefs.GetInt("map_pieces_count_by_swamp");
        mapPiecesCount[2] = PlayerPrefs.GetInt("map_pieces_count_by_cave");
        mapPiecesCount[3] = PlayerPrefs.GetInt("map_pieces_count_by_ruins");
        mapPiecesCount[4] = PlayerPrefs.GetInt("map_pieces_count_by_roland");

        nextMapPiecesEventCount[0] = MapEventRandomValue();
        nextMapPiecesEventCount[1] = MapEventRandomValue();
        nextMapPiecesEventCount[2] = MapEventRandomValue();
        nextMapPiecesEventCount[3] = MapEventRandomValue();
        nextMapPiecesEventCount[4] = MapEventRandomValue();

        PlayerPrefs.SetInt("next_map_pieces_event_count_by_wasteland", nextMapPiecesEventCount[0]);
        PlayerPrefs.SetInt("next_map_pieces_event_count_by_swamp", nextMapPiecesEventCount[1]);
        PlayerPrefs.SetInt("next_map_pieces_event_count_by_cave", nextMapPiecesEventCount[2]);
        PlayerPrefs.SetInt("next_map_pieces_event_count_by_ruins", nextMapPiecesEventCount[3]);
        PlayerPrefs.SetInt("next_map_pieces_event_count_by_roland", nextMapPiecesEventCount[4]);
    }

    /// <summary>
    /// Counts down every event whose startMap is mapState, then saves remainTurn for all events,
    /// including the ones not touched.
    /// </summary>
    public void UpdateNextEventCount(MAP_STATE mapState) {
        for(int i=0; i<eventDataArr.Length; i++) {
            if(eventDataArr[i].startMap == mapState) {
                NowEvent(eventDataArr[i]);
            }
        }

        instance.SaveEventDataRemainTurn();
    }

    private void NowEvent(EventData eventData) {
        // A remainTurn of exactly -10 is left alone: no countdown and no activation.
        if(eventData.remainTurn == -10) {
            return;
        }

        eventData.remainTurn--;

        // At 0 or below the event refills: the first time with a long 5 to 7 and shouldBeActive
        // set, afterwards with a short 2 or 3. Example: remainTurn 1 becomes 0 and then 6 on the
        // first firing.
        if(eventData.remainTurn <= 0) {
            if (eventData.shouldBeActive) {
                eventData.remainTurn = MapEventShortRandomValue();
            } else {
                eventData.remainTurn = MapEventRandomValue();
                eventData.shouldBeActive = true;
            }

            // The ID is listed once, however many times the countdown fires.
            if (!
                activedEventID_List.Exists(value => {
                    return value.Equals(eventData.id);
                })
            ) {
                activedEventID_List.Add(eventData.id);
            }
        }        
    }


    #region NPC Visit System Functions

    /// <summary>
    /// Picks at most one log event per call, checking the map's own slots first and COLLECT_FOOD
    /// last. Each check decrements that slot's countdown, so a check that does not fire still uses
    /// up a step, and slots already at their max are skipped entirely.
    /// </summary>
    public LogData CalculateNextLogEvent(MAP_STATE map) {
        LogData newLogData = null;
        switch (map) {
            case MAP_STATE.FOREST:
                if (logEventCountMax[(int)LOG_EVENT_TYPE.FOREST_RANDOM2] > logEventCount[(int)LOG_EVENT_TYPE.FOREST_RANDOM2]) {
                    newLogData = UpdateLogEventForAllMap((int)LOG_EVENT_TYPE.FOREST_RANDOM2);
                    if (newLogData != null) {
                        return newLogData;
                    }
                }
                // In forest and wasteland the RANDOM1 slot is checked only after RANDOM2 has
                // reached its max. While RANDOM2 is still active and did not fire, RANDOM1's
                // countdown is not touched.
                if (logEventCountMax[(int)LOG_EVENT_TYPE.FOREST_RANDOM1] > logEventCount[(int)LOG_EVENT_TYPE.FOREST_RANDOM1] && logEventCountMax[(int)LOG_EVENT_TYPE.FOREST_RANDOM2] <= logEventCount[(int)LOG_EVENT_TYPE.FOREST_RANDOM2]) {
                    newLogData = UpdateLogEventForAllMap((int)LOG_EVENT_TYPE.FOREST_RANDOM1);
                    if (newLogData != null) {
                        return newLogData;
                    }
                }
                break;
            case MAP_STATE.WASTE_LAND:
                if (logEventCountMax[(int)LOG_EVENT_TYPE.WASTELAND_RANDOM2] > logEventCount[(int)LOG_EVENT_TYPE.WASTELAND_RANDOM2]) {
                    newLogData = UpdateLogEventForAllMap((int)LOG_EVENT_TYPE.WASTELAND_RANDOM2);
                    if (newLogData != null) {
                        return newLogData;
                    }
                }
                if (logEventCountMax[(int)LOG_EVENT_TYPE.WASTELAND_RANDOM1] > logEventCount[(int)LOG_EVENT_TYPE.WASTELAND_RANDOM1] && logEventCountMax[(int)LOG_EVENT_TYPE.WASTELAND_RANDOM2] <= logEventCount[(int)LOG_EVENT_TYPE.WASTELAND_RANDOM2]) {
                    newLogData = UpdateLogEventForAllMap((int)LOG_EVENT_TYPE.WASTELAND_RANDOM1);
                    if (newLogData != null) {
                        return newLogData;
                    }
                }
                break;
            case MAP_STATE.SWAMP:
                if (logEventCountMax[(int)LOG_EVENT_TYPE.SWAMP_RANDOM1] > logEventCount[(int)LOG_EVENT_TYPE.SWAMP_RANDOM1]) {
                    newLogData = UpdateLogEventForAllMap((int)LOG_EVENT_TYPE.SWAMP_RANDOM1);
                    if (newLogData != null) {
                        return newLogData;
                    }
                }
                break;
            case MAP_STATE.CAVE:
                if (logEventCountMax[(int)LOG_EVENT_TYPE.CAVE_RANDOM1] > logEventCount[(int)LOG_EVENT_TYPE.CAVE_RANDOM1]) {
                    newLogData = UpdateLogEventForAllMap((int)LOG_EVENT_TYPE.CAVE_RANDOM1);
                    if (newLogData != null) {
                        return newLogData;
                    }
                }
                break;
            case MAP_STATE.RUINS:
                if (logEventCountMax[(int)LOG_EVENT_TYPE.RUINS_RANDOM2] > logEventCount[(int)LOG_EVENT_TYPE.RUINS_RANDOM2]) {
                    newLogData = UpdateLogEventForAllMap((int)LOG_EVENT_TYPE.RUINS_RANDOM2);
                    if (newLogData != null) {
                        return newLogData;
                    }
                }
                // Unlike forest and wasteland, ruins and roland check RANDOM1 whenever RANDOM2 did
                // not fire, so both countdowns can move in one call.
                if (logEventCountMax[(int)LOG_EVENT_TYPE.RUINS_RANDOM1] > logEventCount[(int)LOG_EVENT_TYPE.RUINS_RANDOM1]) {
                    newLogData = UpdateLogEventForAllMap((int)LOG_EVENT_TYPE.RUINS_RANDOM1);
                    if (newLogData != null) {
                        return newLogData;
                    }
                }
                break;
            case MAP_STATE.ROLAND:
                if (logEventCountMax[(int)LOG_EVENT_TYPE.ROLAND_RANDOM2] > logEventCount[(int)LOG_EVENT_TYPE.ROLAND_RANDOM2]) {
                    newLogData = UpdateLogEventForAllMap((int)LOG_EVENT_TYPE.ROLAND_RANDOM2);
                    if (newLogData != null) {
                        return newLogData;
                    }
                }
                if (logEventCountMax[(int)LOG_EVENT_TYPE.ROLAND_RANDOM1] > logEventCount[(int)LOG_EVENT_TYPE.ROLAND_RANDOM1]) {
                    newLogData = UpdateLogEventForAllMap((int)LOG_EVENT_TYPE.ROLAND_RANDOM1);
                    if (newLogData != null) {
                        return newLogData;
                    }
                }
                break;
        }

        // Reached when no map slot fired, and for any map without a case above. Returns null when
        // COLLECT_FOOD is at its max or its countdown does not reach 0.
        if (logEventCountMax[(int)LOG_EVENT_TYPE.COLLECT_FOOD] > logEventCount[(int)LOG_EVENT_TYPE.COLLECT_FOOD]) {
            newLogData = UpdateLogEventForAllMap((int)LOG_EVENT_TYPE.COLLECT_FOOD);
            if (newLogData != null) {
                return newLogData;
            }
        }

        return newLogData;
    }

    private LogData UpdateLogEventForAllMap(int index) {
        LogData newLogData = null;
        // Trace for a slot with countdown 1 and interval 7: it becomes 0, is reset to 7, its count
        // rises through UpdateLogEvent and the LogData is returned. With countdown 3 it becomes 2,
        // is saved, and null is returned.
        logEventNextCount[index]--;
        if (logEventNextCount[index] <= 0) {
            logEventNextCount[index] = logEventNextIntervalCount[index];
            newLogData = UpdateLogEvent((LOG_EVENT_TYPE)index);
            PlayerPrefs.SetInt("LOG_EVENT_" + ((LOG_EVENT_TYPE)index).ToString() + "_NEXT_COUNT", logEventNextCount[index]);
            return newLogData;
        } else {
            PlayerPrefs.SetInt("LOG_EVENT_" + ((LOG_EVENT_TYPE)index).ToString() + "_NEXT_COUNT", logEventNextCount[index]);
            return null;
        }
    }

    public LogData UpdateLogEvent(LOG_EVENT_TYPE logEventType) {
        // The count clamps at logEventCountMax, and the returned LogData carries the clamped
        // count, so a slot already at its max returns that max again.
        logEventCount[(int)logEventType]++;
        if (logEventCount[(int)logEventType] > logEventCountMax[(int)logEventType]) {
            logEventCount[(int)logEventType] = logEventCountMax[(int)logEventType];
        }
        PlayerPrefs.SetInt("LOG_EVENT_" + logEventType.ToString(), logEventCount[(int)logEventType]);
        return new LogData(logEventType, logEventCount[(int)logEventType]);
    }

    public void RevertLogEvent(LOG_EVENT_TYPE logEventType, int index) {
        // Touches two separate slots: logEventType's count goes down by one while the countdown at
        // index is set to logEventRevertCount. They refer to the same slot only when index equals
        // (int)logEventType.
        logEventCount[(int)logEventType]--;
        logEventNextCount[index] = logEventRevertCount;

        PlayerPrefs.SetInt("LOG_EVENT_" + ((LOG_EVENT_TYPE)index).ToString() + "_NEXT_COUNT", logEventNextCount[index]);
        PlayerPrefs.SetInt("LOG_EVENT_" + logEventType.ToString(), logEventCount[(int)logEventType]);
    }

    /// <summary>
    /// Same as above, for the slot of the log's own type.
    /// </summary>
    public void RevertLogEvent(LogData logData) {
        // Example: a count of 3 with any countdown becomes a count of 2 with a countdown of 2, and
        // both keys are saved.
        logEventCount[(int)logData.logEventType]--;
        logEventNextCount[(int)logData.logEventType] = logEventRevertCount;

        PlayerPrefs.SetInt("LOG_EVENT_" + logData.logEventType.ToString() + "_NEXT_COUNT", logEventNextCount[(int)logData.logEventType]);
        PlayerPrefs.SetInt("LOG_EVENT_" + logData.logEventType.ToString(), logEventCount[(int)logData.logEventType]);
    }

    public void LoadLogEvent() {
        // Missing keys read as PlayerPrefs' default of 0, so a slot that was never saved has count
        // 0 and countdown 0, and fires on its first check.
        for(int i=0; i<logEventCount.Length; i++) {
            logEventCount[i] = PlayerPrefs.GetInt("LOG_EVENT_" + ((LOG_EVENT_TYPE)i).ToString());
            logEventNextCount[i] = PlayerPrefs.GetInt("LOG_EVENT_" + ((LOG_EVENT_TYPE)i).ToString() + "_NEXT_COUNT");
        }
    }

    public void ResetLogEvent() {
        // Zeroes every count and sets each countdown to its logEventNextInitCount, in memory and
        // in prefs.
        for(int i=0; i<logEventCount.Length; i++) {
            logEventCount[i] = 0;
            PlayerPrefs.SetInt("LOG_EVENT_" + ((LOG_EVENT_TYPE)i).ToString(), 0);
            PlayerPrefs.SetInt("LOG_EVENT_" + ((LOG_EVENT_TYPE)i).ToString() + "_NEXT_COUNT", logEventNextInitCount[i]);
            logEventNextCount[i] = logEventNextInitCount[i];
        }
    }

    public void ResetNPC_VisitAbleCount() {
        // Cloned so that visit updates never write into initNPC_visitAbleCount.
        NPC_visitAbleCount = (int[])initNPC_visitAbleCount.Clone();
    }

    /// <summary>
    /// Marks the NPC VISITED and returns true only if it was UNVISITED; LOCK, UNUSED and VISITED
    /// entries return false. The table may then be refreshed by ClearNPC_VisitAbleCount.
    /// </summary>
    public bool CheckNPC_VisitAbleCount(int npcIndex) {
        bool isAbleVisit = false;
        if (NPC_visitAbleCount[npcIndex] == (int)NPC_VISIT_COUNT_STATE.UNVISITED) {
            NPC_visitAbleCount[npcIndex] = (int)NPC_VISIT_COUNT_STATE.VISITED;
            isAbleVisit = true;
        }

        ClearNPC_VisitAbleCount();

        return isAbleVisit;
    }

    /// <summary>
    /// unvisited counts the entries still UNVISITED. The reset to UNVISITED happens only when that
    /// count is 0.
    /// </summary>
    private void ClearNPC_VisitAbleCount() {
        // Example with states [UNUSED, VISITED, UNVISITED, LOCK, LOCK, UNUSED]: visiting index 2
        // marks it VISITED, which leaves no UNVISITED entry, so indices 1 and 2 both go back to
        // UNVISITED. UNUSED and LOCK entries are never changed.
        int unvisited = 0;
        for (int i = 0; i < NPC_visitAbleCount.Length; i++) {
            if (NPC_visitAbleCount[i] == (int)NPC_VISIT_COUNT_STATE.UNVISITED) {
                unvisited++;
            }
        }

        if (unvisited == 0) {
            for (int i = 0; i < NPC_visitAbleCount.Length; i++) {
                if (NPC_visitAbleCount[i] == (int)NPC_VISIT_COUNT_STATE.VISITED) {
                    NPC_visitAbleCount[i] = (int)NPC_VISIT_COUNT_STATE.UNVISITED;
                }
            }
        }
    }

    public void PrintNPC_VisitAbleCount() {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("NPC 방문정보 [");

        for (int i = 0; i < NPC_visitAbleCount.Length; i++) {
            if (NPC_visitAbleCount[i] == (int)NPC_VISIT_COUNT_STATE.UNUSED) {
                sb.Append("사용안함");
            } else if (NPC_visitAbleCount[i] == (int)NPC_VISIT_COUNT_STATE.LOCK) { 
                sb.Append("락");
            } else if (NPC_visitAbleCount[i] == (int)NPC_VISIT_COUNT_STATE.UNVISITED) {
                sb.Append("미방문");
            } else if (NPC_visitAbleCount[i] == (int)NPC_VISIT_COUNT_STATE.VISITED) { 
                sb.Append("방문");
            }

            if (i == NPC_visitAbleCount.Length - 1) {
                sb.Append("]");
            } else {
                sb.Append(",");
            }
        }
    }

    public void PrintLogEvent() {

        //data1 = forest-1, 
        //data2 = wasteland-1
        //data3 = swamp-1
        //data4 = cave-1
        //data5 = ruins-1
        //data6 = roland-1 
        //data7 = forest-2
        //data8 = wasteland-2
        //data9 = ruins-2
        //data10 = 식량획득
        //data11 = forest-3
        //data12 = roland-2
        //data13 = ruins-3
        int[] data1 = new int[logEventCount.Length];
        int[] data2 = new int[logEventCount.Length];
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        System.Text.StringBuilder sb2 = new System.Text.StringBuilder();
        System.Text.StringBuilder sb3 = new System.Text.StringBuilder();
        System.Text.StringBuilder sb4 = new System.Text.StringBuilder();

        for (int i = 0; i < logEventCount.Length; i++) {
            data1[i] = PlayerPrefs.GetInt("LOG_EVENT_" + ((LOG_EVENT_TYPE)i).ToString());
            data2[i] = PlayerPrefs.GetInt("LOG_EVENT_" + ((LOG_EVENT_TYPE)i).ToString() + "_NEXT_COUNT");

            sb.Append(((LOG_EVENT_TYPE)i).ToString());
            sb.Append(" = ");
            sb.Append(data1[i]);
            sb.Append("   ");

            sb2.Append(((LOG_EVENT_TYPE)i).ToString());
            sb2.Append(" = ");
            sb2.Append(data2[i]);
            sb2.Append("   ");

            sb3.Append(((LOG_EVENT_TYPE)i).ToString());
            sb3.Append(" = ");
            sb3.Append(logEventCount[i]);
            sb3.Append("   ");

            sb4.Append(((LOG_EVENT_TYPE)i).ToString());
            sb4.Append(" = ");
            sb4.Append(logEventNextCount[i]);
            sb4.Append("   ");
        }
    }
    #endregion
    #endregion
    #region tool upgrade
    private void LoadTools() {
        // Tool state is owned by ToolsManager; this only triggers its load during LoadAll.
        ToolsManager.instance.LoadTools();
    }
    #endregion

    #region item

    private void LoadEquipmentItem() {
        XmlDataLoader.instance.LoadCurrentEquipmentXml();
    }

    /// <summary>
    /// 장착 장비 SAVE
    /// </summary>
    public void SaveEquipmentItem() {
        // Persists curEquipmentItemList through XmlDataLoader.
        XmlDataLoader.instance.SaveCurrentEquipmentXml();
    }

    /// <summary>
    /// 장착장비 초기화
    /// </summary>
    public void ResetEquipmentItem() {
        // Clears only the five slot references in memory; curEquipmentItemList and the saved XML
        // stay as they are.
        HeadSlot = null;
        BodySlot = null;
        HandSlot = null;
        clothesSlot = null;
        activeSlot = null;
    }

    private void LoadDiamond() {
        // A first launch starts with 200 gems.
        if (!PlayerPrefs.HasKey("diamond")) {
            PlayerPrefs.SetInt("diamond", 200);
        }

        gems = PlayerPrefs.GetInt("diamond");
    }

    public void SaveDiamond() {
        PlayerPrefs.SetInt("diamond", gems);
    }


    /// <summary>
    /// 기본 아이템 로드
    /// </summary>
    private void LoadCommonItems() {

        // foodDataList names get keys too, but only names in itemNameArr are copied into
        // curItemsDic. The first passes make sure each key exists, so the last pass reads either a
        // saved count or 0.
        for (int i = 0; i < foodDataList.Count; i++) {
            if (!PlayerPrefs.HasKey(foodDataList[i].name)) {
                PlayerPrefs.SetInt(foodDataList[i].name, 0);
            }
        }

        for (int i = 0; i < itemNameArr.Length; i++) {
            if (!PlayerPrefs.HasKey(itemNameArr[i])) {
                PlayerPrefs.SetInt(itemNameArr[i], 0);
            }
        }

        int dictValue = -1;
        for (int i = 0; i < itemNameArr.Length; i++) {
            // Existing dictionary entries are overwritten and absent ones added, so reloading does
            // not throw on keys already present.
            if (curItemsDic.TryGetValue(itemNameArr[i], out dictValue)) {
                curItemsDic[itemNameArr[i]] = PlayerPrefs.GetInt(itemNameArr[i]);
            } else {
                curItemsDic.Add(itemNameArr[i], PlayerPrefs.GetInt(itemNameArr[i]));
            }
        }
    }

    /// <summary>
    /// 아이템 초기화
    /// </summary>
    private void ResetCommonItems() {
        // Writes 0 for every food and item key, then refreshes curItemsDic from those zeros.
        for (int i = 0; i < foodDataList.Count; i++) {
            PlayerPrefs.SetInt(foodDataList[i].name, 0);
        }

        for (int i = 0; i < itemNameArr.Length; i++) {
            PlayerPrefs.SetInt(itemNameArr[i], 0);
        }

        int dictValue = -1;
        for (int i = 0; i < itemNameArr.Length; i++) {
            if (curItemsDic.TryGetValue(itemNameArr[i], out dictValue)) {
                curItemsDic[itemNameArr[i]] = PlayerPrefs.GetInt(itemNameArr[i]);
            } else {
                curItemsDic.Add(itemNameArr[i], PlayerPrefs.GetInt(itemNameArr[i]));
            }
        }
    }

    /// <summary>
    /// 기본 아이템 SAVE
    /// </summary>
    public void SaveCommonItems() {
        // Writes only the itemNameArr entries, each of which must be in curItemsDic;
        // LoadCommonItems and ResetCommonItems both ensure that.
        for (int i = 0; i < itemNameArr.Length; i++) {
            PlayerPrefs.SetInt(itemNameArr[i], curItemsDic[itemNameArr[i]]);
        }
    }

    /// <summary>
    /// 캐릭터데이터 SAVE
    /// </summary>
    public void SaveCharacter() {
        // Only current hp, hunger and mental are stored; the max values and combat stats come from
        // the template on each load. hp is saved as a float and the other two as ints.
        PlayerPrefs.SetFloat("Character_Hp", curMyCharacterData.hp);
        PlayerPrefs.SetInt("Character_Hunger", curMyCharacterData.hunger);
        PlayerPrefs.SetInt("Character_Mental", curMyCharacterData.mental);
    }

    /// <summary>
    /// 캐릭터 데이터 로드
    /// </summary>
    private void LoadCharacter() {
        // Missing vitals default to the first template's maxima, whichever character is selected.
        // Name, stats and maxima come from the selected template, and current vitals come from
        // prefs. dmg is copied element by element into the existing array, which must already hold
        // two values.
        int index = (int)curCharacterIndex;

        if (!PlayerPrefs.HasKey("Character_Hp")) {
            PlayerPrefs.SetFloat("Character_Hp", myCharacterDataList[0].maxHp);
        }
        if (!PlayerPrefs.HasKey("Character_Hunger")) {
            PlayerPrefs.SetInt("Character_Hunger", myCharacterDataList[0].maxHunger);
        }
        if (!PlayerPrefs.HasKey("Character_Mental")) {
            PlayerPrefs.SetInt("Character_Mental", myCharacterDataList[0].maxMental);
        }

        curMyCharacterData.name = myCharacterDataList[index].name;
        curMyCharacterData.dpName = myCharacterDataList[index].dpName;
        curMyCharacterData.curExp = myCharacterDataList[index].curExp;

        curMyCharacterData.hp = PlayerPrefs.GetFloat("Character_Hp");
        curMyCharacterData.hunger = PlayerPrefs.GetInt("Character_Hunger");
        curMyCharacterData.mental = PlayerPrefs.GetInt("Character_Mental");
        curMyCharacterData.dmg[0] = myCharacterDataList[index].dmg[0];
        curMyCharacterData.dmg[1] = myCharacterDataList[index].dmg[1];
        curMyCharacterData.crit = myCharacterDataList[index].crit;
        curMyCharacterData.luck = myCharacterDataList[index].luck;
        curMyCharacterData.acc = myCharacterDataList[index].acc;
        curMyCharacterData.evade = myCharacterDataList[index].evade;
        curMyCharacterData.df = myCharacterDataList[index].df;
        curMyCharacterData.maxHp = myCharacterDataList[index].maxHp;
        curMyCharacterData.maxHunger = myCharacterDataList[index].maxHunger;
        curMyCharacterData.maxMental = myCharacterDataList[index].maxMental;
        curMyCharacterData.scripts = new List<string>(myCharacterDataList[index].scripts);
    }

    /// <summary>
    /// 6주차용 - 구조물, 양봉장, 덫, 건조대 
    /// </summary>
    private void LoadFarmObjectsCount() {
        // Missing keys are seeded with farmMadeCnt, the in-memory farm tally at call time, which
        // is 0 unless something changed it earlier.
        if (!PlayerPrefs.HasKey("FarmMadeCnt")) {
            PlayerPrefs.SetInt("FarmMadeCnt", farmMadeCnt);
        }
        if (!PlayerPrefs.HasKey("BeehiveMadeCnt")) {
            PlayerPrefs.SetInt("BeehiveMadeCnt", farmMadeCnt);
        }
        if (!PlayerPrefs.HasKey("TrapMadeCnt")) {
            PlayerPrefs.SetInt("TrapMadeCnt", farmMadeCnt);
        }
        if (!PlayerPrefs.HasKey("DryingLackMadeCnt")) {
            PlayerPrefs.SetInt("DryingLackMadeCnt", farmMadeCnt);
        }
        if (!PlayerPrefs.HasKey("FarmObjectsMadeCnt")) {
            PlayerPrefs.SetInt("FarmObjectsMadeCnt", farmMadeCnt);
        }

        farmMadeCnt = PlayerPrefs.GetInt("FarmMadeCnt");
        beehiveMadeCnt = PlayerPrefs.GetInt("BeehiveMadeCnt");
        trapMadeCnt = PlayerPrefs.GetInt("TrapMadeCnt");
        dryingLackMadeCnt = PlayerPrefs.GetInt("DryingLackMadeCnt");
        farmObjectsMadeCnt = PlayerPrefs.GetInt("FarmObjectsMadeCnt");
    }

    public void SaveFarmMadeCount() {
        // Both counters are incremented and saved together, keeping the combined total in step.
        farmMadeCnt++;
        PlayerPrefs.SetInt("FarmMadeCnt", farmMadeCnt);

        farmObjectsMadeCnt++;
        PlayerPrefs.SetInt("FarmObjectsMadeCnt", farmObjectsMadeCnt);
    }

    public void SaveBeehiveMadeCount() {
        beehiveMadeCnt++;
        PlayerPrefs.SetInt("BeehiveMadeCnt", beehiveMadeCnt);

        farmObjectsMadeCnt++;
        PlayerPrefs.SetInt("FarmObjectsMadeCnt", farmObjectsMadeCnt);
    }

    public void SaveTrapMadeCount() {
        trapMadeCnt++;
        PlayerPrefs.SetInt("TrapMadeCnt", trapMadeCnt);

        farmObjectsMadeCnt++;
        PlayerPrefs.SetInt("FarmObjectsMadeCnt", farmObjectsMadeCnt);
    }

    public void SaveDryingLackMadeCount() {
        dryingLackMadeCnt++;
        PlayerPrefs.SetInt("DryingLackMadeCnt", dryingLackMadeCnt);

        farmObjectsMadeCnt++;
        PlayerPrefs.SetInt("FarmObjectsMadeCnt", farmObjectsMadeCnt);
    }


    /// <summary>
    /// 캐릭터 초기화
    /// </summary>
    public void ResetCharacter() {
        // Writes the first template's name, maxima and stats to the Character_ keys and reads them
        // back. LoadCharacter reads only the hp, hunger and mental keys from this set.
        PlayerPrefs.SetString("Character_Name", myCharacterDataList[0].name);
        PlayerPrefs.SetFloat("Character_Hp", myCharacterDataList[0].maxHp);
        PlayerPrefs.SetInt("Character_Hunger", myCharacterDataList[0].maxHunger);
        PlayerPrefs.SetInt("Character_Mental", myCharacterDataList[0].maxMental);
        PlayerPrefs.SetFloat("Character_Low_Dmg", myCharacterDataList[0].dmg[0]);
        PlayerPrefs.SetFloat("Character_High_Dmg", myCharacterDataList[0].dmg[1]);
        PlayerPrefs.SetInt("Character_Crit", myCharacterDataList[0].crit);
        PlayerPrefs.SetInt("Character_Luck", myCharacterDataList[0].luck);
        PlayerPrefs.SetInt("Character_Acc", myCharacterDataList[0].acc);
        PlayerPrefs.SetInt("Character_Evade", myCharacterDataList[0].evade);
        PlayerPrefs.SetFloat("Character_Df", myCharacterDataList[0].df);
        PlayerPrefs.SetInt("Character_maxHp", myCharacterDataList[0].maxHp);
        PlayerPrefs.SetInt("Character_maxHunger", myCharacterDataList[0].maxHunger);
        PlayerPrefs.SetInt("Character_maxMental", myCharacterDataList[0].maxMental);

        curMyCharacterData.name = PlayerPrefs.GetString("Character_Name");
        curMyCharacterData.hp = PlayerPrefs.GetFloat("Character_Hp");
        curMyCharacterData.hunger = PlayerPrefs.GetInt("Character_Hunger");
        curMyCharacterData.mental = PlayerPrefs.GetInt("Character_Mental");
        curMyCharacterData.dmg[0] = PlayerPrefs.GetFloat("Character_Low_Dmg");
        curMyCharacterData.dmg[1] = PlayerPrefs.GetFloat("Character_High_Dmg");
        curMyCharacterData.crit = PlayerPrefs.GetInt("Character_Crit");
        curMyCharacterData.luck = PlayerPrefs.GetInt("Character_Luck");
        curMyCharacterData.acc = PlayerPrefs.GetInt("Character_Acc");
        curMyCharacterData.evade = PlayerPrefs.GetInt("Character_Evade");
        curMyCharacterData.df = PlayerPrefs.GetFloat("Character_Df");
        curMyCharacterData.maxHp = PlayerPrefs.GetInt("Character_maxHp");
        curMyCharacterData.maxHunger = PlayerPrefs.GetInt("Character_maxHunger");
        curMyCharacterData.maxMental = PlayerPrefs.GetInt("Character_maxMental");
    }

    /// <summary>
    /// 시즌데이터 SAVE
    /// </summary>
    public void SaveSeason() {
        // Enum states are stored as their int values; LoadSeason casts them back.
        PlayerPrefs.SetInt("Season_Day", (int)curSeasonData.dayState);
        PlayerPrefs.SetInt("Season_State", (int)curSeasonData.seasonState);
        PlayerPrefs.SetInt("Season_D_Hunger", curSeasonData.hunger);
        PlayerPrefs.SetInt("Season_D_Hp", curSeasonData.hp);
        PlayerPrefs.SetInt("Season_D_Mental", curSeasonData.mental);
        PlayerPrefs.SetInt("Season_DayTime", curSeasonData.dayTime);
        PlayerPrefs.SetInt("Season_SeasonTime", curSeasonData.seasonTime);
    }

    /// <summary>
    /// 시즌 데이터 로드
    /// </summary>
    private void LoadSeason() {
        // Missing keys take 0 for the day and season states, the first season's rates and full
        // timers from ShareInternalDataManager.
        if (!PlayerPrefs.HasKey("Season_Day")) {
            PlayerPrefs.SetInt("Season_Day", 0);
        }
        if (!PlayerPrefs.HasKey("Season_State")) {
            PlayerPrefs.SetInt("Season_State", 0);
        }
        if (!PlayerPrefs.HasKey("Season_D_Hunger")) {
            PlayerPrefs.SetInt("Season_D_Hunger", seasonDataList[0].hunger);
        }
        if (!PlayerPrefs.HasKey("Season_D_Hp")) {
            PlayerPrefs.SetInt("Season_D_Hp", seasonDataList[0].hp);
        }
        if (!PlayerPrefs.HasKey("Season_D_Mental")) {
            PlayerPrefs.SetInt("Season_D_Mental", seasonDataList[0].mental);
        }
        if (!PlayerPrefs.HasKey("Season_DayTime")) {
            PlayerPrefs.SetInt("Season_DayTime", ShareInternalDataManager.instance.maxDayTime);
        }
        if (!PlayerPrefs.HasKey("Season_SeasonTime")) {
            PlayerPrefs.SetInt("Season_SeasonTime", ShareInternalDataManager.instance.maxSeasonTime);
        }

        curSeasonData.dayState = (DAY_STATE)PlayerPrefs.GetInt("Season_Day");
        curSeasonData.seasonState = (SEASON_STATE)PlayerPrefs.GetInt("Season_State");
        curSeasonData.hunger = PlayerPrefs.GetInt("Season_D_Hunger");
        curSeasonData.hp = PlayerPrefs.GetInt("Season_D_Hp");
        curSeasonData.mental = PlayerPrefs.GetInt("Season_D_Mental");
        curSeasonData.dayTime = PlayerPrefs.GetInt("Season_DayTime");
        curSeasonData.seasonTime = PlayerPrefs.GetInt("Season_SeasonTime");
        // seasonTimeDataList is indexed by the season state's int value, so that list must be
        // ordered by SEASON_STATE.
        curSeasonData.dayMaxValue = seasonTimeDataList[(int)curSeasonData.seasonState].day;

        UpdateSeasonData();
    }

    /// <summary>
    /// 시즌 데이터 초기화
    /// </summary>
    private void ResetSeason() {
        // Same values as LoadSeason's first-run defaults, but written unconditionally.
        PlayerPrefs.SetInt("Season_Day", 0);
        PlayerPrefs.SetInt("Season_State", 0);
        PlayerPrefs.SetInt("Season_D_Hunger", seasonDataList[0].hunger);
        PlayerPrefs.SetInt("Season_D_Hp", seasonDataList[0].hp);
        PlayerPrefs.SetInt("Season_D_Mental", seasonDataList[0].mental);
        PlayerPrefs.SetInt("Season_DayTime", ShareInternalDataManager.instance.maxDayTime);
        PlayerPrefs.SetInt("Season_SeasonTime", ShareInternalDataManager.instance.maxSeasonTime);

        curSeasonData.dayState = (DAY_STATE)PlayerPrefs.GetInt("Season_Day");
        curSeasonData.seasonState = (SEASON_STATE)PlayerPrefs.GetInt("Season_State");
        curSeasonData.hunger = PlayerPrefs.GetInt("Season_D_Hunger");
        curSeasonData.hp = PlayerPrefs.GetInt("Season_D_Hp");
        curSeasonData.mental = PlayerPrefs.GetInt("Season_D_Mental");
        curSeasonData.dayTime = PlayerPrefs.GetInt("Season_DayTime");
        curSeasonData.seasonTime = PlayerPrefs.GetInt("Season_SeasonTime");
        curSeasonData.dayMaxValue = seasonTimeDataList[(int)curSeasonData.seasonState].day;

        UpdateSeasonData();
    }

    /// <summary>
    /// 겨울옷 착용 횟수 SAVE
    /// </summary>
    private void SaveClothes() {
        // LoadClothes reads this value back.
        PlayerPrefs.SetInt("Clothes", curClothes);
    }

    /// <summary>
    /// 겨울옷 착용 횟수 LOAD
    /// </summary>
    private void LoadClothes() {
        if (!PlayerPrefs.HasKey("Clothes")) {
            PlayerPrefs.SetInt("Clothes", 0);
        }

        curClothes = PlayerPrefs.GetInt("Clothes");
    }

    /// <summary>
    /// 겨울옷 착용 횟수 초기화
    /// </summary>
    private void ResetClothes() {
        PlayerPrefs.SetInt("Clothes", 0);
        curClothes = PlayerPrefs.GetInt("Clothes");
    }

    /// <summary>
    /// 시즌별 낮밤 바뀌는 시간 변경 
    /// </summary>
    private void UpdateSeasonData() {
        // Copies each season time entry's day into every seasonDataList entry with the same
        // seasonState. Seasons without a match keep their old dayMaxValue.
        for (int i = 0; i < seasonDataList.Count; i++) {
            seasonTimeDataList.ForEach(value => {
                if (seasonDataList[i].seasonState == value.seasonState) {
                    seasonDataList[i].dayMaxValue = value.day;
                }
            });
        }
    }

    /// <summary>
    /// 아이템 추가
    /// </summary>
    /// <param name="itemIndex">인덱스</param>
    /// <param name="cnt">개수</param>
    public void AddCommonItem(ITEM_INDEX itemIndex, int cnt) {
        // DIAMOND goes to gems. Any other item adds to curItemsDic under its lowercase enum name,
        // which must already be a key; no floor or cap is applied.
        if(itemIndex == ITEM_INDEX.DIAMOND) {
            gems += cnt;
            return;
        } else {
            curItemsDic[itemIndex.ToString().ToLower()] += cnt;
        }
    }

    /// <summary>
    /// 아이템 차감
    /// </summary>
    /// <param name="itemIndex">인덱스</param>
    /// <param name="cnt">개수</param>
    public void SubtractCommonItem(ITEM_INDEX itemIndex, int cnt) {
        // DIAMOND reduces gems; any other item reduces the count stored under its lowercase enum
        // name.
        string name = itemIndex.ToString().ToLower();

        if(itemIndex == ITEM_INDEX.DIAMOND) {
            gems -= cnt;
            return;
        } else {
            curItemsDic[itemIndex.ToString().ToLower()] -= cnt;
        }        
    }

    /// <summary>
    /// 아이템 직접 세팅
    /// </summary>
    public void SetCommonItem(ITEM_INDEX itemIndex, int cnt) {
        // Overwrites the count outright. The same key rule as AddCommonItem applies, except that
        // the indexer setter adds a key that is missing.
        if(itemIndex == ITEM_INDEX.DIAMOND) {
            gems = cnt;
            return;
        } else {
            curItemsDic[itemIndex.ToString().ToLower()] = cnt;
        }
    }


    public int GetCommonItem(ITEM_INDEX itemIndex) {
        // NONE returns 0 without a dictionary lookup. Any other non-diamond value must be a key in
        // curItemsDic.
        switch (itemIndex) {
            case ITEM_INDEX.DIAMOND:
                return gems;
            case ITEM_INDEX.NONE:
                return 0;
            default:
                return curItemsDic[itemIndex.ToString().ToLower()];
        }
    }

    public string GetItemNameToIndex(ITEM_INDEX itemIndex) {
        return itemIndex.ToString().ToLower();
    }

    public ITEM_INDEX GetItemIndexToName(string name) {
        // Inverse of GetItemNameToIndex: upper-cases the name and parses it. Enum.Parse throws
        // ArgumentException for a name that is not a member.
        return (ITEM_INDEX)Enum.Parse(typeof(ITEM_INDEX), name.ToUpper());
    }

    public ITEM_DATA_CATEGORY GetItemCatagoryToIndex(ITEM_INDEX itemIndex) {
        // Fixed category table. Unlisted members fall to ETC, which GetItemOutLineColor shows in
        // the same green as MATERIAL.
        switch (itemIndex) {
            case ITEM_INDEX.DIAMOND:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.LOG:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.STONE:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.BERRY:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.POTATO:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.CORN:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.WHEAT:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.HONEY:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.RED_MUSHROOM:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.BLUE_MUSHROOM:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.GREEN_MUSHROOM:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.VIOLET_MUSHROOM:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.YELLOW_MUSHROOM:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.SMALL_MEAT:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.MEAT:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.MONSTER_MEAT:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.POISON:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.HERB:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.MOLD:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.SMALL_HEALING_POTION:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.HEALING_POTION:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.WIND_POTION:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.BLESSING_POTION:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.BRIGHTENING_POTION:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.VITAL_POTION:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.ANTI_POISON:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.BANDAGE:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.OIL:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.BERRY_PIE:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.POTATO_SALAD:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.COOKIE:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.CORN_SOUP:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.BAKED_RED_MUSHROOM:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.BAKED_BLUE_MUSHROOM:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.BAKED_SMALL_MEAT:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.BAKED_MEAT:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.BAKED_MONSTER_MEAT:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.MEAT_SOUP:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.GRILLED_SKEWERS:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.HONEY_HAM:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.PIZZA:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.LOLLIPOP:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.MUSHROOM_SOUP:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.MUSHROOM_LASAGNA:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.MONSTER_SOUP:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.BRANCH:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.GRASS:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.FUR:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.BONE:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.WOLF_TEETH:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.GHOST_TEETH:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.RED_STONE:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.YELLOW_STONE:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.BEAR_FUR:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.GOLEM_S_HEART:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.BEHEMOTH_S_HAND:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.HYDRA_S_TEETH:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.ROPE:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.TWINE:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.BOARDS:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.STONE_BLOCK:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.SMALL_JERKY:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.JERKY:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.MONSTER_JERKY:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.RAT:
                return ITEM_DATA_CATEGORY.LIVING_THINGS;
            case ITEM_INDEX.BLUE_BIRD:
                return ITEM_DATA_CATEGORY.LIVING_THINGS;
            case ITEM_INDEX.RED_BIRD:
                return ITEM_DATA_CATEGORY.LIVING_THINGS;
            case ITEM_INDEX.BLUE_FEATHER:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.RED_FEATHER:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.reqTier:
                return ITEM_DATA_CATEGORY.ETC;
            case ITEM_INDEX.TIER0_HELMET:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER0_ARMOR:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER0_SWORD:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER0_SPEAR:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER0_AXE:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER1_HELMET:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER1_ARMOR:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER1_SWORD:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER1_SPEAR:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER1_AXE:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER2_HELMET:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER2_ARMOR:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER2_SWORD:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER2_SPEAR:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER2_AXE:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER3_HELMET:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER3_ARMOR:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER3_SWORD:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER3_SPEAR:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER3_AXE:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER4_HELMET:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER4_ARMOR:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER4_SWORD:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER4_SPEAR:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER4_AXE:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.BEAR_HAT:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.GOLEM_ARMOR:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.BEHEMOTH_GAUNTLET:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.HYDRA_SCYTHE:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER5_HELMET:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER5_ARMOR:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER5_SWORD:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER5_SPEAR:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TIER5_AXE:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.RAIN_COAT:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.WINTER_COAT:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.TORCH:
                return ITEM_DATA_CATEGORY.EQUIPMENT;
            case ITEM_INDEX.BAGUETTE:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.BEER:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.CERAMIC:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.ROLAND_JERKY:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.ROLAND_STEEL:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.SOUL_STONE:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.WHISKY:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.WINE:
                return ITEM_DATA_CATEGORY.FOOD;
            case ITEM_INDEX.ROLAND_EMBLEM:
                return ITEM_DATA_CATEGORY.MATERIAL;
            case ITEM_INDEX.OGRE_HORN:
                return ITEM_DATA_CATEGORY.MATERIAL;
            default:
                return ITEM_DATA_CATEGORY.ETC;
        }
    }

    public BOX_LOOTING_CATEGORY GetMonsterNameToLootingCategory(string name) {
        // Names not listed, including blood_wolf, bear and the other names only
        // GetMonsterNameToIndex handles, return NONE.
        switch (name) {
            // 기본 몬스터 
            case "rabbit":
                return BOX_LOOTING_CATEGORY.DEFAULT_MONSTER;
            case "squirrel":
                return BOX_LOOTING_CATEGORY.DEFAULT_MONSTER;
            case "wolf":
                return BOX_LOOTING_CATEGORY.DEFAULT_MONSTER;

            // 숲
            case "mole":
                return BOX_LOOTING_CATEGORY.FOREST_MONSTER;
            case "boar":
                return BOX_LOOTING_CATEGORY.FOREST_MONSTER;
            case "buffalo":
                return BOX_LOOTING_CATEGORY.FOREST_MONSTER;
            // 폐허
            case "snake":
                return BOX_LOOTING_CATEGORY.WASTE_LAND_MONSTER;
            case "beetle":
                return BOX_LOOTING_CATEGORY.WASTE_LAND_MONSTER;
            case "scorpion":
                return BOX_LOOTING_CATEGORY.WASTE_LAND_MONSTER;
            // 늪
            case "frog":
                return BOX_LOOTING_CATEGORY.SWAMP_MONSTER;
            case "mosquito":
                return BOX_LOOTING_CATEGORY.SWAMP_MONSTER;
            case "fly":
                return BOX_LOOTING_CATEGORY.SWAMP_MONSTER;
            // 동굴
            case "bat":
                return BOX_LOOTING_CATEGORY.CAVE_MONSTER;
            case "spider":
                return BOX_LOOTING_CATEGORY.CAVE_MONSTER;
            case "skeleton":
                return BOX_LOOTING_CATEGORY.CAVE_MONSTER;
            // 괴담
            case "imp":
                return BOX_LOOTING_CATEGORY.RUINS_MONSTER;
            case "zombie":
                return BOX_LOOTING_CATEGORY.RUINS_MONSTER;
            case "skeleton_warrior":
                return BOX_LOOTING_CATEGORY.RUINS_MONSTER;
            // 화상길
            case "cursed_roland_guard":
                return BOX_LOOTING_CATEGORY.ROLAND_MONSTER;
            case "cursed_roland_mage":
                return BOX_LOOTING_CATEGORY.ROLAND_MONSTER;
            case "cursed_roland_warrior":
                return BOX_LOOTING_CATEGORY.ROLAND_MONSTER;
            // 밤
            case "ghost":
                return BOX_LOOTING_CATEGORY.NIGHT_MONSTER;
            default:
                return BOX_LOOTING_CATEGORY.NONE;
        }
    }

    public MONSTER_KIND GetMonsterNameToIndex(string name) {
        // Unknown names fall through to BLOOD_WOLF rather than to a NONE value.
        switch (name) {
            case "rabbit":
                return MONSTER_KIND.RABBIT;
            case "squirrel":
                return MONSTER_KIND.SQUIRREL;
            case "wolf":
                return MONSTER_KIND.WOLF;
            case "mole":
                return MONSTER_KIND.MOLE;
            case "boar":
                return MONSTER_KIND.BOAR;
            case "buffalo":
                return MONSTER_KIND.BUFFALO;
            case "snake":
                return MONSTER_KIND.SNAKE;
            case "beetle":
                return MONSTER_KIND.BEETLE;
            case "scorpion":
                return MONSTER_KIND.SCORPION;
            case "frog":
                return MONSTER_KIND.FROG;
            case "mosquito":
                return MONSTER_KIND.MOSQUITO;
            case "fly":
                return MONSTER_KIND.FLY;
            case "bat":
                return MONSTER_KIND.BAT;
            case "spider":
                return MONSTER_KIND.SPIDER;
            case "skeleton":
                return MONSTER_KIND.SKELETON;
            case "imp":
                return MONSTER_KIND.IMP;
            case "zombie":
                return MONSTER_KIND.ZOMBIE;
            case "skeleton_warrior":
                return MONSTER_KIND.SKELETON_WARRIOR;
            case "cursed_roland_guard":
                return MONSTER_KIND.CURSED_ROLAND_GUARD;
            case "cursed_roland_mage":
                return MONSTER_KIND.CURSED_ROLAND_MAGE;
            case "cursed_roland_warrior":
                return MONSTER_KIND.CURSED_ROLAND_WARRIOR;
            case "ghost":
                return MONSTER_KIND.GHOST;
            case "blood_wolf":
                return MONSTER_KIND.BLOOD_WOLF;
            case "dark_wolf":
                return MONSTER_KIND.DARK_WOLF;
            case "bear":
                return MONSTER_KIND.BEAR;
            case "behemoth":
                return MONSTER_KIND.BEHEMOTH;
            case "hydra":
                return MONSTER_KIND.HYDRA;
            case "golem":
                return MONSTER_KIND.GOLEM;
            case "ogre":
                return MONSTER_KIND.OGRE;
            case "cursed_roland_knight":
                return MONSTER_KIND.CURSED_ROLAND_KNIGHT;
        }

        return MONSTER_KIND.BLOOD_WOLF;
    }

    public string GetCharacterNameToIndex(CHARACTER_INDEX index) {
        // Lowercase names, so a result passed through ToUpper gives the key prefix used for
        // per-character experience, such as ALICE.
        switch (index) {
            case CHARACTER_INDEX.ALICE:
                return "alice";
            case CHARACTER_INDEX.DAISY:
                return "daisy";
            case CHARACTER_INDEX.JACK:
                return "jack";
        }
        return "none";
    }

    public CHARACTER_INDEX GetCharacterIndexToName(string name) {
        switch (name) {
            case "alice":
                return CHARACTER_INDEX.ALICE;
            case "daisy":
                return CHARACTER_INDEX.DAISY;
            case "jack":
                return CHARACTER_INDEX.JACK;
        }
        return CHARACTER_INDEX.NONE;
    }

    /// <summary>
    /// 장착 슬릇 번호 찾기
    /// </summary>
    public int FindSlotNumber(string name) {

        // Returns 0 when the name is in none of the arrays, so callers cannot tell that apart from
        // a slot whose EQUIPMENT_SLOT_NUMBER value is 0.
        for(int i=0; i<headSlotArr.Length; i++) {
            if (headSlotArr[i].Equals(name)) {
                return (int)EQUIPMENT_SLOT_NUMBER.HEAD_SLOT;
            }
        }
        for(int i=0; i<bodySlotArr.Length; i++) {
            if (bodySlotArr[i].Equals(name)) {
                return (int)EQUIPMENT_SLOT_NUMBER.BODY_SLOT;
            }
        }
        for(int i=0; i<handSlotArr.Length; i++) {
            if (handSlotArr[i].Equals(name)) {
                return (int)EQUIPMENT_SLOT_NUMBER.HAND_SLOT;
            }
        }
        for(int i=0; i<clothesSlotArr.Length; i++) {
            if (clothesSlotArr[i].Equals(name)) {
                return (int)EQUIPMENT_SLOT_NUMBER.CLOTHES_SLOT;
            }
        }
        for(int i=0; i<activeSlotArr.Length; i++) {
            if (activeSlotArr[i].Equals(name)) {
                return (int)EQUIPMENT_SLOT_NUMBER.ACTIVE_SLOT;
            }
        }
        return 0;
    }

    /// <summary>
    /// 블루프린트 name으로 제작 tier 찾기 
    /// </summary>
    public int FindReqTier(string name) {
        // All three lists are scanned in full and a later match overwrites an earlier one, so an
        // equipment blueprint wins over a material or cook blueprint with the same name. Returns
        // -1 when nothing matches.
        int reqTier = -1;

        cookBlueprintDataList.ForEach(value => {
            if (value.name.Equals(name)) {
                reqTier = value.reqTier;
            }
        });

        materialBlueprintDataList.ForEach(value => {
            if (value.name.Equals(name)) {
                reqTier = value.reqTier;
            }
        });

        equipmentBlueprintDataList.ForEach(value => {
            if(value.name.Equals(name)) {
                reqTier = value.reqTier;
            }
        });

        return reqTier;
    }

    public List<int> GetActivedNPC_IndexList_ToBitmask() {
        List<int> activedIndexList = new List<int>();
        
        // n is the position of each NPC_BITMASK member in Enum.GetValues order, which sorts by
        // value. A set flag adds that position to the list, not the flag's value.
        int n = 0;
        foreach (NPC_BITMASK value in Enum.GetValues(typeof(NPC_BITMASK))) {
            if(SharedFunc.BitmaskExists(bitmaskByNPC_TradeAble, value)) {
                activedIndexList.Add(n);
            }
            n++;
        }

        return activedIndexList;
    }

    public void SaveSurvivalDay() {
        // The best run is raised only when the current day exceeds it; the current day is saved
        // either way.
        if(ShareInternalDataManager.instance.curSurvivalDay > maxSurvivalDay) {
            maxSurvivalDay = ShareInternalDataManager.instance.curSurvivalDay;
            PlayerPrefs.SetInt("max_survival_day", maxSurvivalDay);
        }
        PlayerPrefs.SetInt("current_survival_day", ShareInternalDataManager.instance.curSurvivalDay);
    }

    public void AddExpPoint(int addExpPoint) {
        // Adds to the shared experience pool and to the current character's own total through
        // SaveCharacterExp, saving both.
        ShareInternalDataManager.instance.curExpPoint += addExpPoint;
        PlayerPrefs.SetInt("exp_point", ShareInternalDataManager.instance.curExpPoint);
        SaveCharacterExp(curMyCharacterData.name, addExpPoint);
    }

    public void UpdateDaisyLockState() {
        // Raises the lock state by one, caps it at 2 and saves it.
        ShareInternalDataManager.instance.daisyLockState++;
        if(ShareInternalDataManager.instance.daisyLockState > 2) {
            ShareInternalDataManager.instance.daisyLockState = 2;
        }
        PlayerPrefs.SetInt("daisy_lock_state", ShareInternalDataManager.instance.daisyLockState);
    }

    public void UpdateJackLockState() {
        ShareInternalDataManager.instance.jackLockState++;
        if (ShareInternalDataManager.instance.jackLockState > 2) {
            ShareInternalDataManager.instance.jackLockState = 2;
        }
        PlayerPrefs.SetInt("jack_lock_state", ShareInternalDataManager.instance.jackLockState);
    }

    private void InitVersion() {
        // Seeds both version keys with 100 on first run. before_version is never changed anywhere
        // else in this class.
        if(!PlayerPrefs.HasKey("before_version")) {
            PlayerPrefs.SetInt("before_version", 100);
        }

        if (!PlayerPrefs.HasKey("current_version")) {
            PlayerPrefs.SetInt("current_version", 100);
        }
    }

    public void SaveVersion() {
        InitVersion();
        StringBuilder sb = new StringBuilder();
        // Dots are removed and the digits parsed as one int, so version 1.2.3 becomes 123.
        // int.Parse throws FormatException if any part contains anything other than digits.
        string[] temp = Application.version.Split('.');
        for(int i=0; i<temp.Length; i++) {
            sb.Append(temp[i]);
        }
        PlayerPrefs.SetInt("current_version", int.Parse(sb.ToString()));
    }

    // 비 오는 턴당 감소값.
    public int GetDecreasedMentalValueOnWet() {
        // The penalty grows by 1 per 10 points of wetness: a wetCount of 0 to 9 gives 1, 37 gives
        // 4 and 100 gives 11.
        return wetCount / 10 + 1;
    }

    public void UpdateWetCount() {
        // 밤 낮 비 상관 없이 젖는 정도 증가.
        if (currentRainForce == RAIN_STATE.NONE) {
            return;
        }

        // Force index 1 adds 6, for example: a wetCount of 96 becomes 102 and is capped to 100
        // before saving.
        wetCount += intervalOfWetFromRainForceArr[(int)currentRainForce];
        if (wetCount > 100) {
            wetCount = 100;
        }

        SaveWetCount();
    }

    public void SaveWetCount() {
        PlayerPrefs.SetInt("wet_count", wetCount);
    }

    // 추위 페널티 값
    public int GetDecreasedMentalValueOnCold() {
        // Same formula and the same wetCount as the wet penalty.
        return wetCount / 10 + 1;
    }

    // 겨울 밤에 행동 시 추위 페널티 값.
    public void UpdateColdCount() {
        // Adds 8 per call with the same cap of 100, whatever the rain state.
        wetCount += intervalOfColdFromWinter;
        if (wetCount > 100) {
            wetCount = 100;
        }

        SaveWetCount();
    }

    public Color32 GetItemOutLineColor(ITEM_DATA_CATEGORY category) {
        // Colours are RGBA with full alpha. ETC and unknown categories share MATERIAL's green.
        switch (category) {
            case ITEM_DATA_CATEGORY.EQUIPMENT:
                //90 90 90
                return new Color32(90, 90, 90, 255);
            case ITEM_DATA_CATEGORY.FOOD:
                //255 220 0
                return new Color32(255, 220, 0, 255);
            case ITEM_DATA_CATEGORY.MATERIAL:
                //70 200 0
                return new Color32(70, 200, 00, 255);
            case ITEM_DATA_CATEGORY.LIVING_THINGS:
                //0 120 255
                return new Color32(0, 120, 255, 255);
            case ITEM_DATA_CATEGORY.ETC:
                // 70 200 0
                return new Color32(70, 200, 0, 255);
            default:
                // 70 200 0
                return new Color32(70, 200, 0, 255);
        }
    }

    #endregion

    #region Print

    public static void PrintMonsterData() {
        monsterDataList.ForEach(value => {
        });
    }

    public static void PrintBackpackUpgradeData() {
        backpackUpgradeDataList.ForEach(value => {
            foreach (KeyValuePair<string, int> dic in value.dicData) {
            }
        });
    }

    public static void PrintFoodData() {
        foodDataList.ForEach(value => {
            foreach (KeyValuePair<string, int> dic in value.dicData) {
            }
        });
    }

    public static void PrintCookBlueprintData() {
        cookBlueprintDataList.ForEach(value => {
            foreach (KeyValuePair<string, int> dic in value.dicData) {
            }
        });
    }

    public static void PrintMaterialBlueprintData() {
        materialBlueprintDataList.ForEach(value => {
            foreach (KeyValuePair<string, int> dic in value.dicData) {
            }
        });
    }

    public static void PrintEquipmentData() {
        equipmentDataList.ForEach(value => {
        });
    }

    public static void PrintEquipmentBlueprintData() {
        equipmentBlueprintDataList.ForEach(value => {
            foreach (KeyValuePair<string, int> dic in value.dicData) {
            }
        });
    }

    public static void PrintWorkbenchUpgradeData() {
        workbenchUpgradeDataList.ForEach(value => {
            foreach (KeyValuePair<string, int> dic in value.dicData) {
            }
        });
    }

    public static void PrintCookingPotUpgradeData() {
        cookingPotUpgradeDataList.ForEach(value => {
            foreach (KeyValuePair<string, int> dic in value.dicData) {
            }
        });
    }

    public static void PrintSeasonData() {
        seasonDataList.ForEach(value => {
        });
    }

    public static void PrintMonsterLootingDataList() {
        monsterLootingDataList.ForEach(value => {
            value.lootingItemList.ForEach(value2 => {
            });
        });
    }

    public static void PrintMyCharacterDataList() {
        myCharacterDataList.ForEach(value => {
        });
    }

    public static void PrintCurrentEquipmentItem() {
        curEquipmentItemList.ForEach(value => {
        });
    }

    public static void PrintBoxLootingDataList() {
        boxLootingDataListOnlyForItems.ForEach(season => {
            season.boxLootingDataList.ForEach(item => {
            });
        });
    }

    public static void PrintCurrentCharacterData() {

    }

    public static void PrintCurrentSeasonData() {
    }

    public static void PrintCurrentItemData() {
        foreach (KeyValuePair<string, int> dic in curItemsDic) {
            string str = string.Format("Key = {0}, Value = {1}", dic.Key, dic.Value);
        }
    }

    public static void PrintSurvivalDayData() {
    }

    public static void PrintNPC_Data() {
        foreach (NPC_Data npcData in npcDataList) {

            foreach (NPC_TradeData tradeData in npcData.tradeDataList) {
                foreach (NPC_TradeItemData tradeItemData in tradeData.tradeItemDataList) {
                    foreach (KeyValuePair<string, int> pair in tradeItemData.dicData) {
                    }
                }

                foreach (NPC_TradeUpgradeData tradeUpgradeData in npcData.tradeUpgradeDataList) {
                    foreach (KeyValuePair<string, int> pair in tradeUpgradeData.dicData) {
                    }
                }
            }
        }
    }
    #endregion

    #region private Functions
    /// <summary>
    /// Random.Range with int arguments excludes the maximum, so this returns 5, 6 or 7.
    /// </summary>
    private int MapEventRandomValue() {
        return UnityEngine.Random.Range(5, 8);
    }
    /// <summary>
    /// Returns 2 or 3, for the same reason.
    /// </summary>
    private int MapEventShortRandomValue() {
        return UnityEngine.Random.Range(2, 4);
    }
    #endregion
}
