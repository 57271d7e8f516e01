/*
 * Runs the game's round loop as a scene singleton. ChangeRound advances the clock, weather, light
 * and map round, and ChangeRoundItem then fills that round with a monster or chests and applies
 * per-round upkeep. The lobby, farm, sleep, battle and menu transition methods switch
 * ShareInternalDataManager's gameState and mapState and turn the matching buttons on or off. Hp,
 * hunger and mental all pass through UpdateCharacterState, which clamps them and triggers game
 * over. An equipment item counts as equipped when its slot number is positive. Item counts live in
 * LocalData.curItemsDic, are mirrored into ItemPanalManager and are saved through LocalData and
 * XmlDataLoader.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Most state is read from and written to static LocalData fields and other singletons' instance
/// fields, so the order of calls inside each method decides what those collaborators see.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake with no check, so if two GameManagers exist, callers of
    /// GameManager.instance reach whichever one woke last.
    /// </summary>
    public static GameManager instance;

    /// <summary>
    /// The player object handed to BattleManager for chest, field and boss battles. Raid battles
    /// pass Character.instance.gameObject instead.
    /// </summary>
    public GameObject objCharacter = null;
    /// <summary>
    /// Set from outside to the stored torch button that AutoReleaseTorch should unequip. Both
    /// AutoReleaseTorch and Reset set it back to null, so each assignment triggers at most one
    /// automatic release.
    /// </summary>
    [HideInInspector] public StoredItemBtn autoTurnOffTorchItemBtn = null;

    /// <summary>
    /// Gate for ChangeRound, which returns early while this is false and clears it once it gets
    /// past the gate. ChangeRoundItem sets it again only for raid, scheduled-boss or new-boss
    /// rounds, and Reset sets it for a fresh run. After a normal round, EnableRoundChangeFlag has
    /// to be called again before the next ChangeRound can advance.
    /// </summary>
    public bool roundChangeFlag = true;

    /// <summary>
    /// One Item per chest made this round, appended by MakeChestItemIndex in creation order. A
    /// chest's position in this list is the index that SetItemBtnsUI, CheckChest and CorGetItem
    /// use. ResetChestItemIndex empties it.
    /// </summary>
    private List<Item> curChestIndexList = new List<Item>();

    /// <summary>
    /// Potion item indexes, used only to choose the crafting sound in MakeItemByBlueprint.
    /// </summary>
    private ITEM_INDEX[] potionIndexArr = new ITEM_INDEX[] {
        ITEM_INDEX.SMALL_HEALING_POTION,
        ITEM_INDEX.HEALING_POTION,
        ITEM_INDEX.WIND_POTION,
        ITEM_INDEX.BLESSING_POTION,
        ITEM_INDEX.BRIGHTENING_POTION,
        ITEM_INDEX.VITAL_POTION,
        ITEM_INDEX.ANTI_POISON,
        ITEM_INDEX.OIL
    };

    /// <summary>
    /// Food item indexes that make MakeItemByBlueprint play the MAKE_FOOD sound.
    /// </summary>
    private ITEM_INDEX[] foodIndexArr = new ITEM_INDEX[] {
        ITEM_INDEX.BERRY_PIE,
        ITEM_INDEX.COOKIE,
        ITEM_INDEX.BAKED_SMALL_MEAT,
        ITEM_INDEX.BAKED_MEAT,
        ITEM_INDEX.BAKED_MONSTER_MEAT,
        ITEM_INDEX.BAKED_RED_MUSHROOM,
        ITEM_INDEX.BAKED_BLUE_MUSHROOM,
        ITEM_INDEX.GRILLED_SKEWERS,
        ITEM_INDEX.HONEY_HAM,
        ITEM_INDEX.PIZZA,
        ITEM_INDEX.LOLLIPOP,
    };

    /// <summary>
    /// Bowl food item indexes that make MakeItemByBlueprint play the MAKE_BOWL_FOOD sound instead
    /// of the plain food sound.
    /// </summary>
    private ITEM_INDEX[] bowlFoodIndexArr = new ITEM_INDEX[] {
        ITEM_INDEX.POTATO_SALAD,
        ITEM_INDEX.CORN_SOUP,
        ITEM_INDEX.MEAT_SOUP,
        ITEM_INDEX.MUSHROOM_SOUP,
        ITEM_INDEX.MUSHROOM_LASAGNA,
        ITEM_INDEX.MONSTER_SOUP,
    };


    /// <summary>
    /// Written by UpdateDate just before it recomputes the season. CheckCharacterState compares it
    /// with the new season to swap the wet/cold icon, so that comparison only works after
    /// UpdateDate has run in the same round.
    /// </summary>
    private SEASON_STATE preSeasonState;

    public UILabel lbVersion = null;

    /// <summary>
    /// MenuToRobbyByContinue reapplies saved equipment only while this is true and then clears it,
    /// so later continues in the same session skip UpdateCharacterAllEquipment.
    /// </summary>
    public bool bFirstRun = true;

    /// <summary>
    /// The last monster created by CheckChest, MakeMonster or CorConfirmBossBattle.
    /// StartBattleForBoss and PassBoss act on it, so the boss must be spawned by
    /// CorConfirmBossBattle before either of them is called.
    /// </summary>
    private GameObject objMonster = null;

    /// <summary>
    /// Set to true by UpdateDate when the season changes and back to false by Reset.
    /// </summary>
    public bool seasonMeshChangeAble = false;

    /// <summary>
    /// State to return to after a raid. StartBattleForRaid records it, CorDelayForBeforeState
    /// restores it, and Reset puts it back to NONE.
    /// </summary>
    private GAME_STATE beforeGameState = GAME_STATE.NONE;

    public ScreenEffectBasic screenEffect;

    IEnumerator CorAutoClick = null;

    /// <summary>
    /// Handle of the delayed campfire-effect coroutine. CheckLight stops it before starting a new
    /// one, so at most one such delay is pending.
    /// </summary>
    private IEnumerator corCampfireEffectActive = null;

    /// <summary>
    /// Handle of the delayed new-map notice. InGameToRobby stops the previous one before starting
    /// another, so quick returns to the lobby do not stack notices.
    /// </summary>
    private IEnumerator corCheckSuccessedEvent = null;

    public GameObject objRobbyBtnRoot = null;

    public ADD_EVENT_CALLBACK addEventCallback = ADD_EVENT_CALLBACK.NONE;

    /// <summary>
    /// Copied from the head of MapPanalManager.curMapRoundStateList in ChangeRound before the next
    /// round is generated. ChangeRoundItem reads it to choose between a battle and chests.
    /// </summary>
    private MAP_ROUND_STATE curMapRoundState;

    public Camera threeD_Cam;

    public Camera twoD_Cam;

    /// <summary>
    /// The day state before UpdateDate's recomputation. The ambient loop sound is changed only when
    /// this differs from the new state.
    /// </summary>
    private DAY_STATE preDayState;

    /// <summary>
    /// Awake sets manualHeight on this root, and the field of view of sub3D_Cam, from the screen's
    /// aspect ratio.
    /// </summary>
    public UIRoot uiRoot = null;
    public Camera sub3D_Cam = null;

    /// <summary>
    /// CorReposition moves these top UI elements down and the NPC trade button left.
    /// </summary>
    public Transform[] tfTopUIs;
    public Transform tfNPC_trade_btn;

    /// <summary>
    /// Set by Sleep from ShareInternalDataManager.isRaid. SleepEnd skips the campfire caution arrow
    /// while it is true.
    /// </summary>
    private bool bNoArrow = false;

    /// <summary>
    /// Unity calls Awake before any Start, so instance is already set when other objects' Start
    /// methods reach GameManager.instance. It also keeps the screen awake and caps the frame rate
    /// at 60.
    /// </summary>
    private void Awake()
    {
        instance = this;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Application.targetFrameRate = 60;

        float screenWidth = Screen.width;
        float screenHeight = Screen.height;

        // Height over width picks the layout. For example, 2400x1080 gives 2.22 and uses
        // manualHeight 3600 with field of view 67, while 1920x1080 gives 1.78 and uses 2880 with
        // 60.
        float ratio = screenHeight / screenWidth;

        if (ratio >= 1.8f)
        {
            uiRoot.manualHeight = 3600;
            sub3D_Cam.fieldOfView = 67;
        }
        else
        {
            uiRoot.manualHeight = 2880;
            sub3D_Cam.fieldOfView = 60;
        }
    }

    /// <summary>
    /// After half a second, moves every tfTopUIs entry down 150 local units and the trade button
    /// left 130. The offsets are added to the current positions, so running it twice moves them
    /// twice as far.
    /// </summary>
    IEnumerator CorReposition()
    {
        yield return new WaitForSeconds(0.5f);

        Vector3 pos;

        for (int a = 0; a < tfTopUIs.Length; a++)
        {
            pos = tfTopUIs[a].localPosition;
            pos.y -= 150;
            tfTopUIs[a].localPosition = pos;
        }

        pos = tfNPC_trade_btn.localPosition;
        pos.x -= 130;
        tfNPC_trade_btn.localPosition = pos;
    }

    /// <summary>
    /// Both Escape and Home open the exit confirmation panel. On Android, Unity reports the back
    /// button as KeyCode.Escape.
    /// </summary>
    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            ExitConfirmPanalManager.instance.In();
        }

        if (Input.GetKeyDown(KeyCode.Home))
        {
            ExitConfirmPanalManager.instance.In();
        }
    }

    /// <summary>
    /// Fills the day, season, hp, hunger and mental bars and the backpack count from LocalData.
    /// This relies on LocalData having been loaded before this Start runs.
    /// </summary>
    private void Start()
    {
        DayUI.instance.SetMaxDay(LocalData.curSeasonData.dayMaxValue);
        DayUI.instance.InitBar(LocalData.curSeasonData.dayTime);
        SeasonUI.instance.InitBar(LocalData.curSeasonData.seasonTime);
        HpBarUI.instance.InitBar(LocalData.curMyCharacterData.GetMaxHp(), LocalData.curMyCharacterData.hp);
        HungerBarUI.instance.InitBar(LocalData.curMyCharacterData.GetMaxHunger(), LocalData.curMyCharacterData.hunger);
        MentalBarUI.instance.InitBar(LocalData.curMyCharacterData.GetMaxMental(), LocalData.curMyCharacterData.mental);
        ItemPanalManager.instance.UpdateBackpackCount();
        // The label is the localized "version" text followed by Application.version.
        lbVersion.text = LocalData.languagePack.menuPanalDic["version"] + Application.version;
    }

    /// <summary>
    /// Returns every manager, button, effect and LocalData to a fresh-run state; GameOverToMenu
    /// calls it. Unity also invokes a MonoBehaviour method named Reset in the editor when the
    /// component is added or reset in the Inspector.
    /// </summary>
    private void Reset()
    {
        addEventCallback = ADD_EVENT_CALLBACK.NONE;
        ToolsManager.instance.ResetPlantedData();
        seasonMeshChangeAble = false;
        ShareInternalDataManager.instance.passBoss = false;
        RobbyBtnOverlapController(true);
        MenuBtnOverlapController(true);
        BackgroundColorController.instance.Reset();
        BackgroundMapController.instance.Reset();
        MonsterManager.instance.Reset();
        LandController.instance.Reset();
        ChestsManager.instance.Reset();
        ItemBtnManager.instance.Reset();
        BG_ItemManager.instance.Reset();
        RobbyManager.instance.Reset();
        JOMT_Btn.instance.Reset();
        BackpackBtn.instance.Reset();
        WorkBenchShortcutBtn.instance.Reset();
        CookingTableShortcutBtn.instance.Reset();
        Campfire.instance.Reset();
        BattleManager.instance.Reset();
        DayUI.instance.Reset();
        SeasonUI.instance.Reset();
        NightEffect.instance.Reset();
        DemagedEffect.instance.Reset();
        MentalEffect.instance.Reset();
        screenEffect.enabled = false;
        NextBtn.instance.Deactivate();
        HomeBtn.instance.Deactivate();
        SleepBtn.instance.Activate();
        JOMT_BTN_Controller.instance.Activate();
        EventLog_BTN_Controller.instance.Activate();
        FarmBtn.instance.Activate();
        OpenMapBtn.instance.Activate();
        RobbyToMenuBtn.instance.Activate();
        CloudManager.instance.Reset();
        WeatherManager.instance.Reset();
        SnowEffectController.instance.Reset();
        // A new run always starts from spring meshes and weather with the lobby map.
        MeshManager.instance.UpdateSeason(SEASON_STATE.SPRING, MAP_STATE.ROBBY);
        WeatherEffect.instance.SetWeather(SEASON_STATE.SPRING);
        ShareInternalDataManager.instance.Reset();
        LocalData.instance.ResetAll();
        ItemPanalManager.instance.Reset();
        InGameEventScheduleManager.instance.Reset();
        GoToCaveBtn.instance.Reset();
        GoToForestBtn.instance.Reset();
        GoToSwampBtn.instance.Reset();
        GoToWastelandBtn.instance.Reset();
        GoToRuinsBtn.instance.Reset();
        GoToRolandBtn.instance.Reset();
        // Lets the first ChangeRound of the next run advance.
        EnableRoundChangeFlag();
        BlockingClickPanal.instance.SetActive(false);
        beforeGameState = GAME_STATE.NONE;
        WorkBenchPanalManager.instance.Reset();
        CookingPanalManager.instance.Reset();
        EventLogPanalManager.instance.Reset();
        GuidePanalManager.instance.Reset();
        GuidePanalManager.instance.Out();
        RaidUI.instance.Reset();
        CharacterBuffUI.instance.Reset();
        BattleEffectUI.instance.Reset();
        JOMT_PanalManager.instance.JOMT_init();
        GameOverPanalManager.instance.Reset();
        AudioManager.instance.Reset();
        RobbyEventScheduleManager.instance.Reset();
        // Drops any pending automatic torch release from the previous run.
        autoTurnOffTorchItemBtn = null;

        CookpotController.instance.Init();
        WorkbenchController.instance.Init();
    }

    /// <summary>
    /// Adds a buff, or refreshes one that is already active. It returns true only when the kind was
    /// not in LocalData.curBuffList.
    /// </summary>
    public bool AddBuff(BuffInfo buff)
    {
        // An existing buff of the same kind takes the new count. For example, BUFF_DMG_UP with 3
        // turns left becomes 12 when a 12-turn buff arrives.
        LocalData.curBuffList.ForEach(value => {
            if(value.kind.Equals(buff.kind))
            {
                value.count = buff.count;
            }
        });
        
        // For a kind that was already present, the refresh above is the only effect: no second
        // entry is added, no particle plays and the UI is not updated.
        if (LocalData.curBuffList.Exists(value => { return value.kind.Equals(buff.kind); }))
        {
            return false;
        }

        LocalData.curBuffList.Add(buff);

        // Only the debuff kinds play a one-off particle here. Other kinds fall through to default.
        switch(buff.kind)
        {
            case BUFF_KIND.BUFF_ACC_DOWN:
                ParticleManager.instance.Active(PARTICLE.DEBUFF_ACC_DOWN);
                break;
            case BUFF_KIND.BUFF_CRIT_DOWN:
                ParticleManager.instance.Active(PARTICLE.DEBUFF_CRIT_DOWN);
                break;
            case BUFF_KIND.BUFF_LUCK_DOWN:
                ParticleManager.instance.Active(PARTICLE.DEBUFF_LUCK_DOWN);
                break;
            case BUFF_KIND.BUFF_DF_DOWN:
                ParticleManager.instance.Active(PARTICLE.DEBUFF_DF_DOWN);
                break;
            case BUFF_KIND.BUFF_DMG_DOWN:
                ParticleManager.instance.Active(PARTICLE.DEBUFF_DMG_DOWN);
                break;
            case BUFF_KIND.BUFF_EVADE_DOWN:
                ParticleManager.instance.Active(PARTICLE.DEBUFF_EVADE_DOWN);
                break;
            case BUFF_KIND.BUFF_HP_DOWN_BLEEDING:
                ParticleManager.instance.Active(PARTICLE.DEBUFF_BLEEDING_ONCE);
                break;
            case BUFF_KIND.BUFF_HP_DOWN_POISONING:
                ParticleManager.instance.Active(PARTICLE.DEBUFF_POISONING_ONCE);
                break;
            default:
                break;
        }

        // Rechecks the looping particles against the updated list before the buff icons are
        // refreshed.
        ParticleManager.instance.CheckLoopParticle();

        CharacterBuffUI.instance.UpdateUI(LocalData.curBuffList);
        return true;
    }

    /// <summary>
    /// Ticks every timed buff down by one turn and removes the ones that reach zero. It is called
    /// once per round from ChangeRoundItem and once per sleep from SleepEnd.
    /// </summary>
    public void BuffTurnUpdate()
    {
        List<BuffInfo> tmpList = new List<BuffInfo>();

        LocalData.curBuffList.ForEach(value => {
            // Buffs with count -1, such as the seasonal ones, never pass count > 0 and so are
            // permanent. A count of 2 becomes 1 on one call and 0 on the next, which removes the
            // buff.
            if(value.count > 0)
            {
                if((value.count -= 1) == 0)
                {
                    tmpList.Add(value);
                }
            }
        });

        // Expired buffs are collected first and removed afterwards, because List.ForEach does not
        // allow its own list to be changed while it runs.
        if (tmpList.Count > 0)
        {
            tmpList.ForEach(value =>
            {
                LocalData.curBuffList.Remove(value);
            });
        }

        // Saves the buff list even when nothing expired.
        XmlDataLoader.instance.SaveBuffXml();
    }

    /// <summary>
    /// Keeps exactly one permanent seasonal buff in the list: spring HP_UP, summer HEAT, fall
    /// HUNGER_UP, winter COLD. The other three are removed. CheckCharacterState turns these buffs
    /// into per-round hp, hunger and mental changes.
    /// </summary>
    private void ChangeRoundBuffController()
    {
        // 버프가 풀리는 조건
        List<BuffInfo> tmpBuffList = new List<BuffInfo>();
        switch (LocalData.curSeasonData.seasonState)
        {
            case SEASON_STATE.SPRING:

                if (!LocalData.curBuffList.Exists(value => { return value.kind.Equals(BUFF_KIND.BUFF_HP_UP); }))
                {
                    // A count of -1 marks it as permanent, so BuffTurnUpdate never expires it. The
                    // Exists check stops a second copy being added on later calls.
                    LocalData.curBuffList.Add(new BuffInfo(BUFF_KIND.BUFF_HP_UP, -1));
                }

                if (LocalData.curBuffList.Exists(value => { return value.kind.Equals(BUFF_KIND.BUFF_HEAT); }))
                {
                    tmpBuffList.Add(LocalData.curBuffList.Find(value => { return value.kind == BUFF_KIND.BUFF_HEAT; }));
                }
                if (LocalData.curBuffList.Exists(value => { return value.kind.Equals(BUFF_KIND.BUFF_HUNGER_UP); }))
                {
                    tmpBuffList.Add(LocalData.curBuffList.Find(value => { return value.kind == BUFF_KIND.BUFF_HUNGER_UP; }));
                }
                if (LocalData.curBuffList.Exists(value => { return value.kind.Equals(BUFF_KIND.BUFF_COLD); }))
                {
                    tmpBuffList.Add(LocalData.curBuffList.Find(value => { return value.kind == BUFF_KIND.BUFF_COLD; }));
                }
                break;
            case SEASON_STATE.SUMMER:

                if (!LocalData.curBuffList.Exists(value => { return value.kind.Equals(BUFF_KIND.BUFF_HEAT); }))
                {
                    LocalData.curBuffList.Add(new BuffInfo(BUFF_KIND.BUFF_HEAT, -1));
                }

                if (LocalData.curBuffList.Exists(value => { return value.kind.Equals(BUFF_KIND.BUFF_HP_UP); }))
                {
                    tmpBuffList.Add(LocalData.curBuffList.Find(value => { return value.kind == BUFF_KIND.BUFF_HP_UP; }));
                }
                if (LocalData.curBuffList.Exists(value => { return value.kind.Equals(BUFF_KIND.BUFF_HUNGER_UP); }))
                {
                    tmpBuffList.Add(LocalData.curBuffList.Find(value => { return value.kind == BUFF_KIND.BUFF_HUNGER_UP; }));
                }
                if (LocalData.curBuffList.Exists(value => { return value.kind.Equals(BUFF_KIND.BUFF_COLD); }))
                {
                    tmpBuffList.Add(LocalData.curBuffList.Find(value => { return value.kind == BUFF_KIND.BUFF_COLD; }));
                }
                break;
            case SEASON_STATE.FALL:

                if (!LocalData.curBuffList.Exists(value => { return value.kind.Equals(BUFF_KIND.BUFF_HUNGER_UP); }))
                {
                    LocalData.curBuffList.Add(new BuffInfo(BUFF_KIND.BUFF_HUNGER_UP, -1));
                }

                if (LocalData.curBuffList.Exists(value => { return value.kind.Equals(BUFF_KIND.BUFF_HP_UP); }))
                {
                    tmpBuffList.Add(LocalData.curBuffList.Find(value => { return value.kind == BUFF_KIND.BUFF_HP_UP; }));
                }
                if (LocalData.curBuffList.Exists(value => { return value.kind.Equals(BUFF_KIND.BUFF_HEAT); }))
                {
                    tmpBuffList.Add(LocalData.curBuffList.Find(value => { return value.kind == BUFF_KIND.BUFF_HEAT; }));
                }
                if (LocalData.curBuffList.Exists(value => { return value.kind.Equals(BUFF_KIND.BUFF_COLD); }))
                {
                    tmpBuffList.Add(LocalData.curBuffList.Find(value => { return value.kind == BUFF_KIND.BUFF_COLD; }));
                }

                break;
            case SEASON_STATE.WINTER:
                if (!LocalData.curBuffList.Exists(value => { return value.kind.Equals(BUFF_KIND.BUFF_COLD); }))
                {
                    LocalData.curBuffList.Add(new BuffInfo(BUFF_KIND.BUFF_COLD, -1));
                }

                if (LocalData.curBuffList.Exists(value => { return value.kind.Equals(BUFF_KIND.BUFF_HP_UP); }))
                {
                    tmpBuffList.Add(LocalData.curBuffList.Find(value => { return value.kind == BUFF_KIND.BUFF_HP_UP; }));
                }
                if (LocalData.curBuffList.Exists(value => { return value.kind.Equals(BUFF_KIND.BUFF_HEAT); }))
                {
                    tmpBuffList.Add(LocalData.curBuffList.Find(value => { return value.kind == BUFF_KIND.BUFF_HEAT; }));
                }
                if (LocalData.curBuffList.Exists(value => { return value.kind.Equals(BUFF_KIND.BUFF_HUNGER_UP); }))
                {
                    tmpBuffList.Add(LocalData.curBuffList.Find(value => { return value.kind == BUFF_KIND.BUFF_HUNGER_UP; }));
                }
                break;
            default:
                break;
        }

        // Removal is deferred to this point, mirroring BuffTurnUpdate.
        if (tmpBuffList.Count > 0)
        {
            tmpBuffList.ForEach(value =>
            {
                LocalData.curBuffList.Remove(value);
            });
        }

        XmlDataLoader.instance.SaveBuffXml();

        CharacterBuffUI.instance.UpdateUI(LocalData.curBuffList);
    }


    /// <summary>
    /// First half of moving to the next field round. It rolls back any unresolved event, and then,
    /// unless in battle or blocked by roundChangeFlag, changes the land, advances the date and
    /// weather, saves, decides boss and raid, and generates the next map round. ChangeRoundItem
    /// performs the second half.
    /// </summary>
    public void ChangeRound()
    {
        // Makes the lobby and in-game buttons clickable again. The backpack and character info
        // buttons are disabled right after, and the NO_BATTLE and lobby branches of
        // ChangeRoundItem enable them again.
        instance.RobbyBtnOverlapController(true);
        BackpackBtn.instance.Disable();
        CharacterInfoBtn.instance.Disable();
        CharacterInfoShortcutBtn.instance.Disable();

        // An event was triggered but not resolved before the round ended. Its map-piece count is
        // reverted and it is released, and its id is dropped from the active list so it can come
        // up again.
        if (InGameEventScheduleManager.instance.bEventOccured.eventObject != EVENT_OBJECT.NONE)
        {
            LocalData.instance.RevertNextMapPiecesEventCount(ShareInternalDataManager.instance.mapState);
            InGameEventScheduleManager.instance.bEventOccured.Reset();

            InGameEventScheduleManager.instance.ReleaseCurrentEvent();

            if( InGameEventScheduleManager.instance.selectedEventID != null)
            {
                LocalData.activedEventID_List.Remove(InGameEventScheduleManager.instance.selectedEventID);
            }
        }

        // Same rollback for a log event: LocalData reverts the stored log data, which is then
        // cleared.
        if (InGameEventScheduleManager.instance.bEventOccured.logEvent != LOG_EVENT_TYPE.NONE)
        {
            LocalData.instance.RevertLogEvent(InGameEventScheduleManager.instance.logData);
            InGameEventScheduleManager.instance.logData = null;
            InGameEventScheduleManager.instance.bEventOccured.Reset();

            InGameEventScheduleManager.instance.ReleaseCurrentEvent();
        }

        // Cleared even when no event was pending, so the next round starts without a selected
        // event.
        InGameEventScheduleManager.instance.selectedEventID = null;

        // Returns during battle and when the flag is off. The event rollbacks above have still run
        // in both cases.
        if (ShareInternalDataManager.instance.gameState == GAME_STATE.BATTLE)
            return;

        if (!roundChangeFlag)
            return;

        // Order matters from here: the date is advanced before the weather and color updates, so
        // those use the new dayTime and season.
        LandController.instance.ChangeLand();
        ChestsManager.instance.DeactiveAllObjectsSet();
        ItemBtnManager.instance.AllItemDisable();
        // Closes the gate so a second ChangeRound cannot advance again before the flag is set
        // back.
        DisableRoundChangeFlag();
        Character.instance.UpAndDown();
        UpdateDate();

        WeatherManager.instance.UpdateWeather();
        // Runs after UpdateWeather so that isRaining and isSwoning reflect this round's weather.
        WeatherAndDayAndNightControll();
        CheckLight(true);
        // CheckLight has just faded the fire light toward its proper value. ForceLightDown then
        // fades it to 0 for the transition, and the CheckLight call in ChangeRoundItem restores
        // it.
        ForceLightDown();

        CamTween.instance.NextTween();
        LocalData.instance.SaveCharacter();
        LocalData.instance.SaveSeason();

        // The background items animate out and in for the current map. Event scheduling then gets
        // its before-round update.
        BG_ItemManager.instance.OutIn(ShareInternalDataManager.instance.mapState);
        InGameEventScheduleManager.instance.BeforeUpdateForRoundChange();

        // A boss is possible only when the scheduled boss map equals the current map.
        if (InGameEventScheduleManager.instance.GetCurrentBossSchedule()
            == ShareInternalDataManager.instance.mapState)
        {
            InGameEventScheduleManager.instance.bossAble = true;
        }
        else
        {
            InGameEventScheduleManager.instance.bossAble = false;
        }

        bool bossAble = InGameEventScheduleManager.instance.bossAble;
        bool raidAble = InGameEventScheduleManager.instance.IsRaid();

        // Random.Range with int arguments excludes the upper bound, so this is 0..29 and the
        // golden dragon has a 1 in 30 chance. It only takes effect on RUINS and ROLAND, where it
        // sets LocalData.activateNewBoss.
        int goldenDragonAppearanceChance = Random.Range(0, 30);

        // 골드 드래곤의 등장
        if (goldenDragonAppearanceChance == 0)
        {            
            switch(ShareInternalDataManager.instance.mapState)
            {
                case MAP_STATE.RUINS:
                case MAP_STATE.ROLAND:
                    LocalData.activateNewBoss = true;
                    break;
            }
        }

        // The Next and Home buttons react to the coming round only when no boss, raid or new boss
        // is due. A battle round hides them, and a peaceful round fades them in.
        if (bossAble == false && raidAble == false && LocalData.activateNewBoss == false)
        {
            switch (MapPanalManager.instance.GetNextRound())
            {
                case MAP_ROUND_STATE.BATTLE:
                    NextBtn.instance.Deactivate();
                    HomeBtn.instance.Deactivate();
                    break;
                case MAP_ROUND_STATE.NO_BATTLE:
                    NextBtn.instance.AlphaTween();
                    HomeBtn.instance.AlphaTween();
                    break;
            }
        }

        // Read before MakeNextMapRound shifts the list. ChangeRoundItem later uses this value to
        // decide whether the round is a battle or a chest round.
        curMapRoundState = MapPanalManager.instance.curMapRoundStateList[0];

        // The guide panel is shifted with the round state that was just generated, not with the
        // current one.
        MAP_ROUND_STATE nextMapRoundState = MapPanalManager.instance.MakeNextMapRound();
        GuidePanalManager.instance.Shift(nextMapRoundState);

        JOMT_PanalManager.instance.UpdateJOMT_Turn();
        FightPanalManager.instance.Reset();
        ToolsManager.instance.GrowTools();
        ParticleManager.instance.StopLoopParticle();
    }

    /// <summary>
    /// Advances the clock by one step: dayTime wraps into seasonTime, seasonTime wraps into a new
    /// cycle, and the season and day/night state are derived from those counters. The UI, weather,
    /// meshes and ambient sound change only when their state actually changes.
    /// </summary>
    private void UpdateDate()
    {
        int dayTime = LocalData.curSeasonData.dayTime;
        int seasonTime = LocalData.curSeasonData.seasonTime;

        // For example, with maxDayTime 10, a dayTime of 10 becomes 11, wraps to 1, raises
        // seasonTime by one and grants one experience point.
        dayTime += 1;

        if (dayTime > ShareInternalDataManager.instance.maxDayTime)
        {
            dayTime = 1;
            seasonTime += 1;
            LocalData.instance.AddExpPoint(1);

            // The survival day count rises on each day wrap, except when the count is still 1 and
            // this wrap also ends the season cycle.
            if (!(ShareInternalDataManager.instance.curSurvivalDay == 1 &&
                seasonTime == ShareInternalDataManager.instance.maxSeasonTime + 1))
            {
                ShareInternalDataManager.instance.curSurvivalDay += 1;
                LocalData.instance.SaveSurvivalDay();
                SeasonUI.instance.SetDayCount(ShareInternalDataManager.instance.curSurvivalDay);
            }
        }

        LocalData.curSeasonData.dayTime = dayTime;
        DayUI.instance.SetDayTime(dayTime);

        // Past maxSeasonTime, the season counter restarts at 1. The survival day count is raised
        // here only when it is no longer 1.
        if (seasonTime > ShareInternalDataManager.instance.maxSeasonTime)
        {
            seasonTime = 1;

            if (ShareInternalDataManager.instance.curSurvivalDay != 1)
            {
                ShareInternalDataManager.instance.curSurvivalDay += 1;
                LocalData.instance.SaveSurvivalDay();
                SeasonUI.instance.SetDayCount(ShareInternalDataManager.instance.curSurvivalDay);
            }
        }

        LocalData.curSeasonData.seasonTime = seasonTime;
        SeasonUI.instance.SetSeasonTime(seasonTime);

        preSeasonState = LocalData.curSeasonData.seasonState;
        // The season is seasonTime divided by a quarter of maxSeasonTime, using integer division.
        // With maxSeasonTime 20 the divisor is 5, so seasonTime 7 gives 1 and seasonTime 20 gives
        // 4.
        LocalData.curSeasonData.seasonState = (SEASON_STATE)(LocalData.curSeasonData.seasonTime / (ShareInternalDataManager.instance.maxSeasonTime / 4));

        if (preSeasonState != LocalData.curSeasonData.seasonState)
        {
            // A quotient past WINTER's value, such as the last seasonTime of the cycle, is folded
            // back to SPRING.
            if (LocalData.curSeasonData.seasonState > SEASON_STATE.WINTER)
            {
                LocalData.curSeasonData.seasonState = SEASON_STATE.SPRING;
            }

            WeatherEffect.instance.SetWeather(LocalData.curSeasonData.seasonState);
            // Season change: the weather effect, the meshes and background for the current map,
            // and a yellow notice are updated. The flag records that the season meshes changed.
            seasonMeshChangeAble = true;

            MeshManager.instance.UpdateSeason(LocalData.curSeasonData.seasonState, ShareInternalDataManager.instance.mapState);
            BackgroundMapController.instance.SetMap(ShareInternalDataManager.instance.mapState, LocalData.curSeasonData.seasonState);
            Message.instance.ActiveMessage(LocalData.languagePack.commonDic["season_changed"], 1, 0.6f, Color.yellow);
        }

        preDayState = LocalData.curSeasonData.dayState;
        // The last step or steps of each day are night: any dayTime at or above the season's
        // dayMaxValue.
        if (dayTime >= LocalData.curSeasonData.dayMaxValue)
        {
            LocalData.curSeasonData.dayState = DAY_STATE.NIGHT_TIME;
        }
        else
        {
            LocalData.curSeasonData.dayState = DAY_STATE.DAY_TIME;
        }

        // The ambient loop is rebuilt only when day and night flip, with the current map, season
        // and rain state.
        if (preDayState != LocalData.curSeasonData.dayState)
        {
            AudioManager.instance.LoopSoundController(
                ShareInternalDataManager.instance.mapState,
                LocalData.curSeasonData.dayState,
                LocalData.curSeasonData.seasonState,
                WeatherManager.instance.isRaining
                );
        }

        // The sun dial and sun light are moved on every call, with their last argument false.
        DayUI.instance.SetMaxDay(LocalData.curSeasonData.dayMaxValue);

        DayRotate.instance.Move(LocalData.curSeasonData.dayMaxValue, LocalData.curSeasonData.dayTime, false);

        LightManager.instance.MoveSun(LocalData.curSeasonData.dayMaxValue, LocalData.curSeasonData.dayTime, false);
    }

    /// <summary>
    /// Chooses the sky and background colors and the sun light for the current dayTime, then
    /// updates the rain, cold and darkness protection flags from the equipped items. For example,
    /// with dayMaxValue 10, dayTime 1 or 9 is sunset, 2 to 8 is sunny, and 10 or more is night.
    /// </summary>
    private void WeatherAndDayAndNightControll()
    {
        // The step right after the day wraps and the step just before night both use the sunset
        // palette, with the sun light at 0.4.
        if ((LocalData.curSeasonData.dayMaxValue - 1) == LocalData.curSeasonData.dayTime || LocalData.curSeasonData.dayTime == 1)
        {
            if (WeatherManager.instance.isRaining || WeatherManager.instance.isSwoning)
            {
                BackgroundColorController.instance.ColorChange(DAY_COLOR_STATE.SUNSET_TO_RAIN_OR_SNOW);
                BackgroundMapController.instance.ColorChange(DAY_COLOR_STATE.SUNSET_TO_RAIN_OR_SNOW, ShareInternalDataManager.instance.mapState);
            }
            else
            {
                BackgroundColorController.instance.ColorChange(DAY_COLOR_STATE.SUNSET);
                BackgroundMapController.instance.ColorChange(DAY_COLOR_STATE.SUNSET, ShareInternalDataManager.instance.mapState);
            }

            LightManager.instance.FadeSunLight(0.4f);
        }
        else if (LocalData.curSeasonData.dayTime < LocalData.curSeasonData.dayMaxValue)
        {
            if (WeatherManager.instance.isRaining || WeatherManager.instance.isSwoning)
            {
                BackgroundColorController.instance.ColorChange(DAY_COLOR_STATE.SUNNY_TO_RAIN_OR_SNOW);
                BackgroundMapController.instance.ColorChange(DAY_COLOR_STATE.SUNNY_TO_RAIN_OR_SNOW, ShareInternalDataManager.instance.mapState);
                LightManager.instance.FadeSunLight(0.1f);
            }
            else
            {
                BackgroundColorController.instance.ColorChange(DAY_COLOR_STATE.SUNNY);
                BackgroundMapController.instance.ColorChange(DAY_COLOR_STATE.SUNNY, ShareInternalDataManager.instance.mapState);
                LightManager.instance.FadeSunLight(1);
            }
        }
        else
        {
            // Night: sun light 0.1, with a rain or snow tint when needed.
            if (WeatherManager.instance.isRaining || WeatherManager.instance.isSwoning)
            {
                BackgroundColorController.instance.ColorChange(DAY_COLOR_STATE.NIGHT_TO_RAIN_OR_SNOW);
                BackgroundMapController.instance.ColorChange(DAY_COLOR_STATE.NIGHT_TO_RAIN_OR_SNOW, ShareInternalDataManager.instance.mapState);
            }
            else
            {
                BackgroundColorController.instance.ColorChange(DAY_COLOR_STATE.NIGHT);
                BackgroundMapController.instance.ColorChange(DAY_COLOR_STATE.NIGHT, ShareInternalDataManager.instance.mapState);
            }

            LightManager.instance.FadeSunLight(0.1f);
        }

        // The cave always ends up at 0.05 sun light, replacing whatever the day band chose.
        if(ShareInternalDataManager.instance.mapState == MAP_STATE.CAVE)
        {
            LightManager.instance.FadeSunLight(0.05f);
        }

        // rainProtect is only rewritten while it is raining; otherwise it keeps its previous
        // value. Only clothes with id 8 protect, and they lose one point of condition each time
        // this runs during rain.
        if (WeatherManager.instance.isRaining)
        {
            if (LocalData.clothesSlot != null)
            {
                if (LocalData.clothesSlot.id != 8)
                {
                    ShareInternalDataManager.instance.rainProtect = false;
                }
                else
                {
                    ShareInternalDataManager.instance.rainProtect = true;
                    UpdateEquipedClothesItemCondition();
                }
            }
            else
            {
                ShareInternalDataManager.instance.rainProtect = false;
            }
        }

        // Same pattern for winter: only clothes with id 18 set coldProtect, and they lose one
        // point of condition per call. In other seasons the flag is left unchanged.
        if (LocalData.curSeasonData.seasonState == SEASON_STATE.WINTER)
        {
            if (LocalData.clothesSlot != null)
            {
                if (LocalData.clothesSlot.id != 18)
                {
                    ShareInternalDataManager.instance.coldProtect = false;
                }
                else
                {
                    UpdateEquipedClothesItemCondition();
                    ShareInternalDataManager.instance.coldProtect = true;
                }
            }
            else
            {
                ShareInternalDataManager.instance.coldProtect = false;
            }
        }

        // At night, either an equipped active item or a burning campfire counts as light for
        // darkProtect.
        if (LocalData.curSeasonData.dayState == DAY_STATE.NIGHT_TIME)
        {
            if (LocalData.activeSlot != null || LocalData.campfireTime > 0)
            {
                ShareInternalDataManager.instance.darkProtect = true;
            }
            else
            {
                ShareInternalDataManager.instance.darkProtect = false;
            }
        }

        // In the cave this overrides the night result: only the active slot counts, and a campfire
        // does not.
        if(ShareInternalDataManager.instance.mapState == MAP_STATE.CAVE)
        {
            if(LocalData.activeSlot != null)
            {
                ShareInternalDataManager.instance.darkProtect = true;
            }
            else
            {
                ShareInternalDataManager.instance.darkProtect= false;
            }
        }
    }

    /// <summary>
    /// Copies the stats of the seasonDataList entry that matches both the season and the day state
    /// into curSeasonData. If several entries match, the last one wins. If none match, the previous
    /// values stay.
    /// </summary>
    private void UpdateSeason(SEASON_STATE seasonState, DAY_STATE dayState)
    {
        LocalData.seasonDataList.ForEach(value =>
        {
            if (value.seasonState == seasonState && value.dayState == dayState)
            {
                LocalData.curSeasonData.name = value.name;
                LocalData.curSeasonData.hp = value.hp;
                LocalData.curSeasonData.hunger = value.hunger;
                LocalData.curSeasonData.mental = value.mental;
                LocalData.curSeasonData.dayMaxValue = value.dayMaxValue;
            }
        });
    }

    /// <summary>
    /// Uses up one point of condition on the helmet, if one is worn. While condition stays above
    /// zero, the panel shows the new value and the equipment is saved. At zero, the helmet is
    /// broken and unequipped, and a localized message is shown.
    /// </summary>
    public void UpdateEquipedHeadItemCondition()
    {
        if (LocalData.HeadSlot == null)
        {
            return;
        }

        EquipmentData head = LocalData.HeadSlot;

        // Decrements the EquipmentData object shared with LocalData.HeadSlot, so the new condition
        // is what gets saved.
        --head.condition;

        // Here ItemPanalManager.SubtractItem receives the remaining condition as the displayed
        // amount, not an amount to take away.
        if (head.condition > 0)
        {
            ItemPanalManager.instance.SubtractItem(head.native_id, head.condition);
        }
        else
        {
            // BrokenItem unequips the helmet through UpdateEquipment when its slot is positive,
            // marks it broken in the panel and saves the equipment XML.
            BrokenItem(new Item(LocalData.instance.GetItemIndexToName(head.name), head.name, 1, head.native_id, -1));

            StringBuilder sb = new StringBuilder();
            // The word order depends on the language. Korean puts the item word before the "the"
            // entry, which serves as its particle. English and every other language put "the"
            // first.
            switch (LocalData.curLanguage)
            {
                case SystemLanguage.English:
                    sb.Append(LocalData.languagePack.commonDic["the"]);
                    sb.Append(" ");
                    sb.Append(LocalData.languagePack.commonDic["helmet"]);
                    sb.Append(LocalData.languagePack.messagesDic["equipment_broken"]);
                    break;
                case SystemLanguage.Korean:
                    sb.Append(LocalData.languagePack.commonDic["helmet"]);
                    sb.Append(LocalData.languagePack.commonDic["the"]);
                    sb.Append(" ");
                    sb.Append(LocalData.languagePack.messagesDic["equipment_broken"]);
                    break;
                default:
                    sb.Append(LocalData.languagePack.commonDic["the"]);
                    sb.Append(" ");
                    sb.Append(LocalData.languagePack.commonDic["helmet"]);
                    sb.Append(LocalData.languagePack.messagesDic["equipment_broken"]);
                    break;
            }

            Message.instance.ActiveMessage(sb.ToString(),
                1, 0.3f, Color.red);

            // Returns before the save below because BrokenItem has already saved.
            LocalData.HeadSlot = null;
            return;
        }

        XmlDataLoader.instance.SaveCurrentEquipmentXml();

        EquipmentStateUI.instance.CheckHelmet();
    }

    /// <summary>
    /// Same flow as the helmet method, applied to LocalData.BodySlot with the "armor" word, and
    /// refreshing the armor indicator when the item survives.
    /// </summary>
    public void UpdateEquipedBodyItemCondition()
    {
        if (LocalData.BodySlot == null)
        {
            return;
        }

        EquipmentData body = LocalData.BodySlot;

        --body.condition;

        if (body.condition > 0)
        {
            ItemPanalManager.instance.SubtractItem(body.native_id, body.condition);
        }
        else
        {
            BrokenItem(new Item(LocalData.instance.GetItemIndexToName(body.name), body.name, 1, body.native_id, -1));

            StringBuilder sb = new StringBuilder();
            switch (LocalData.curLanguage)
            {
                case SystemLanguage.English:
                    sb.Append(LocalData.languagePack.commonDic["the"]);
                    sb.Append(" ");
                    sb.Append(LocalData.languagePack.commonDic["armor"]);
                    sb.Append(LocalData.languagePack.messagesDic["equipment_broken"]);
                    break;
                case SystemLanguage.Korean:
                    sb.Append(LocalData.languagePack.commonDic["armor"]);
                    sb.Append(LocalData.languagePack.commonDic["the"]);
                    sb.Append(" ");
                    sb.Append(LocalData.languagePack.messagesDic["equipment_broken"]);
                    break;
                default:
                    sb.Append(LocalData.languagePack.commonDic["the"]);
                    sb.Append(" ");
                    sb.Append(LocalData.languagePack.commonDic["armor"]);
                    sb.Append(LocalData.languagePack.messagesDic["equipment_broken"]);
                    break;
            }

            Message.instance.ActiveMessage(sb.ToString(),
                1, 0.3f, Color.red);

            LocalData.BodySlot = null;
            return;
        }

        XmlDataLoader.instance.SaveCurrentEquipmentXml();

        EquipmentStateUI.instance.CheckArmor();
    }

    /// <summary>
    /// Same flow for the weapon in LocalData.HandSlot, refreshing the right-weapon indicator when
    /// the item survives.
    /// </summary>
    public void UpdateEquipedHandItemCondition()
    {
        if (LocalData.HandSlot == null)
        {
            return;
        }

        EquipmentData hand = LocalData.HandSlot;

        --hand.condition;

        if (hand.condition > 0)
        {
            ItemPanalManager.instance.SubtractItem(hand.native_id, hand.condition);
        }
        else
        {
            BrokenItem(new Item(LocalData.instance.GetItemIndexToName(hand.name), hand.name, 1, hand.native_id, -1));

            StringBuilder sb = new StringBuilder();
            switch (LocalData.curLanguage)
            {
                case SystemLanguage.English:
                    sb.Append(LocalData.languagePack.commonDic["the"]);
                    sb.Append(" ");
                    sb.Append(LocalData.languagePack.commonDic["weapon"]);
                    sb.Append(LocalData.languagePack.messagesDic["equipment_broken"]);
                    break;
                case SystemLanguage.Korean:
                    sb.Append(LocalData.languagePack.commonDic["weapon"]);
                    sb.Append(LocalData.languagePack.commonDic["the"]);
                    sb.Append(" ");
                    sb.Append(LocalData.languagePack.messagesDic["equipment_broken"]);
                    break;
                default:
                    sb.Append(LocalData.languagePack.commonDic["the"]);
                    sb.Append(" ");
                    sb.Append(LocalData.languagePack.commonDic["weapon"]);
                    sb.Append(LocalData.languagePack.messagesDic["equipment_broken"]);
                    break;
            }

            Message.instance.ActiveMessage(sb.ToString(),
                1, 0.3f, Color.red);

            LocalData.HandSlot = null;
            return;
        }

        XmlDataLoader.instance.SaveCurrentEquipmentXml();

        EquipmentStateUI.instance.CheckRightWeapon();
    }

    /// <summary>
    /// Wears down the equipped clothes. Unlike helmet, armor and weapon, worn-out clothes are
    /// removed entirely through RemoveItem instead of being marked broken. A break message is shown
    /// only for the names rain_coat and winter_coat.
    /// </summary>
    public void UpdateEquipedClothesItemCondition()
    {
        if (LocalData.clothesSlot == null)
        {
            return;
        }

        EquipmentData clothes = LocalData.clothesSlot;

        --clothes.condition;

        if (clothes.condition > 0)
        {
            ItemPanalManager.instance.SubtractItem(clothes.native_id, clothes.condition);
        }
        else
        {
            // Both name checks read LocalData.clothesSlot, which is still set at this point
            // because RemoveItem runs only afterwards.
            if (LocalData.clothesSlot.name.Equals("rain_coat"))
            {
                StringBuilder sb = new StringBuilder();
                switch (LocalData.curLanguage)
                {
                    case SystemLanguage.English:
                        sb.Append(LocalData.languagePack.commonDic["the"]);
                        sb.Append(" ");
                        sb.Append(LocalData.languagePack.itemDic[ITEM_INDEX.RAIN_COAT]);
                        sb.Append(LocalData.languagePack.messagesDic["equipment_broken"]);
                        break;
                    case SystemLanguage.Korean:
                        sb.Append(LocalData.languagePack.itemDic[ITEM_INDEX.RAIN_COAT]);
                        sb.Append(LocalData.languagePack.commonDic["the"]);
                        sb.Append(" ");
                        sb.Append(LocalData.languagePack.messagesDic["equipment_broken"]);
                        break;
                    default:
                        sb.Append(LocalData.languagePack.commonDic["the"]);
                        sb.Append(" ");
                        sb.Append(LocalData.languagePack.itemDic[ITEM_INDEX.RAIN_COAT]);
                        sb.Append(LocalData.languagePack.messagesDic["equipment_broken"]);
                        break;
                }

                Message.instance.ActiveMessage(sb.ToString(),
                    1, 0.3f, Color.red);
            }

            if (LocalData.clothesSlot.name.Equals("winter_coat"))
            {
                StringBuilder sb = new StringBuilder();
                switch (LocalData.curLanguage)
                {
                    case SystemLanguage.English:
                        sb.Append(LocalData.languagePack.commonDic["the"]);
                        sb.Append(" ");
                        sb.Append(LocalData.languagePack.itemDic[ITEM_INDEX.WINTER_COAT]);
                        sb.Append(LocalData.languagePack.messagesDic["equipment_broken"]);
                        break;
                    case SystemLanguage.Korean:
                        sb.Append(LocalData.languagePack.itemDic[ITEM_INDEX.WINTER_COAT]);
                        sb.Append(LocalData.languagePack.commonDic["the"]);
                        sb.Append(" ");
                        sb.Append(LocalData.languagePack.messagesDic["equipment_broken"]);
                        break;
                    default:
                        sb.Append(LocalData.languagePack.commonDic["the"]);
                        sb.Append(" ");
                        sb.Append(LocalData.languagePack.itemDic[ITEM_INDEX.WINTER_COAT]);
                        sb.Append(LocalData.languagePack.messagesDic["equipment_broken"]);
                        break;
                }

                Message.instance.ActiveMessage(sb.ToString(),
                    1, 0.3f, Color.red);
            }

            // RemoveItem unequips the item through UpdateEquipment, removes it from the panel and
            // from curEquipmentItemList, and saves.
            RemoveItem(new Item(LocalData.instance.GetItemIndexToName(clothes.name), clothes.name, 1, clothes.native_id, -1));

            LocalData.clothesSlot = null;
            return;
        }

        XmlDataLoader.instance.SaveCurrentEquipmentXml();

        EquipmentStateUI.instance.CheckCloth();
    }

    /// <summary>
    /// Wears down the active-slot item by one point. UpdateCampfireAndTorchState calls it each
    /// round, so a torch lasts as many rounds as its condition. At zero it is removed, not just
    /// marked broken, and the torch message is shown.
    /// </summary>
    public void UpdateEquipedActiveItemCondition()
    {
        if (LocalData.activeSlot == null)
        {
            return;
        }

        EquipmentData active = LocalData.activeSlot;

        --active.condition;

        if (active.condition > 0)
        {
            ItemPanalManager.instance.SubtractItem(active.native_id, active.condition);
        }
        else
        {
            // The item is removed before the message is built, so the backpack and equipment list
            // are already updated when the notice appears.
            RemoveItem(new Item(LocalData.instance.GetItemIndexToName(active.name), active.name, 1, active.native_id, -1));

            StringBuilder sb = new StringBuilder();
            switch (LocalData.curLanguage)
            {
                case SystemLanguage.English:
                    sb.Append(LocalData.languagePack.commonDic["the"]);
                    sb.Append(" ");
                    sb.Append(LocalData.languagePack.itemDic[ITEM_INDEX.TORCH]);
                    sb.Append(LocalData.languagePack.messagesDic["equipment_broken"]);
                    break;
                case SystemLanguage.Korean:
                    sb.Append(LocalData.languagePack.itemDic[ITEM_INDEX.TORCH]);
                    sb.Append(LocalData.languagePack.commonDic["the"]);
                    sb.Append(" ");
                    sb.Append(LocalData.languagePack.messagesDic["equipment_broken"]);
                    break;
                default:
                    sb.Append(LocalData.languagePack.commonDic["the"]);
                    sb.Append(" ");
                    sb.Append(LocalData.languagePack.itemDic[ITEM_INDEX.TORCH]);
                    sb.Append(LocalData.languagePack.messagesDic["equipment_broken"]);
                    break;
            }

            Message.instance.ActiveMessage(sb.ToString(),
                1, 0.3f, Color.red);

            LocalData.activeSlot = null;
            return;
        }

        XmlDataLoader.instance.SaveCurrentEquipmentXml();

        EquipmentStateUI.instance.CheckTorch();
    }

    /// <summary>
    /// Puts an item straight into the head, body or hand slot (slot numbers 1 to 3) and adds its
    /// stats, without going through UpdateEquipment's sign toggle. For other slot numbers only the
    /// panel's equipped mark and the save run.
    /// </summary>
    public void ImmediatelyChangeEquipment(EquipmentData equipmentData)
    {
        switch (equipmentData.slot)
        {
            case 1:
                AddCharacterStateByEquipmentItem(equipmentData);
                Character.instance.SetHead(equipmentData);
                LocalData.HeadSlot = equipmentData;
                break;
            case 2:
                AddCharacterStateByEquipmentItem(equipmentData);
                Character.instance.SetBody(equipmentData);
                LocalData.BodySlot = equipmentData;
                break;
            case 3:
                AddCharacterStateByEquipmentItem(equipmentData);
                Character.instance.SetHand(equipmentData);
                LocalData.HandSlot = equipmentData;
                break;
        }

        // Marks this native_id as equipped in the backpack panel.
        ItemPanalManager.instance.EquipEquipmentItem(equipmentData.native_id, true);

        XmlDataLoader.instance.SaveCurrentEquipmentXml();
    }

    /// <summary>
    /// Equips or unequips the list entry that has this native_id. The sign of slot is the flag:
    /// negative means stored and positive means equipped in that numbered slot. An item already in
    /// the target slot is swapped out with its stats removed. The id must be present in
    /// curEquipmentItemList.
    /// </summary>
    public void UpdateEquipment(EquipmentData equipmentData)
    {
        EquipmentData curEquipmentData = null;

        bool isSlot = false;

        // If several entries share the id, the last one wins.
        LocalData.curEquipmentItemList.ForEach(value => {
            if (value.native_id.Equals(equipmentData.native_id))
            {
                curEquipmentData = value;
            }
        });

        // Flipping the sign toggles the state. For example, a stored torch at -5 becomes 5 and is
        // equipped in the active slot, and equipping it again turns 5 back into -5 and unequips
        // it.
        curEquipmentData.slot *= -1;

        if (curEquipmentData.slot > 0)
        {
            isSlot = true;

            switch (curEquipmentData.slot)
            {
                case 1:
                    // The previous helmet is flipped to stored, its stats are taken off and its
                    // panel mark is cleared before the new one is applied. Slots 2 to 5 follow the
                    // same order.
                    if (LocalData.HeadSlot != null)
                    {
                        LocalData.HeadSlot.slot *= -1;
                        SubtractCharacterStateByEquipmentItem(LocalData.HeadSlot);
                        ItemPanalManager.instance.EquipEquipmentItem(LocalData.HeadSlot.native_id, false);
                    }

                    AddCharacterStateByEquipmentItem(curEquipmentData);
                    Character.instance.SetHead(curEquipmentData);
                    LocalData.HeadSlot = curEquipmentData;
                    break;
                case 2:
                    if (LocalData.BodySlot != null)
                    {
                        LocalData.BodySlot.slot *= -1;
                        SubtractCharacterStateByEquipmentItem(LocalData.BodySlot);
                        ItemPanalManager.instance.EquipEquipmentItem(LocalData.BodySlot.native_id, false);
                    }

                    AddCharacterStateByEquipmentItem(curEquipmentData);
                    Character.instance.SetBody(curEquipmentData);
                    LocalData.BodySlot = curEquipmentData;
                    break;
                case 3:
                    if (LocalData.HandSlot != null)
                    {
                        LocalData.HandSlot.slot *= -1;
                        SubtractCharacterStateByEquipmentItem(LocalData.HandSlot);
                        ItemPanalManager.instance.EquipEquipmentItem(LocalData.HandSlot.native_id, false);
                    }

                    AddCharacterStateByEquipmentItem(curEquipmentData);
                    Character.instance.SetHand(curEquipmentData);
                    LocalData.HandSlot = curEquipmentData;
                    break;
                case 4:
                    if (LocalData.clothesSlot != null)
                    {
                        LocalData.clothesSlot.slot *= -1;
                        SubtractCharacterStateByEquipmentItem(LocalData.clothesSlot);
                        ItemPanalManager.instance.EquipEquipmentItem(LocalData.clothesSlot.native_id, false);
                    }

                    AddCharacterStateByEquipmentItem(curEquipmentData);
                    Model.instance.SetClothes(curEquipmentData);
                    LocalData.clothesSlot = curEquipmentData;
                    break;
                case 5:
                    if (LocalData.activeSlot != null)
                    {
                        LocalData.activeSlot.slot *= -1;
                        SubtractCharacterStateByEquipmentItem(LocalData.activeSlot);
                        ItemPanalManager.instance.EquipEquipmentItem(LocalData.activeSlot.native_id, false);
                    }

                    // The active slot does not call AddCharacterStateByEquipmentItem. It refreshes
                    // the fire light and night overlay instead.
                    LocalData.activeSlot = curEquipmentData;
                    CheckLight(true);
                    break;
            }
        }
        else
        {
            isSlot = false;

            // The negative case empties the matching slot, subtracts the item's stats and clears
            // its model. Slot -5 also refreshes the light.
            switch (curEquipmentData.slot)
            {
                case -1:
                    SubtractCharacterStateByEquipmentItem(curEquipmentData);
                    Character.instance.SetHead(null);
                    LocalData.HeadSlot = null;
                    break;
                case -2:
                    SubtractCharacterStateByEquipmentItem(curEquipmentData);
                    Character.instance.SetBody(null);
                    LocalData.BodySlot = null;
                    break;
                case -3:
                    SubtractCharacterStateByEquipmentItem(curEquipmentData);
                    Character.instance.SetHand(null);
                    LocalData.HandSlot = null;
                    break;
                case -4:
                    SubtractCharacterStateByEquipmentItem(curEquipmentData);
                    Model.instance.SetClothes(null);
                    LocalData.clothesSlot = null;
                    break;
                case -5:
                    SubtractCharacterStateByEquipmentItem(curEquipmentData);
                    LocalData.activeSlot = null;
                    CheckLight(true);
                    break;
            }
        }

        // The panel mark follows the new sign: true when equipped, false when stored.
        ItemPanalManager.instance.EquipEquipmentItem(curEquipmentData.native_id, isSlot);

        XmlDataLoader.instance.SaveCurrentEquipmentXml();

        EquipmentStateUI.instance.CheckAll();
    }

    /// <summary>
    /// Rebuilds the worn slots from every entry in curEquipmentItemList with a positive slot, after
    /// LocalData.ResetEquipmentItem. It is used when a run starts or continues.
    /// </summary>
    public void UpdateCharacterAllEquipment()
    {
        LocalData.instance.ResetEquipmentItem();

        LocalData.curEquipmentItemList.ForEach(value =>
        {
            if (value.slot > 0)
            {
                switch (value.slot)
                {
                    case 1:
                        AddCharacterStateByEquipmentItem(value);
                        Character.instance.SetHead(value);
                        LocalData.HeadSlot = value;
                        break;
                    case 2:
                        AddCharacterStateByEquipmentItem(value);
                        Character.instance.SetBody(value);
                        LocalData.BodySlot = value;
                        break;
                    case 3:
                        AddCharacterStateByEquipmentItem(value);
                        Character.instance.SetHand(value);
                        LocalData.HandSlot = value;
                        break;
                    case 4:
                        AddCharacterStateByEquipmentItem(value);
                        Model.instance.SetClothes(value);
                        LocalData.clothesSlot = value;
                        break;
                    case 5:
                        // An equipped active item turns the local fire light on at load time.
                        LocalLightController(true);
                        AddCharacterStateByEquipmentItem(value);
                        LocalData.activeSlot = value;
                        break;
                }
            }
        });

        // A zero update re-clamps hp, hunger and mental against the new maxima and redraws the
        // bars.
        UpdateCharacterState(0, 0, 0);
    }

    /// <summary>
    /// Adds every stat bonus of an item to the character's running bonus totals.
    /// SubtractCharacterStateByEquipmentItem is its exact mirror, so the two must stay
    /// field-for-field symmetric or equip and unequip cycles will drift the stats.
    /// </summary>
    public void AddCharacterStateByEquipmentItem(EquipmentData data)
    {
        LocalData.curMyCharacterData.addedDmg[0] += data.dmg[0];
        LocalData.curMyCharacterData.addedDmg[1] += data.dmg[1];
        LocalData.curMyCharacterData.addedDf += data.df;
        LocalData.curMyCharacterData.addedHp += data.max_hp;
        LocalData.curMyCharacterData.addedHunger += data.max_hunger;
        LocalData.curMyCharacterData.addedMental += data.max_mental;

        LocalData.curMyCharacterData.addCrit += data.crit;
        LocalData.curMyCharacterData.addLuck += data.luck;
        LocalData.curMyCharacterData.addAcc += data.acc;
        LocalData.curMyCharacterData.addEvade += data.evade;
    }

    /// <summary>
    /// Mirror of AddCharacterStateByEquipmentItem. It removes the same fields by the same amounts.
    /// </summary>
    public void SubtractCharacterStateByEquipmentItem(EquipmentData data)
    {
        LocalData.curMyCharacterData.addedDmg[0] -= data.dmg[0];
        LocalData.curMyCharacterData.addedDmg[1] -= data.dmg[1];
        LocalData.curMyCharacterData.addedDf -= data.df;
        LocalData.curMyCharacterData.addedHp -= data.max_hp;
        LocalData.curMyCharacterData.addedHunger -= data.max_hunger;
        LocalData.curMyCharacterData.addedMental -= data.max_mental;
        
        LocalData.curMyCharacterData.addCrit -= data.crit;
        LocalData.curMyCharacterData.addLuck -= data.luck;
        LocalData.curMyCharacterData.addAcc -= data.acc;
        LocalData.curMyCharacterData.addEvade -= data.evade;
    }

    /// <summary>
    /// Clears the field for a return to the lobby: new land, chests and item buttons hidden, Next
    /// and Home hidden, character bob. Unlike ChangeRound, the clock and map round are left alone.
    /// </summary>
    public void ResetRound()
    {
        LandController.instance.ChangeLand();
        ChestsManager.instance.DeactiveAllObjectsSet();
        ItemBtnManager.instance.AllItemDisable();
        NextBtn.instance.Deactivate();
        HomeBtn.instance.Deactivate();
        Character.instance.UpAndDown();
    }

    /// <summary>
    /// Second half of a round change. It ticks the campfire and torch, refreshes lights, then by
    /// gameState spawns a monster or chests in game, restores the lobby buttons, or opens the farm.
    /// After that come events, character upkeep, robby schedule and buff ticks. Moves between lobby
    /// and farm skip the per-turn upkeep.
    /// </summary>
    public void ChangeRoundItem()
    {
        bool mapOut = false;

        // True for a lobby-to-farm or farm-to-lobby move. Those moves are not meant to cost a
        // turn.
        if (ShareInternalDataManager.instance.preGameState == GAME_STATE.ROBBY 
            && ShareInternalDataManager.instance.gameState == GAME_STATE.FARM
            || ShareInternalDataManager.instance.preGameState == GAME_STATE.FARM 
            && ShareInternalDataManager.instance.gameState == GAME_STATE.ROBBY)
        {
            mapOut = true;
        }

        // Looks one step ahead without changing the clock. For example, with dayMaxValue 10 and
        // dayTime 9, the next step is 10, which is night, so becomeSunset is true and isSunset is
        // set.
        int dayTime = LocalData.curSeasonData.dayTime + 1;
        bool becomeSunset = false;
        DAY_STATE nowDay = LocalData.curSeasonData.dayState;
        DAY_STATE tmpDay = DAY_STATE.DAY_TIME;

        ShareInternalDataManager.instance.isSunset = false;

        if (dayTime > ShareInternalDataManager.instance.maxDayTime)
        {
            dayTime = 1;
        }

        if (dayTime >= LocalData.curSeasonData.dayMaxValue)
        {
            tmpDay = DAY_STATE.NIGHT_TIME;
        }
        else
        {
            tmpDay = DAY_STATE.DAY_TIME;
        }

        if (nowDay == DAY_STATE.DAY_TIME && tmpDay == DAY_STATE.NIGHT_TIME)
        {
            becomeSunset = true;
            ShareInternalDataManager.instance.isSunset = true;
        }

        // Same lobby/farm test as mapOut. Other moves burn one step of campfire and torch and may
        // show the farm alarm.
        if (!(ShareInternalDataManager.instance.preGameState == GAME_STATE.ROBBY
            && ShareInternalDataManager.instance.gameState == GAME_STATE.FARM
            || ShareInternalDataManager.instance.preGameState == GAME_STATE.FARM
            && ShareInternalDataManager.instance.gameState == GAME_STATE.ROBBY))
        {
            UpdateCampfireAndTorchState();

            if (ToolsManager.instance.CheckThereIsFullTool())
            {
                FarmAlarmUI.instance.Enable();
            }
        }

        // CheckLight(false) still updates the campfire effect and fire light but leaves the night
        // overlay alone.
        if (ThereIsFire())
        {
            CheckLight(true);
        }
        else
        {
            CheckLight(false);
        }

        switch (ShareInternalDataManager.instance.gameState)
        {
            case GAME_STATE.IN_GAME:
                // Raid, scheduled-boss and new-boss rounds only reopen the round gate and skip the
                // normal monster or chest fill.
                if(ShareInternalDataManager.instance.isRaid == true || InGameEventScheduleManager.instance.bossAble == true || LocalData.activateNewBoss == true)
                {
                    EnableRoundChangeFlag();
                }
                else
                {
                    // Uses the state captured in ChangeRound before the next round was generated.
                    switch (curMapRoundState)
                    {
                        case MAP_ROUND_STATE.BATTLE:
                            // A battle round records the auto-explore state, plays the battle
                            // sound and spawns a field monster, which switches gameState to
                            // BATTLE.
                            ShareInternalDataManager.instance.gameStateByAutoExplore = GAME_STATE_BY_AUTO_EXPLORE.IN_GAME_TO_ENEMY_CONTACT;
                            AudioManager.instance.OneShot(SOUND_ONESHOT.BATTLE);
                            MakeMonster();

                            break;
                        case MAP_ROUND_STATE.NO_BATTLE:
                            // A peaceful round places the chests and re-enables the buttons that
                            // ChangeRound disabled.
                            ShareInternalDataManager.instance.gameStateByAutoExplore = GAME_STATE_BY_AUTO_EXPLORE.IN_GAME_TO_MAKING_CHESTS;
                            ChestsManager.instance.ActiveObjectsSet();
                            CharacterInfoBtn.instance.Enable();
                            CharacterInfoShortcutBtn.instance.Enable();
                            BackpackBtn.instance.Enable();
                            RobbyBtnOverlapController(true);

                            break;
                    }
                }

                // With no torch equipped, nightfall shows the go-home caution. In the NO_BATTLE
                // case an arrow also points at the Home button. At an ongoing night, AutoTorchOn
                // first tries to equip a stored torch, and the caution shows only if that fails.
                if (LocalData.activeSlot == null)
                {
                    if (becomeSunset)
                    {
                        DefaultComfirmPanalManager.instance.In(LocalData.languagePack.commonDic["caution"], LocalData.languagePack.confirmPanalDic["night_caution_go_out"], false);

                        if (curMapRoundState == MAP_ROUND_STATE.NO_BATTLE)
                        {
                            CautionArrowManager.instance.AbleArrow(CAUTION_ARROW_DIRECTION.ARROW_LEFT_DOWN, CAUTION_ARROW_STATE.HOME_BTN, 0);
                        }
                    }
                    else if (nowDay == DAY_STATE.NIGHT_TIME && !AutoTorchOn())
                    {
                        DefaultComfirmPanalManager.instance.In(LocalData.languagePack.commonDic["caution"], LocalData.languagePack.confirmPanalDic["night_caution_in_game_nolight"], false);

                        if (curMapRoundState == MAP_ROUND_STATE.NO_BATTLE)
                        {
                            CautionArrowManager.instance.AbleArrow(CAUTION_ARROW_DIRECTION.ARROW_LEFT_DOWN, CAUTION_ARROW_STATE.HOME_BTN, 0);
                        }
                    }
                }
                else
                {
                    // With a torch lit in daylight outside the cave, the player is asked whether
                    // to turn it off.
                    if (!becomeSunset && LocalData.curSeasonData.dayState == DAY_STATE.DAY_TIME
                        && ShareInternalDataManager.instance.mapState != MAP_STATE.CAVE)
                    {
                        YesOrNoConfirmPanalManager.instance.confirmPanalType = CONFIRM_PANAL_TYPE.TORCH_TURN_OFF_CONFIRM;
                        YesOrNoConfirmPanalManager.instance.In(LocalData.languagePack.commonDic["notice"], LocalData.languagePack.confirmPanalDic["torch_turn_off_notice"], LocalData.languagePack.commonDic["ok"], LocalData.languagePack.commonDic["cancel"]);
                    }
                }

                break;
            case GAME_STATE.ROBBY:
                // During a raid the lobby objects and these buttons stay inactive, while the map,
                // sleep, menu, JOMT, log and farm buttons below are activated in all cases.
                if (!InGameEventScheduleManager.instance.IsRaid())
                {
                    RobbyManager.instance.ActiveAll();
                    CharacterInfoBtn.instance.Enable();
                    CharacterInfoShortcutBtn.instance.Enable();
                    BackpackBtn.instance.Enable();
                    FarmBtn.instance.Enable();
                    RobbyBtnOverlapController(true);
                }

                OpenMapBtn.instance.Activate();
                SleepBtn.instance.Activate();
                RobbyToMenuBtn.instance.Activate();
                JOMT_BTN_Controller.instance.Activate();
                EventLog_BTN_Controller.instance.Activate();
                FarmBtn.instance.Activate();

                // In the lobby a burning campfire also counts as light, and the arrow points at
                // the campfire button instead.
                if (LocalData.activeSlot == null && LocalData.campfireTime <= 0)
                {
                    if (becomeSunset)
                    {
                        DefaultComfirmPanalManager.instance.In(LocalData.languagePack.commonDic["caution"], LocalData.languagePack.confirmPanalDic["night_caution_in_robby"], false);
                        CautionArrowManager.instance.AbleArrow(CAUTION_ARROW_DIRECTION.ARROW_DOWN, CAUTION_ARROW_STATE.CAMPFIRE_BTN, 0);
                    }
                    else if (nowDay == DAY_STATE.NIGHT_TIME && !AutoTorchOn())
                    {
                        DefaultComfirmPanalManager.instance.In(LocalData.languagePack.commonDic["caution"], LocalData.languagePack.confirmPanalDic["night_caution_no_light"], false);
                        CautionArrowManager.instance.AbleArrow(CAUTION_ARROW_DIRECTION.ARROW_DOWN, CAUTION_ARROW_STATE.CAMPFIRE_BTN, 0);
                    }
                }
                else
                {
                    if (LocalData.activeSlot != null && !becomeSunset && LocalData.curSeasonData.dayState == DAY_STATE.DAY_TIME)
                    {
                        YesOrNoConfirmPanalManager.instance.confirmPanalType = CONFIRM_PANAL_TYPE.TORCH_TURN_OFF_CONFIRM;
                        YesOrNoConfirmPanalManager.instance.In(LocalData.languagePack.commonDic["notice"], LocalData.languagePack.confirmPanalDic["torch_turn_off_notice"], LocalData.languagePack.commonDic["ok"], LocalData.languagePack.commonDic["cancel"]);
                    }
                }

                break;
            // Entering the farm enables the info, backpack and tool buttons, then returns before
            // any event, upkeep or buff processing.
            case GAME_STATE.FARM:
                CharacterInfoBtn.instance.Enable();
                CharacterInfoShortcutBtn.instance.Enable();
                BackpackBtn.instance.Enable();
                FarmBtn.instance.Disable();
                RobbyBtnOverlapController(true);
                ToolsManager.instance.SetActive(true);
                ToolMenuPanalManager.instance.SetActiveAllBtn(true);
                ToolMenuPanalManager.instance.ActiveAllToolBtn();

                return;
        }

        // Event scheduling gets its after-round update once the round's contents exist.
        InGameEventScheduleManager.instance.AfterUpdateForRoundChange();

        // Reached by every state except FARM. Character upkeep runs unless this was only a move
        // between lobby and farm.
        if (ShareInternalDataManager.instance.gameState != GAME_STATE.ROBBY || ShareInternalDataManager.instance.gameState != GAME_STATE.FARM)
        {
            if (!mapOut)
            {
                CheckCharacterState();
            }
        }

        if (!mapOut)
        {
            RobbyEventScheduleManager.instance.UpdateSchedule();
        }

        if (!mapOut)
        {
            BuffTurnUpdate();
        }

        // The buff icons and looping particles are refreshed even on moves between lobby and farm.
        CharacterBuffUI.instance.UpdateUI(LocalData.curBuffList);

        ParticleManager.instance.CheckLoopParticle();
    }

    /// <summary>
    /// Adds one unit of an item by index and saves item counts. Food, material and living things
    /// raise the stacked count. Equipment makes a fresh EquipmentData copy with its own id and full
    /// condition. ETC items add nothing but are still saved.
    /// </summary>
    public void SingleAddItem(ITEM_INDEX index)
    {
        int value = 1;

        string name = LocalData.instance.GetItemNameToIndex(index);

        ITEM_DATA_CATEGORY itemCategory = LocalData.instance.GetItemCatagoryToIndex(index);

        switch (itemCategory)
        {
            case ITEM_DATA_CATEGORY.FOOD:
                // Scans for the item's key. A count of zero or less needs a new backpack slot,
                // which may fail when the bag is full. A positive count is replaced with count +
                // 1. If the name is not a key, neither branch runs and AddCommonItem still records
                // the unit.
                foreach (var item in LocalData.curItemsDic)
                {
                    if (item.Key.Equals(name))
                    {
                        if (item.Value <= 0)
                        {
                            if (ItemPanalManager.instance.AddItemAndMake(item.Key, value, null))
                            {
                                ItemPanalManager.instance.UpdateBackpackCount();
                            }
                            else
                            {
                                Message.instance.ActiveMessage(MESSAGE_STATE.bag_is_full, 1, 0.2f);
                                // A full bag returns before AddCommonItem and the save, so the
                                // count is not raised.
                                return;
                            }
                        }
                        else
                        {
                            ItemPanalManager.instance.AddItem(item.Key, item.Value + value);
                        }
                        break;
                    }
                }

                LocalData.instance.AddCommonItem(index, value);

                break;
            case ITEM_DATA_CATEGORY.EQUIPMENT:

                string uniqueId = string.Empty;
                EquipmentData newData = new EquipmentData();

                foreach (EquipmentData data in LocalData.equipmentDataList)
                {
                    if (data.name.Equals(name))
                    {
                        // The template is cloned so the stored copy can have its own native_id,
                        // from SharedFunc.MakeUniqueID_ByTime parsed as an int, plus full
                        // condition and the slot number LocalData assigns to this name.
                        newData = data.Clone();
                        uniqueId = SharedFunc.MakeUniqueID_ByTime();
                        newData.native_id = int.Parse(uniqueId);
                        newData.condition = newData.max_condition = data.max_condition;
                        newData.slot = LocalData.instance.FindSlotNumber(name);
                        LocalData.curEquipmentItemList.Add(newData);
                        break;
                    }
                }

                // The panel entry is created with the maximum condition as its displayed amount,
                // and the equipment XML is saved only when that succeeds.
                if (ItemPanalManager.instance.AddItemAndMake(newData.name, newData.max_condition, newData))
                {
                    ItemPanalManager.instance.UpdateBackpackCount();
                }
                else
                {
                    Message.instance.ActiveMessage(MESSAGE_STATE.bag_is_full, 1, 0.2f);
                    return;
                }

                XmlDataLoader.instance.SaveCurrentEquipmentXml();

                break;
            case ITEM_DATA_CATEGORY.MATERIAL:
                foreach (var item in LocalData.curItemsDic)
                {
                    if (item.Key.Equals(name))
                    {
                        if (item.Value <= 0)
                        {
                            if (ItemPanalManager.instance.AddItemAndMake(item.Key, value, null))
                            {
                                ItemPanalManager.instance.UpdateBackpackCount();
                            }
                            else
                            {
                                Message.instance.ActiveMessage(MESSAGE_STATE.bag_is_full, 1, 0.2f);
                                return;
                            }
                        }
                        else
                        {
                            ItemPanalManager.instance.AddItem(item.Key, item.Value + value);
                        }
                        break;
                    }
                }

                LocalData.instance.AddCommonItem(index, value);

                break;
            case ITEM_DATA_CATEGORY.LIVING_THINGS:
                foreach (var item in LocalData.curItemsDic)
                {
                    if (item.Key.Equals(name))
                    {
                        if (item.Value <= 0)
                        {
                            if (ItemPanalManager.instance.AddItemAndMake(item.Key, value, null))
                            {
                                ItemPanalManager.instance.UpdateBackpackCount();
                            }
                            else
                            {
                                Message.instance.ActiveMessage(MESSAGE_STATE.bag_is_full, 1, 0.2f);
                                return;
                            }
                        }
                        else
                        {
                            ItemPanalManager.instance.AddItem(item.Key, item.Value + value);
                        }
                        break;
                    }
                }

                LocalData.instance.AddCommonItem(index, value);

                break;
        }

        // Saves item counts for every category, including the ETC case that added nothing.
        LocalData.instance.SaveCommonItems();
    }

    /// <summary>
    /// Picks one chest's contents for this round from the map's item loot table, without repeating
    /// an item already chosen this round. It also rolls a stack size of 1 to 3 and finds the
    /// matching field object, if any. The Item is appended to curChestIndexList.
    /// </summary>
    public FieldItemData MakeChestItemIndex(MAP_STATE mapState, int itemLootingMax)
    {
        BoxLootingByMap tmpLootingDataByMap = null;

        // The last table entry whose mapState matches is used.
        LocalData.boxLootingDataListOnlyForItems.ForEach(map =>
        {
            if (map.mapState == mapState)
            {
                tmpLootingDataByMap = map;
            }
        });

        int index = -1;
        int tmpValue = -1;

        // Re-rolls until CalculateItemIndex yields an index not yet in ChestsManager's list for
        // this round. It then claims that index so later chests differ.
        while (true)
        {
            tmpValue = Random.Range(1, itemLootingMax + 1);
            index = CalculateItemIndex(tmpValue, tmpLootingDataByMap.boxLootingDataList, BOX_LOOTING_CATEGORY.ITEM, null).index;

            if (!ChestsManager.instance.IndexOverlapCheck((ITEM_INDEX)index))
            {
                ChestsManager.instance.curRoundChestIndexList.Add((ITEM_INDEX)index);
                break;
            }
        }

        ITEM_INDEX itemIndex = (ITEM_INDEX)index;

        // The field object is looked up by the item enum's name in lower case.
        // FIELD_ITEM_INDEX.NONE means there is no matching field object, and tmpObj stays null.
        FIELD_ITEM_INDEX fieldItem = SharedFunc.StringToEnum<FIELD_ITEM_INDEX>(itemIndex.ToString().ToLower());

        GameObject tmpObj = null;

        if (fieldItem != FIELD_ITEM_INDEX.NONE)
        {
            tmpObj = ChestsManager.instance.GetObjectToFieldItemIndex(fieldItem, ShareInternalDataManager.instance.mapState, LocalData.curSeasonData.seasonState);
        }

        // Roll 0..99: 0 to 29 gives 2 items (30%), 90 to 99 gives 3 (10%), and anything else gives
        // 1 (60%).
        int tmpCount = Random.Range(0, 100);

        if (tmpCount < 30)
        {
            tmpCount = 2;
        }
        else if (tmpCount >= 90)
        {
            tmpCount = 3;
        }
        else
        {
            tmpCount = 1;
        }

        curChestIndexList.Add(new Item(itemIndex, LocalData.instance.GetItemNameToIndex(itemIndex), tmpCount, -1));

        return new FieldItemData(fieldItem, tmpObj);
    }

    /// <summary>
    /// Hands each chest's Item to the item button with the same index, so the chest buttons match
    /// curChestIndexList order.
    /// </summary>
    public void SetItemBtnsUI()
    {
        for (int a = 0; a < curChestIndexList.Count; ++a)
        {
            ItemBtnManager.instance.SetItem(a, curChestIndexList[a]);
        }
    }

    /// <summary>
    /// Empties the chest list so the next round's MakeChestItemIndex calls start again from index
    /// 0.
    /// </summary>
    public void ResetChestItemIndex()
    {
        curChestIndexList.Clear();
    }

    /// <summary>
    /// Opens chest index. A negative index is ignored. Otherwise its button is disabled, the field
    /// object reacts and the character turns toward it. Then the loot roll is compared with the
    /// map's item range: rolls within it grant the items, and the other branch spawns a monster
    /// from the chest.
    /// </summary>
    public void CheckChest(int index, FieldItemData fieldItemData)
    {
        if (index < 0)
        {
            return;
        }

        ItemBtnManager.instance.ItemDisable(index);
        ChestsManager.instance.ClickFieldObject(index, fieldItemData);
        Character.instance.LookAt(fieldItemData.gameObject.transform);

        // The monster range depends on day state and map. It is only used by the monster branch.
        int monsterLootingMax = LocalData.instance.CalulateMonsterLooting(LocalData.curSeasonData.dayState, ShareInternalDataManager.instance.mapState);

        int itemLootingMax = 0;

        // The last matching entry in itemLootingMaxDataList sets the item range for the current
        // map.
        ShareInternalDataManager.instance.itemLootingMaxDataList.ForEach(max => {
            if (max.mapState == ShareInternalDataManager.instance.mapState)
            {
                itemLootingMax = max.value;
            }
        });
        int tmpValue = Random.Range(1, itemLootingMax + 1);
        int tmpIndex = -1;
        if (tmpValue <= itemLootingMax)
        {
            // Grants the chest's rolled stack, one unit at a time.
            StartCoroutine(CorGetItem(index, curChestIndexList[index].count));
        }
        else
        {
            // The roll is offset by itemLootingMax into the monster table. The monster spawns at
            // the chest, the battle gets this chest's index, and gameState becomes BATTLE with the
            // previous state saved.
            int monsterIndex = CalculateMonsterIndex(tmpValue - itemLootingMax, monsterLootingMax, LocalData.boxLootingDataListOnlyForMonsters, LocalData.curSeasonData.dayState, ShareInternalDataManager.instance.mapState);
            objMonster = MonsterManager.instance.CreateMonster((MONSTER_KIND)monsterIndex, fieldItemData.gameObject.transform.position);
            BattleManager.instance.StartBattle(objCharacter, objMonster, index);
            ShareInternalDataManager.instance.preGameState = ShareInternalDataManager.instance.gameState;
            ShareInternalDataManager.instance.gameState = GAME_STATE.BATTLE;
        }
    }

    /// <summary>
    /// Adds the chest's item Cnt times, one every 0.2 seconds, with the chest index so each flying
    /// item starts at that chest's button.
    /// </summary>
    IEnumerator CorGetItem(int index, int Cnt)
    {
        int maxCnt = Cnt;
        while (maxCnt > 0)
        {
            AddItem(index, curChestIndexList[index].itemIndex, BOX_LOOTING_CATEGORY.ITEM, null);
            maxCnt -= 1;
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Spawns the field monster for a BATTLE round. It picks one of four raid positions, rolls a
    /// monster from the map's monster table, and re-rolls until the result fits the map's rules.
    /// Then it starts the battle and sets gameState to BATTLE.
    /// </summary>
    private void MakeMonster()
    {
        // Random.Range(0, 4) gives 0..3. The same number chooses the look target, the spawn point
        // and the battle position index.
        int tmpPosValue = Random.Range(0, 4);
        Character.instance.LookAt(MonsterManager.instance.lookPosRaidMonsterArr[tmpPosValue]);

        int itemLootingMax = 0;

        ShareInternalDataManager.instance.itemLootingMaxDataList.ForEach(max => {
            if (max.mapState == ShareInternalDataManager.instance.mapState)
            {
                itemLootingMax = max.value;
            }
        });

        // Monster totals depend on day state and map, and are passed through to
        // CalculateMonsterIndex.
        int monsterLootingMax = LocalData.instance.CalulateMonsterLooting(LocalData.curSeasonData.dayState, ShareInternalDataManager.instance.mapState);

        int tmpValue = -1;
        int tmpIndex = -1;
        int monsterIndex = -1;

        while (true)
        {
            // The roll covers 1 up to totalLootingMax minus the map's item range. The upper bound
            // is exclusive.
            tmpValue = Random.Range(1, ShareInternalDataManager.instance.totalLootingMax + 1 - itemLootingMax);
            monsterIndex = CalculateMonsterIndex(tmpValue, monsterLootingMax, LocalData.boxLootingDataListOnlyForMonsters, LocalData.curSeasonData.dayState, ShareInternalDataManager.instance.mapState);

            // A rolled golden dragon is kept on every map and skips the filters below.
            if(monsterIndex == (int)MONSTER_KIND.GOLDEN_DRAGON) // 골든 드래곤이 확률적으로 등장한 경우
                break;
            // Re-roll rules that depend on enum order. In ROLAND, RUINS and CAVE, GADGET, SULFUR
            // and DEBUFF_TOMB are always re-rolled. In FOREST, mapExploreCount[0] caps the monster
            // index: under 15 explores only indices below DANGER_FOX are kept, under 30 below
            // WOLF, under 45 below BOSS_FENRIS, and from 45 on anything. For example, 20 explores
            // keep only indices below WOLF. Other maps accept the first result.
            if (   ShareInternalDataManager.instance.mapState == MAP_STATE.ROLAND
                || ShareInternalDataManager.instance.mapState == MAP_STATE.RUINS
                || ShareInternalDataManager.instance.mapState == MAP_STATE.CAVE)
            {
                if (monsterIndex == (int)MONSTER_KIND.GADGET ||
                    monsterIndex == (int)MONSTER_KIND.SULFUR ||
                    monsterIndex == (int)MONSTER_KIND.DEBUFF_TOMB)
                {
                    continue;
                }
            }


            if (ShareInternalDataManager.instance.mapState == MAP_STATE.FOREST)
            {

                if (LocalData.mapExploreCount[0] < 15)
                {
                    if (monsterIndex < (int)MONSTER_KIND.DANGER_FOX)
                    {
                        break;
                    }
                }
                else if(LocalData.mapExploreCount[0] < 30)
                {
                    if (monsterIndex < (int)MONSTER_KIND.WOLF)
                    {
                        break;
                    }
                }
                else if (LocalData.mapExploreCount[0] < 45)
                {
                    if (monsterIndex < (int)MONSTER_KIND.BOSS_FENRIS)
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }

        // MonsterDamagedUI is zeroed before the battle starts, and preGameState keeps the in-game
        // state for the return trip.
        objMonster = MonsterManager.instance.CreateMonster((MONSTER_KIND)monsterIndex, MonsterManager.instance.posRaidMonsterArr[tmpPosValue].position);
        MonsterDamagedUI.instance.SetZeroPosition();
        BattleManager.instance.StartBattle(objCharacter, objMonster, tmpPosValue);
        ShareInternalDataManager.instance.preGameState = ShareInternalDataManager.instance.gameState;
        ShareInternalDataManager.instance.gameState = GAME_STATE.BATTLE;
        BattleEffect.instance.Show();
    }

    /// <summary>
    /// Maps a 3D world point into the 2D camera's world space through viewport coordinates. A point
    /// at the center of the 3D view lands at the center of the 2D view. The viewport z, its
    /// distance from the 3D camera, is used as the distance from the 2D camera.
    /// </summary>
    public Vector3 GetThreeD_CameraToTwoD_CameraPosition(Vector3 TargetPos)
    {
        Vector3 viewPortPos = threeD_Cam.WorldToViewportPoint(TargetPos);
        return twoD_Cam.ViewportToWorldPoint(viewPortPos);
    }

    /// <summary>
    /// Spawns the raid monsters and starts the raid battle with fixed look and UI positions.
    /// beforeGameState records where to return, and CorDelayForBeforeState restores it when the
    /// raid ends.
    /// </summary>
    public void StartBattleForRaid(List<MONSTER_KIND> monsterKindList, int num)
    {
        List<GameObject> curMonsterInScene = MonsterManager.instance.CreateRaidMonster(monsterKindList, num);
        BattleManager.instance.StartBattleByRaid(Character.instance.gameObject, curMonsterInScene, MonsterManager.instance.lookPosRaidMonsterArr, MonsterManager.instance.UI_PosRaidMonsterArr);
        beforeGameState = ShareInternalDataManager.instance.gameState;
        ShareInternalDataManager.instance.preGameState = ShareInternalDataManager.instance.gameState;
        ShareInternalDataManager.instance.gameState = GAME_STATE.RAID_BATTLE;
        BattleEffect.instance.Show();
    }

    /// <summary>
    /// Starts the boss introduction coroutine. FightConfirmPanalManager opens only after it
    /// finishes.
    /// </summary>
    public void ConfirmBossBattle(GIANT_MONSTER_KIND boss)
    {
        StartCoroutine(CorConfirmBossBattle(boss));
    }

    /// <summary>
    /// Blocks clicks, puts the boss at raid position 0 and waits 1.5 seconds. On RUINS and ROLAND
    /// it then shows a speech bubble keyed by the current character index in lower case and waits 4
    /// more seconds. Then it unblocks clicks and opens the fight confirmation panel.
    /// </summary>
    IEnumerator CorConfirmBossBattle(GIANT_MONSTER_KIND boss)
    {
        BlockingClickPanal.instance.SetActive(true);

        int tmpPosValue = 0;
        Character.instance.LookAt(MonsterManager.instance.lookPosRaidMonsterArr[tmpPosValue]);

        objMonster = MonsterManager.instance.CreateBossMonster(boss, MonsterManager.instance.posRaidMonsterArr[tmpPosValue].position);
       
        yield return new WaitForSeconds(1.5f);

        switch (ShareInternalDataManager.instance.mapState)
        {
            case MAP_STATE.RUINS:
                SpeechBubble.instance.speechBubblePosState = SPEECH_BUBBLE_POS_STATE.BOSS;
                SpeechBubble.instance.ActiveMessage(LocalData.languagePack.speechBubbleDic["ogre_talk_to_" + LocalData.curCharacterIndex.ToString().ToLower()], 0.2f, 3f);
                yield return new WaitForSeconds(4f);
                break;
            case MAP_STATE.ROLAND:
                SpeechBubble.instance.speechBubblePosState = SPEECH_BUBBLE_POS_STATE.BOSS;
                SpeechBubble.instance.ActiveMessage(LocalData.languagePack.speechBubbleDic["cursed_roland_knight_talk_to_" + LocalData.curCharacterIndex.ToString().ToLower()], 0.2f, 3f);
                yield return new WaitForSeconds(4f);
                break;
        }

        BlockingClickPanal.instance.SetActive(false);

        FightConfirmPanalManager.instance.In();
    }

    /// <summary>
    /// Begins the boss fight with the boss made by CorConfirmBossBattle. activateNewBoss is cleared
    /// here so it cannot fire again.
    /// </summary>
    public void StartBattleForBoss()
    {
        LocalData.activateNewBoss = false;
        ShareInternalDataManager.instance.preGameState = ShareInternalDataManager.instance.gameState;
        ShareInternalDataManager.instance.gameState = GAME_STATE.BATTLE;
        BattleManager.instance.StartBattleByBoss(objCharacter, objMonster);
        BattleEffect.instance.Show();
    }

    /// <summary>
    /// Removes the boss and performs a normal return to the lobby.
    /// </summary>
    public void CancelBossBattleWithInGameToRobby()
    {
        MonsterManager.instance.ResetByBossMonster();
        InGameToRobby();
    }

    /// <summary>
    /// Skips the boss. passBoss makes the next InGameToRobby call LocalData.RevertBossData before
    /// clearing the flag.
    /// </summary>
    public void PassBoss()
    {
        LocalData.activateNewBoss = false;
        ShareInternalDataManager.instance.passBoss = true;
        BattleManager.instance.BossMonsterPass(objMonster);
    }

    /// <summary>
    /// Adds addCnt of an item straight to the inventory, with no flying-item animation and no save
    /// of its own. NONE and OGRE_ITEM_PACK are ignored.
    /// </summary>
    public void AddItemNoEffect(ITEM_INDEX itemIndex, int addCnt)
    {
        if (itemIndex == ITEM_INDEX.NONE || itemIndex == ITEM_INDEX.OGRE_ITEM_PACK)
            return;

        string name = LocalData.instance.GetItemNameToIndex(itemIndex);

        foreach (var item in LocalData.curItemsDic)
        {
            if (item.Key.Equals(name))
            {
                if (item.Value <= 0)
                {
                    if (ItemPanalManager.instance.AddItemAndMake(item.Key, addCnt, null))
                    {
                        ItemPanalManager.instance.UpdateBackpackCount();
                    }
                    else
                    {
                        Message.instance.ActiveMessage(MESSAGE_STATE.bag_is_full, 1, 0.2f);
                        return;
                    }
                }
                else
                {
                    ItemPanalManager.instance.AddItem(item.Key, item.Value + addCnt);
                }
                break;
            }
        }

        LocalData.instance.AddCommonItem(itemIndex, addCnt);
    }

    /// <summary>
    /// Grants one looted item rolled from value. For the ITEM category, value is a roll into the
    /// current map's loot table. For other categories, a random entry of the named monster's loot
    /// list is used. index chooses the raid UI position where the flying item starts. Boss battles
    /// instead start CorAddItem to drop the monster's whole loot list.
    /// </summary>
    public void AddItem(int index, int value, BOX_LOOTING_CATEGORY category, string name, BATTLE_CATEGORY battleCategory = BATTLE_CATEGORY.DEFAULT_BATTLE)
    {
        int tmpIndex = -1;
        ItemPack tmpItemPack = new ItemPack(-1, -1);

        BoxLootingByMap tmpLootingDataByMap = null;

        // With no table for the current map, null is passed. That only works for non-ITEM
        // categories, which ignore the table.
        LocalData.boxLootingDataListOnlyForItems.ForEach(map =>
        {
            if (map.mapState == ShareInternalDataManager.instance.mapState)
            {
                tmpLootingDataByMap = map;
            }
        });


        if (tmpLootingDataByMap != null)
        {
            tmpItemPack = CalculateItemIndex(value, tmpLootingDataByMap.boxLootingDataList, category, name);
        }
        else
        {
            tmpItemPack = CalculateItemIndex(value, null, category, name);
        }

        tmpIndex = tmpItemPack.index;

        // Default and raid battles both start the flying item at the raid monster UI position for
        // index.
        switch (battleCategory)
        {
            case BATTLE_CATEGORY.DEFAULT_BATTLE:
                TakeItemManager.instance.MakeTakeItem(index, MonsterManager.instance.UI_PosRaidMonsterArr[index].position, (ITEM_INDEX)tmpIndex);
                break;
            case BATTLE_CATEGORY.RAID_BATTLE:
                TakeItemManager.instance.MakeTakeItem(index, MonsterManager.instance.UI_PosRaidMonsterArr[index].position, (ITEM_INDEX)tmpIndex);
                break;
            case BATTLE_CATEGORY.BOSS_BATTLE:
                StartCoroutine(CorAddItem(name));
                return;
        }

        // One unit is added whatever count the loot entry holds.
        int addCnt = 1;
        string curName = LocalData.instance.GetItemNameToIndex((ITEM_INDEX)tmpIndex);

        foreach (var item in LocalData.curItemsDic)
        {
            if (item.Key.Equals(curName))
            {
                if (item.Value <= 0)
                {
                    if (ItemPanalManager.instance.AddItemAndMake(item.Key, addCnt, null))
                    {
                        ItemPanalManager.instance.UpdateBackpackCount();
                    }
                    else
                    {
                        Message.instance.ActiveMessage(MESSAGE_STATE.bag_is_full, 1, 0.2f);
                        return;
                    }
                }
                else
                {
                    ItemPanalManager.instance.AddItem(item.Key, item.Value + addCnt);
                }
                break;
            }
        }

        LocalData.instance.AddCommonItem((ITEM_INDEX)tmpIndex, addCnt);
    }

    /// <summary>
    /// Grants one unit of a known item. In a default battle the flying item starts at the chest
    /// button, and in a raid battle at the raid monster UI position. A boss battle defers to
    /// CorAddItem with name.
    /// </summary>
    public void AddItem(int index, ITEM_INDEX itemIndex, BOX_LOOTING_CATEGORY category, string name, BATTLE_CATEGORY battleCategory = BATTLE_CATEGORY.DEFAULT_BATTLE)
    {
        ItemPack tmpItemPack = new ItemPack(-1, -1);

        switch (battleCategory)
        {
            case BATTLE_CATEGORY.DEFAULT_BATTLE:
                TakeItemManager.instance.MakeTakeItem(index, ItemBtnManager.instance.GetItemPosition(index), itemIndex);
                break;
            case BATTLE_CATEGORY.RAID_BATTLE:
                TakeItemManager.instance.MakeTakeItem(index, MonsterManager.instance.UI_PosRaidMonsterArr[index].position, itemIndex);
                break;
            case BATTLE_CATEGORY.BOSS_BATTLE:
                StartCoroutine(CorAddItem(name));
                return;
        }

        int addCnt = 1;
        string curName = LocalData.instance.GetItemNameToIndex(itemIndex);

        // OGRE_ITEM_PACK turns into 2 to 5 gems after its flying item has started. It never enters
        // the backpack.
        if (itemIndex == ITEM_INDEX.OGRE_ITEM_PACK)
        {
            GemManager.instance.UpdateCount(Random.Range(2, 6));
            return;
        }

        foreach (var item in LocalData.curItemsDic)
        {
            if (item.Key.Equals(curName))
            {
                if (item.Value <= 0)
                {
                    if (ItemPanalManager.instance.AddItemAndMake(item.Key, addCnt, null))
                    {
                        ItemPanalManager.instance.UpdateBackpackCount();
                    }
                    else
                    {
                        Message.instance.ActiveMessage(MESSAGE_STATE.bag_is_full, 1, 0.2f);
                        return;
                    }
                }
                else
                {
                    ItemPanalManager.instance.AddItem(item.Key, item.Value + addCnt);
                }
                break;
            }
        }

        LocalData.instance.AddCommonItem(itemIndex, addCnt);
    }

    /// <summary>
    /// Drops a boss's full loot list one unit at a time, every 0.35 seconds, from raid UI position
    /// 0, then unblocks clicks. For example, the entries (A, 2) and (B, 1) drop A, A, B and then
    /// stop.
    /// </summary>
    IEnumerator CorAddItem(string monsterName)
    {
        List<ItemPack> itemPackList = new List<ItemPack>();
        MonsterLootingData monsterLootingData = new MonsterLootingData();

        LocalData.monsterLootingDataList.ForEach(_value => {
            if (_value.name.Equals(monsterName))
            {
                monsterLootingData = _value;
            }
        });

        // Each loot entry becomes an ItemPack with the item index and that entry's value as the
        // number of units to drop.
        monsterLootingData.lootingItemList.ForEach(value => {
            itemPackList.Add(new ItemPack((int)LocalData.instance.GetItemIndexToName(value.name), value.value));
        });

        int itemPackCnt = 0;
        int itemCnt = 0;

        ItemPack itemPack = new ItemPack(-1, -1);

        itemPack = itemPackList[itemPackCnt];

        // When itemCnt reaches the current pack's count, the loop moves to the next pack. A pack
        // with count 0 is skipped without dropping anything. After the last pack the coroutine
        // unblocks clicks and ends.
        while (true)
        {
            if (itemCnt >= itemPack.count)
            {
                itemPackCnt += 1;
                itemCnt = 0;

                if (itemPackCnt >= itemPackList.Count)
                {
                    BlockingClickPanal.instance.SetActive(false);
                    yield break;
                }
                else
                {
                    itemPack = itemPackList[itemPackCnt];
                }
            }
            TakeItemManager.instance.MakeTakeItem(0, MonsterManager.instance.UI_PosRaidMonsterArr[0].position, (ITEM_INDEX)itemPack.index);

            int addCnt = 1;
            string curName = LocalData.instance.GetItemNameToIndex((ITEM_INDEX)itemPack.index);

            foreach (var item in LocalData.curItemsDic)
            {
                if (item.Key.Equals(curName))
                {
                    if (item.Value <= 0)
                    {
                        if (ItemPanalManager.instance.AddItemAndMake(item.Key, addCnt, null))
                        {
                            ItemPanalManager.instance.UpdateBackpackCount();
                        }
                        else
                        {
                            Message.instance.ActiveMessage(MESSAGE_STATE.bag_is_full, 1, 0.2f);
                            // With a full bag the unit is still animated, but addCnt 0 makes
                            // AddCommonItem record nothing.
                            addCnt = 0;
                            break;
                        }
                    }
                    else
                    {
                        ItemPanalManager.instance.AddItem(item.Key, item.Value + addCnt);
                    }
                    break;
                }
            }

            LocalData.instance.AddCommonItem((ITEM_INDEX)itemPack.index, addCnt);

            yield return new WaitForSeconds(0.35f);

            itemCnt += 1;
        }
    }

    /// <summary>
    /// Resolves a loot roll into an item pack. For ITEM it walks the weighted table, subtracting
    /// each weight until the roll fits. For example, weights 50, 30, 20 and roll 65 give 65 - 50 =
    /// 15, which fits in 30, so the second entry is picked with count 1. A roll beyond the total
    /// returns (-1, -1). Other categories pick a random entry of the named monster's loot list.
    /// </summary>
    private ItemPack CalculateItemIndex(int tmpValue, List<BoxLootingData> tmpLootingData, BOX_LOOTING_CATEGORY category, string monsterName)
    {
        ItemPack tmpPack = new ItemPack(-1, -1);

        if (category == BOX_LOOTING_CATEGORY.ITEM)
        {
            for (int a = 0; a < tmpLootingData.Count; ++a)
            {
                if (tmpValue > tmpLootingData[a].value)
                {
                    tmpValue -= tmpLootingData[a].value;
                }
                else
                {
                    tmpPack.index = (int)LocalData.instance.GetItemIndexToName(tmpLootingData[a].name);
                    tmpPack.count = 1;
                    return tmpPack;
                }
            }
        }
        else
        {
            MonsterLootingData monsterLootingData = new MonsterLootingData();

            LocalData.monsterLootingDataList.ForEach(_value => {
                if (_value.name.Equals(monsterName))
                {
                    monsterLootingData = _value;
                }
            });

            // The pick is uniform over the monster's loot entries, and the count is that entry's
            // value.
            int tmp = Random.Range(0, monsterLootingData.lootingItemList.Count);
            tmpPack.index = (int)LocalData.instance.GetItemIndexToName(monsterLootingData.lootingItemList[tmp].name);
            tmpPack.count = monsterLootingData.lootingItemList[tmp].value;
            return tmpPack;
        }

        return new ItemPack(-1, -1);
    }

    /// <summary>
    /// Resolves value into a monster index by walking the table and subtracting the weight of every
    /// entry whose category applies. NORMAL_MONSTER always applies, the category for the current
    /// map applies, and NIGHT_MONSTER applies at night. For example, NORMAL 40 then FOREST 30 with
    /// roll 55 in the forest: 55 - 40 = 15, then 15 - 30 is 0 or below, so the forest entry is
    /// picked.
    /// </summary>
    private int CalculateMonsterIndex(int value, int lootingMaxValue, List<BoxLootingData> tmpLootingData, DAY_STATE dayState, MAP_STATE mapState)
    {
        int tmpValue = value;

        List<BoxLootingData> lootingData = new List<BoxLootingData>();

        string tmpName = string.Empty;

        tmpLootingData.ForEach(data =>
        {
            if (data.category == BOX_LOOTING_CATEGORY.NORMAL_MONSTER)
            {
                lootingData.Add(data);
                tmpValue -= data.value;
                // return only ends this ForEach callback. Setting tmpValue to 999999 keeps later
                // entries from bringing it to zero again and overwriting tmpName, unless their
                // weights add up to that much.
                if (tmpValue <= 0)
                {
                    tmpName = data.name;
                    tmpValue = 999999;

                    return;
                }
            }

            // An entry is checked against each of the three categories in turn, so only its own
            // category ever subtracts.
            switch (mapState)
            {
                case MAP_STATE.FOREST:
                    if (data.category == BOX_LOOTING_CATEGORY.FOREST_MONSTER)
                    {
                        lootingData.Add(data);
                        tmpValue -= data.value;
                        if (tmpValue <= 0)
                        {
                            tmpName = data.name;
                            tmpValue = 999999;
                            return;
                        }
                    }
                    break;
                case MAP_STATE.WASTE_LAND:
                    if (data.category == BOX_LOOTING_CATEGORY.WASTE_LAND_MONSTER)
                    {
                        lootingData.Add(data);
                        tmpValue -= data.value;
                        if (tmpValue <= 0)
                        {
                            tmpName = data.name;
                            tmpValue = 999999;
                            return;
                        }
                    }
                    break;
                case MAP_STATE.SWAMP:
                    if (data.category == BOX_LOOTING_CATEGORY.SWAMP_MONSTER)
                    {
                        lootingData.Add(data);
                        tmpValue -= data.value;
                        if (tmpValue <= 0)
                        {
                            tmpName = data.name;
                            tmpValue = 999999;
                            return;
                        }
                    }
                    break;
                case MAP_STATE.CAVE:
                    if (data.category == BOX_LOOTING_CATEGORY.CAVE_MONSTER)
                    {
                        lootingData.Add(data);
                        tmpValue -= data.value;
                        if (tmpValue <= 0)
                        {
                            tmpName = data.name;
                            tmpValue = 999999;
                            return;
                        }
                    }
                    break;
                case MAP_STATE.RUINS:
                    if (data.category == BOX_LOOTING_CATEGORY.RUINS_MONSTER)
                    {
                        lootingData.Add(data);
                        tmpValue -= data.value;
                        if (tmpValue <= 0)
                        {
                            tmpName = data.name;
                            tmpValue = 999999;
                            return;
                        }
                    }
                    break;
                case MAP_STATE.ROLAND:
                    if (data.category == BOX_LOOTING_CATEGORY.ROLAND_MONSTER)
                    {
                        lootingData.Add(data);
                        tmpValue -= data.value;
                        if (tmpValue <= 0)
                        {
                            tmpName = data.name;
                            tmpValue = 999999;
                            return;
                        }
                    }
                    break;
            }

            if (dayState == DAY_STATE.NIGHT_TIME)
            {
                if (data.category == BOX_LOOTING_CATEGORY.NIGHT_MONSTER)
                {
                    lootingData.Add(data);
                    tmpValue -= data.value;
                    if (tmpValue <= 0)
                    {
                        tmpName = data.name;
                        tmpValue = 999999;
                        return;
                    }
                }
            }
        });

        // The chosen monster's name is converted into its MONSTER_KIND value.
        return (int)LocalData.instance.GetMonsterNameToIndex(tmpName);
    }

    /// <summary>
    /// Leaves the lobby for the farm. It saves the previous state, sets gameState to FARM, hides
    /// the lobby objects and buttons, changes the land, moves the camera, switches the background
    /// and ambient loop, and shows grown crops. The buttons come back in ChangeRoundItem's FARM
    /// branch.
    /// </summary>
    public void RobbyToFarm()
    {
        CharacterInfoBtn.instance.Disable();
        CharacterInfoShortcutBtn.instance.Disable();
        BackpackBtn.instance.Disable();
        FarmBtn.instance.Disable();

        ShareInternalDataManager.instance.preGameState = ShareInternalDataManager.instance.gameState;
        ShareInternalDataManager.instance.gameState = GAME_STATE.FARM;
        RobbyManager.instance.DeactiveAll();
        OpenMapBtn.instance.Deactivate();
        SleepBtn.instance.Deactivate();
        RobbyToMenuBtn.instance.Deactivate();
        JOMT_BTN_Controller.instance.Deactivate();
        EventLog_BTN_Controller.instance.Deactivate();
        FarmBtn.instance.Deactivate();

        HomeBtn.instance.AlphaTween();
        BackpackBtn.instance.Disable();
        CharacterInfoBtn.instance.Disable();
        CharacterInfoShortcutBtn.instance.Disable();
        FarmBtn.instance.Disable();

        LandController.instance.ChangeLand();
        Character.instance.UpAndDown();
        CamTween.instance.NextTween();
        BG_ItemManager.instance.OutIn(ShareInternalDataManager.instance.mapState);

        AudioManager.instance.LoopSoundController(
            ShareInternalDataManager.instance.mapState,
            LocalData.curSeasonData.dayState,
            LocalData.curSeasonData.seasonState,
            WeatherManager.instance.isRaining);

        ToolsManager.instance.ShowGrownUp();
    }

    /// <summary>
    /// Leaves the lobby for a field map. gameState is set to IN_GAME before ChangeRound, whose
    /// guard returns only in BATTLE. It prepares the map rounds and guide for the current mapState,
    /// then runs the first round change. That change runs only while roundChangeFlag is set.
    /// </summary>
    public void RobbyToInGame()
    {
        CharacterInfoBtn.instance.Disable();
        CharacterInfoShortcutBtn.instance.Disable();
        BackpackBtn.instance.Disable();

        ShareInternalDataManager.instance.preGameState = ShareInternalDataManager.instance.gameState;
        ShareInternalDataManager.instance.gameState = GAME_STATE.IN_GAME;

        RobbyManager.instance.DeactiveAll();
        OpenMapBtn.instance.Deactivate();
        SleepBtn.instance.Deactivate();
        RobbyToMenuBtn.instance.Deactivate();
        JOMT_BTN_Controller.instance.Deactivate();
        EventLog_BTN_Controller.instance.Deactivate();
        FarmBtn.instance.Deactivate();

        // The campfire is put out half a second later, after the departure has begun.
        StartCoroutine(CorFireDeactive());
        MapPanalManager.instance.SetCurrentMapRound(ShareInternalDataManager.instance.mapState);
        GuidePanalManager.instance.InitGuide(MapPanalManager.instance.curMapRoundStateList);
        GuidePanalManager.instance.In();
        ChangeRound();
        
        AudioManager.instance.LoopSoundController(
            ShareInternalDataManager.instance.mapState,
            LocalData.curSeasonData.dayState,
            LocalData.curSeasonData.seasonState,
            WeatherManager.instance.isRaining
            );

        ParticleManager.instance.StopLoopParticle();
    }

    IEnumerator CorFireDeactive()
    {
        yield return new WaitForSeconds(0.5f);
        Campfire.instance.Deactivate();
        Campfire.instance.EffectDeactive();
    }

    /// <summary>
    /// Returns from a field map to the lobby. A skipped boss is reverted first, even when the
    /// method then returns because gameState is BATTLE. Otherwise it rolls back unresolved events,
    /// switches to ROBBY, resets the field, saves, relights the campfire, updates the map rounds
    /// and applies lobby weather, light and sound. The new-map notice follows two seconds later.
    /// </summary>
    public void InGameToRobby()
    {
        ToolsManager.instance.SetActive(false);
        ToolMenuPanalManager.instance.SetActiveAllBtn(false);

        if(ShareInternalDataManager.instance.passBoss == true)
        {
            LocalData.instance.RevertBossData();
            ShareInternalDataManager.instance.passBoss = false;
        }

        // During battle the return is refused, after the passBoss handling above.
        if(ShareInternalDataManager.instance.gameState == GAME_STATE.BATTLE)
        {
            return;
        }

        BackpackBtn.instance.Disable();
        CharacterInfoBtn.instance.Disable();
        CharacterInfoShortcutBtn.instance.Disable();

        // Same event rollback as in ChangeRound, so an unfinished event can come up again.
        if (InGameEventScheduleManager.instance.bEventOccured.eventObject != EVENT_OBJECT.NONE)
        {
            LocalData.instance.RevertNextMapPiecesEventCount(ShareInternalDataManager.instance.mapState);
            InGameEventScheduleManager.instance.bEventOccured.Reset();

            InGameEventScheduleManager.instance.ReleaseCurrentEvent();

            if (InGameEventScheduleManager.instance.selectedEventID != null)
            {
                LocalData.activedEventID_List.Remove(InGameEventScheduleManager.instance.selectedEventID);
            }
        }

        if (InGameEventScheduleManager.instance.bEventOccured.logEvent != LOG_EVENT_TYPE.NONE)
        {
            LocalData.instance.RevertLogEvent(InGameEventScheduleManager.instance.logData);
            InGameEventScheduleManager.instance.logData = null;
            InGameEventScheduleManager.instance.bEventOccured.Reset();

            InGameEventScheduleManager.instance.ReleaseCurrentEvent();
        }

        InGameEventScheduleManager.instance.selectedEventID = null;

        ShareInternalDataManager.instance.preGameState = ShareInternalDataManager.instance.gameState;
        ShareInternalDataManager.instance.gameState = GAME_STATE.ROBBY;
        ResetRound();

        // Everything is saved before the map state changes.
        LocalData.instance.SaveAll();

        StartCoroutine(CorFireActive());

        CamTween.instance.NextTween();

        // Uses the field map that is being left, so this has to come before mapState is set to
        // ROBBY.
        MapPanalManager.instance.UpdateMapRoundByCurrentMap(
           ShareInternalDataManager.instance.mapState);

        ShareInternalDataManager.instance.mapState = MAP_STATE.ROBBY;

        // Weather and colors are recomputed for the lobby. The fire light is forced down here and
        // returns with the campfire coroutine.
        WeatherManager.instance.UpdateWeather();
        WeatherAndDayAndNightControll();
        ForceLightDown();
        BG_ItemManager.instance.OutIn(ShareInternalDataManager.instance.mapState);

        AudioManager.instance.LoopSoundController(
            ShareInternalDataManager.instance.mapState,
            LocalData.curSeasonData.dayState,
            LocalData.curSeasonData.seasonState,
            WeatherManager.instance.isRaining
            );

        GuidePanalManager.instance.Reset();
        GuidePanalManager.instance.Out();

        FightPanalManager.instance.Reset();

        // Any pending notice check is stopped and started again, so a single notice shows two
        // seconds after the latest return.
        if (corCheckSuccessedEvent != null) StopCoroutine(corCheckSuccessedEvent);

        corCheckSuccessedEvent = CorCheckSuccessedEvent();
        StartCoroutine(corCheckSuccessedEvent);

        ParticleManager.instance.StopLoopParticle();

        Shake.instance.Reposition();
    }

    /// <summary>
    /// Returns from the farm to the lobby without saving and without rolling back events. The
    /// CheckLight call after mapState becomes ROBBY restores the campfire and the night overlay.
    /// </summary>
    public void FarmToRobby()
    {
        ToolsManager.instance.SetActive(false);
        ToolMenuPanalManager.instance.SetActiveAllBtn(false);

        BackpackBtn.instance.Disable();
        CharacterInfoBtn.instance.Disable();
        CharacterInfoShortcutBtn.instance.Disable();

        ShareInternalDataManager.instance.preGameState = ShareInternalDataManager.instance.gameState;
        ShareInternalDataManager.instance.gameState = GAME_STATE.ROBBY;
        ResetRound();
        CamTween.instance.NextTween();
        ShareInternalDataManager.instance.mapState = MAP_STATE.ROBBY;
        CheckLight();
        BG_ItemManager.instance.OutIn(ShareInternalDataManager.instance.mapState);

        AudioManager.instance.LoopSoundController(
            ShareInternalDataManager.instance.mapState,
            LocalData.curSeasonData.dayState,
            LocalData.curSeasonData.seasonState,
            WeatherManager.instance.isRaining
            );

        ParticleManager.instance.StopLoopParticle();

        Shake.instance.Reposition();
    }

    /// <summary>
    /// Waits two seconds after arriving in the lobby, then shows any new-map notice.
    /// </summary>
    IEnumerator CorCheckSuccessedEvent()
    {
        yield return new WaitForSeconds(2f);
        CheckSuccessedEvent();
    }

    /// <summary>
    /// Shows the tutorial panel for a map opened by a completed event, then clears
    /// eventSuccessNotify so the notice appears only once. Other values show nothing.
    /// </summary>
    private void CheckSuccessedEvent()
    {
        string title = LocalData.languagePack.confirmPanalDic["new_map_opened"];

        switch (ShareInternalDataManager.instance.eventSuccessNotify)
        {
            case EVENT_SUCCESS_NOTIFY.MAP_OPENED_BY_WASTE_LAND:
                TutorialConfirmPanalManager.instance.In(
                    title,
                    LocalData.languagePack.confirmPanalDic["waste_land_map_opened_text"],
                    "icon_map_waste_land"
                    );

                ShareInternalDataManager.instance.eventSuccessNotify = EVENT_SUCCESS_NOTIFY.NONE;
                break;
            case EVENT_SUCCESS_NOTIFY.MAP_OPENED_BY_SWAMP:
                TutorialConfirmPanalManager.instance.In(
                    title,
                    LocalData.languagePack.confirmPanalDic["swamp_map_opened_text"],
                    "icon_map_swamp"
                    );

                ShareInternalDataManager.instance.eventSuccessNotify = EVENT_SUCCESS_NOTIFY.NONE;
                break;
            case EVENT_SUCCESS_NOTIFY.MAP_OPENED_BY_CAVE:
                TutorialConfirmPanalManager.instance.In(
                    title,
                    LocalData.languagePack.confirmPanalDic["cave_map_opened_text"],
                    "icon_map_cave"
                    );
                ShareInternalDataManager.instance.eventSuccessNotify = EVENT_SUCCESS_NOTIFY.NONE;
                break;
            case EVENT_SUCCESS_NOTIFY.MAP_OPENED_BY_RUINS:
                TutorialConfirmPanalManager.instance.In(
                    title,
                    LocalData.languagePack.confirmPanalDic["ruins_map_opened_text"],
                    "icon_map_ruins"
                    );
                ShareInternalDataManager.instance.eventSuccessNotify = EVENT_SUCCESS_NOTIFY.NONE;
                break;
            case EVENT_SUCCESS_NOTIFY.MAP_OPENED_BY_ROLAND:
                TutorialConfirmPanalManager.instance.In(
                    title,
                    LocalData.languagePack.confirmPanalDic["roland_map_opened_text"],
                    "icon_map_roland"
                    );
                ShareInternalDataManager.instance.eventSuccessNotify = EVENT_SUCCESS_NOTIFY.NONE;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// First half of sleeping in the lobby. It advances the clock, weather and light like
    /// ChangeRound but leaves the map and land alone, saves, plays the sleep animation for the new
    /// dayTime, shifts every map's round and grows crops. SleepEnd then does the upkeep.
    /// </summary>
    public void Sleep()
    {
        UpdateDate();

        WeatherManager.instance.UpdateWeather();
        WeatherAndDayAndNightControll();
        CheckLight();

        LocalData.instance.SaveCharacter();
        LocalData.instance.SaveSeason();

        TimeSleep.instance.Active(LocalData.curSeasonData.dayTime);

        InGameEventScheduleManager.instance.BeforeUpdateForRoundChange();
        MapPanalManager.instance.ShiftMapsRound();
        JOMT_PanalManager.instance.UpdateJOMT_Turn();
        ToolsManager.instance.GrowTools();

        // During a raid any caution arrow is stopped now and suppressed later in SleepEnd.
        if (ShareInternalDataManager.instance.isRaid == true)
        {
            bNoArrow = true;
            CautionArrowManager.instance.ImmediatelyArrowStop();
        }
        else
        {
            bNoArrow = false;
        }
    }

    /// <summary>
    /// Second half of sleeping. Character upkeep runs with 4 extra hp, then the robby schedule, the
    /// campfire and torch tick, the light and night warnings, the torch prompts and the buff tick.
    /// </summary>
    public void SleepEnd()
    {
        InGameEventScheduleManager.instance.AfterUpdateForRoundChange();

        int addHp = 4;
        CheckCharacterState(addHp);

        RobbyEventScheduleManager.instance.UpdateSchedule();

        // Same one-step look-ahead as ChangeRoundItem: nightfall is detected when the next step
        // reaches dayMaxValue.
        int dayTime = LocalData.curSeasonData.dayTime + 1;
        bool becomeSunset = false;
        DAY_STATE nowDay = LocalData.curSeasonData.dayState;
        DAY_STATE tmpDay = DAY_STATE.DAY_TIME;

        if (dayTime > ShareInternalDataManager.instance.maxDayTime)
        {
            dayTime = 1;
        }

        if (dayTime >= LocalData.curSeasonData.dayMaxValue)
        {
            tmpDay = DAY_STATE.NIGHT_TIME;
        }
        else
        {
            tmpDay = DAY_STATE.DAY_TIME;
        }

        if (nowDay == DAY_STATE.DAY_TIME && tmpDay == DAY_STATE.NIGHT_TIME)
        {
            becomeSunset = true;
            ShareInternalDataManager.instance.isSunset = true;
        }

        // Sleeping uses one campfire step and one point of torch condition, as a round does.
        UpdateCampfireAndTorchState();

        CheckLight(false);

        // With no light source, nightfall first tries AutoTorchOn and warns only if that fails. At
        // an ongoing night the warning shows without trying the torch.
        if (LocalData.activeSlot == null && LocalData.campfireTime <= 0)
        {
            if (becomeSunset)
            {
                if (!AutoTorchOn())
                {
                    DefaultComfirmPanalManager.instance.In(LocalData.languagePack.commonDic["caution"], LocalData.languagePack.confirmPanalDic["night_caution_in_robby"], false);
                    if(!bNoArrow)
                    {
                        CautionArrowManager.instance.AbleArrow(CAUTION_ARROW_DIRECTION.ARROW_DOWN, CAUTION_ARROW_STATE.CAMPFIRE_BTN, 0);
                    }
                }
            }
            else if (nowDay == DAY_STATE.NIGHT_TIME)
            {
                DefaultComfirmPanalManager.instance.In(LocalData.languagePack.commonDic["caution"], LocalData.languagePack.confirmPanalDic["night_caution_no_light"], false);
                if (!bNoArrow)
                {
                    CautionArrowManager.instance.AbleArrow(CAUTION_ARROW_DIRECTION.ARROW_DOWN, CAUTION_ARROW_STATE.CAMPFIRE_BTN, 0);
                }
            }
        }

        // With a torch equipped, daylight offers to turn it off. A burning campfire also asks
        // about the torch. Both prompts use TORCH_TURN_OFF_CONFIRM, and if both apply the second
        // In call comes last.
        if (LocalData.activeSlot != null)
        {
            if (!becomeSunset && LocalData.curSeasonData.dayState == DAY_STATE.DAY_TIME)
            {
                YesOrNoConfirmPanalManager.instance.confirmPanalType = CONFIRM_PANAL_TYPE.TORCH_TURN_OFF_CONFIRM;
                YesOrNoConfirmPanalManager.instance.In(LocalData.languagePack.commonDic["notice"], LocalData.languagePack.confirmPanalDic["torch_turn_off_notice"], LocalData.languagePack.commonDic["ok"], LocalData.languagePack.commonDic["cancel"]);
            }

            if (LocalData.campfireTime > 0)
            {
                YesOrNoConfirmPanalManager.instance.confirmPanalType = CONFIRM_PANAL_TYPE.TORCH_TURN_OFF_CONFIRM;
                YesOrNoConfirmPanalManager.instance.In(LocalData.languagePack.commonDic["notice"], LocalData.languagePack.confirmPanalDic["on_torch_with_campfire_confirm"], LocalData.languagePack.commonDic["ok"], LocalData.languagePack.commonDic["cancel"]);
            }
        }

        BuffTurnUpdate();

        CharacterBuffUI.instance.UpdateUI(LocalData.curBuffList);

        if (ToolsManager.instance.CheckThereIsFullTool())
        {
            FarmAlarmUI.instance.Enable();
        }
    }

    /// <summary>
    /// Hides the campfire effect at once and reactivates the campfire two seconds later.
    /// </summary>
    IEnumerator CorFireActive()
    {
        Campfire.instance.EffectDeactive();
        yield return new WaitForSeconds(2f);
        Campfire.instance.Activate();
    }

    /// <summary>
    /// Crafts a blueprint item or upgrades the cookpot, backpack or workbench. It checks every
    /// ingredient first and consumes nothing unless all are available and the bag has room. Then it
    /// deducts the ingredients, shows a localized "made" message, and either adds the item with its
    /// crafting sound or raises the station level. Returns false on any refusal.
    /// </summary>
    public bool MakeItemByBlueprint(Item item)
    {
        CookBlueprintData cookData = new CookBlueprintData();
        EquipmentBlueprintData equipData = new EquipmentBlueprintData();
        MaterialBlueprintData materialData = new MaterialBlueprintData();
        CookingPotUpgradeData cpuData = new CookingPotUpgradeData();
        BackpackUpgradeData bpuData = new BackpackUpgradeData();
        WorkbenchUpgradeData wbuData = new WorkbenchUpgradeData();

        int curValue = 0;
        bool thereIsOverflow = false;

        string message = string.Empty;

        // Locked blueprints are refused with a station-level message and consume nothing.
        if (item.bObjLock)
        {
            switch (item.robbyObjectIndex)
            {
                case ROBBY_OBJECT_INDEX.COOKPOT:
                    Message.instance.ActiveMessage(MESSAGE_STATE.not_enough_cookpot_level, 1, 0.2f, Color.red);
                    break;
                case ROBBY_OBJECT_INDEX.WORKBENCH:
                    Message.instance.ActiveMessage(MESSAGE_STATE.not_enough_workbench_level, 1, 0.2f, Color.red);
                    break;
            }
            return false;
        }

        switch (item.itemCategory)
        {
            case ITEM_DATA_CATEGORY.FOOD:
                LocalData.cookBlueprintDataList.ForEach(value =>
                {
                    if (value.name.Equals(item.name))
                    {
                        cookData = value;
                    }
                });

                // Ingredients with value 0 or less are ignored. Each required key must exist in
                // curItemsDic, or the Dictionary indexer throws.
                foreach (var data in cookData.dicData)
                {
                    if (data.Value > 0)
                    {
                        curValue = LocalData.curItemsDic[data.Key];

                        if (data.Value > curValue)
                        {
                            thereIsOverflow = true;
                        }
                    }
                }

                if (thereIsOverflow)
                {
                    Message.instance.ActiveMessage(MESSAGE_STATE.not_enough_resources, 1, 0.2f, Color.red);
                    return false;
                }
                else
                {
                    // Food may be crafted into a full bag only if it already has a stack there.
                    // Materials and equipment are always refused when the bag is full, and ETC
                    // upgrades are not checked.
                    if (ItemPanalManager.instance.IsBackpackFull())
                    {
                        if (LocalData.curItemsDic[item.name] > 0)
                        {
                            //stackable
                        }
                        else
                        {
                            Message.instance.ActiveMessage(MESSAGE_STATE.bag_is_full, 1, 0.2f, Color.red);
                            return false;
                        }
                    }

                    // Deducts each ingredient. SubtractItem receives the new total and removes the
                    // entry at zero. For example, 5 wood minus a cost of 3 passes 3... more
                    // precisely passes 2, the amount left.
                    foreach (var data in cookData.dicData)
                    {
                        if (data.Value > 0)
                        {
                            curValue = LocalData.curItemsDic[data.Key];
                            curValue -= data.Value;
                            LocalData.curItemsDic[data.Key] = curValue;
                            SubtractItem(data.Key, curValue);
                        }
                    }
                }
                break;
            case ITEM_DATA_CATEGORY.MATERIAL:
                LocalData.materialBlueprintDataList.ForEach(value =>
                {
                    if (value.name.Equals(item.name))
                    {
                        materialData = value;
                    }
                });

                foreach (var data in materialData.dicData)
                {
                    if (data.Value > 0)
                    {
                        curValue = LocalData.curItemsDic[data.Key];

                        if (data.Value > curValue)
                        {
                            thereIsOverflow = true;
                        }
                    }
                }

                if (thereIsOverflow)
                {
                    Message.instance.ActiveMessage(MESSAGE_STATE.not_enough_resources, 1, 0.2f, Color.red);
                    return false;
                }
                else
                {
                    if (ItemPanalManager.instance.IsBackpackFull())
                    {
                        Message.instance.ActiveMessage(MESSAGE_STATE.bag_is_full, 1, 0.2f, Color.red);
                        return false;
                    }

                    foreach (var data in materialData.dicData)
                    {
                        if (data.Value > 0)
                        {
                            curValue = LocalData.curItemsDic[data.Key];
                            curValue -= data.Value;
                            LocalData.curItemsDic[data.Key] = curValue;

                            SubtractItem(data.Key, curValue);
                        }
                    }
                }
                break;
            case ITEM_DATA_CATEGORY.EQUIPMENT:
                LocalData.equipmentBlueprintDataList.ForEach(value =>
                {
                    if (value.name.Equals(item.name))
                    {
                        equipData = value;
                    }
                });

                foreach (var data in equipData.dicData)
                {
                    if (data.Value > 0)
                    {
                        curValue = LocalData.curItemsDic[data.Key];

                        if (data.Value > curValue)
                        {
                            thereIsOverflow = true;
                        }
                    }
                }

                if (thereIsOverflow)
                {
                    Message.instance.ActiveMessage(MESSAGE_STATE.not_enough_resources, 1, 0.2f, Color.red);
                    return false;
                }
                else
                {
                    if (ItemPanalManager.instance.IsBackpackFull())
                    {
                        Message.instance.ActiveMessage(MESSAGE_STATE.bag_is_full, 1, 0.2f, Color.red);
                        return false;
                    }

                    foreach (var data in equipData.dicData)
                    {
                        if (data.Value > 0)
                        {
                            curValue = LocalData.curItemsDic[data.Key];
                            curValue -= data.Value;
                            LocalData.curItemsDic[data.Key] = curValue;

                            SubtractItem(data.Key, curValue);
                        }
                    }
                }
                break;
            case ITEM_DATA_CATEGORY.ETC:
                switch (item.itemIndex)
                {
                    case ITEM_INDEX.COOKINGPOT:
                        // Upgrade costs are chosen by matching reqTier, with the last match
                        // winning.
                        LocalData.cookingPotUpgradeDataList.ForEach(value =>
                        {
                            if (value.reqTier == item.reqTier)
                            {
                                cpuData = value;
                            }
                        });

                        foreach (var data in cpuData.dicData)
                        {
                            if (data.Value > 0)
                            {
                                curValue = LocalData.curItemsDic[data.Key];

                                if (data.Value > curValue)
                                {
                                    thereIsOverflow = true;
                                }
                            }
                        }

                        if (thereIsOverflow)
                        {
                            Message.instance.ActiveMessage(MESSAGE_STATE.not_enough_resources, 1, 0.2f, Color.red);
                            return false;
                        }
                        else
                        {
                            foreach (var data in cpuData.dicData)
                            {
                                if (data.Value > 0)
                                {
                                    curValue = LocalData.curItemsDic[data.Key];
                                    curValue -= data.Value;
                                    LocalData.curItemsDic[data.Key] = curValue;

                                    SubtractItem(data.Key, curValue);
                                }
                            }
                        }
                        break;
                    case ITEM_INDEX.BACKPACK:
                        LocalData.backpackUpgradeDataList.ForEach(value =>
                        {
                            if (value.reqTier == item.reqTier)
                            {
                                bpuData = value;
                            }
                        });

                        string backpackUpgradeSignal = string.Empty;

                        foreach (var data in bpuData.dicData)
                        {
                            if (data.Value > 0)
                            {
                                curValue = LocalData.curItemsDic[data.Key];

                                if (data.Value > curValue)
                                {
                                    thereIsOverflow = true;
                                }
                            }
                        }

                        if (thereIsOverflow)
                        {
                            Message.instance.ActiveMessage(MESSAGE_STATE.not_enough_resources, 1, 0.2f, Color.red);
                            return false;
                        }
                        else
                        {
                            foreach (var data in bpuData.dicData)
                            {
                                if (data.Value > 0)
                                {
                                    curValue = LocalData.curItemsDic[data.Key];
                                    curValue -= data.Value;
                                    LocalData.curItemsDic[data.Key] = curValue;

                                    SubtractItem(data.Key, curValue);
                                }
                            }
                        }
                        break;
                    case ITEM_INDEX.WORKBENCH:
                        LocalData.workbenchUpgradeDataList.ForEach(value =>
                        {
                            if (value.reqTier == item.reqTier)
                            {
                                wbuData = value;
                            }
                        });

                        foreach (var data in wbuData.dicData)
                        {
                            if (data.Value > 0)
                            {
                                curValue = LocalData.curItemsDic[data.Key];

                                if (data.Value > curValue)
                                {
                                    thereIsOverflow = true;
                                }
                            }
                        }

                        if (thereIsOverflow)
                        {
                            Message.instance.ActiveMessage(MESSAGE_STATE.not_enough_resources, 1, 0.2f, Color.red);
                            return false;
                        }
                        else
                        {
                            foreach (var data in wbuData.dicData)
                            {
                                if (data.Value > 0)
                                {
                                    curValue = LocalData.curItemsDic[data.Key];
                                    curValue -= data.Value;
                                    LocalData.curItemsDic[data.Key] = curValue;

                                    SubtractItem(data.Key, curValue);
                                }
                            }
                        }
                        break;
                }
                break;
        }

        // The display name is split on underscores into at most three parts and rejoined with
        // spaces, so "iron_short_sword" becomes "iron short sword" and "a_b_c_d" becomes "a b
        // c_d".
        char[] deliminator = { '_' };
        string tmpName = null;

        StringBuilder sb = new StringBuilder();

        switch (item.itemCategory)
        {
            case ITEM_DATA_CATEGORY.EQUIPMENT:
                LocalData.equipmentDataList.ForEach(value =>
                {
                    if (value.name.Equals(item.name))
                    {
                        tmpName = value.dpName;
                    }
                });
                break;
            default:
                tmpName = LocalData.languagePack.itemDic[item.itemIndex];
                break;
        }

        string[] sentence = tmpName.Split(deliminator, 3);

        // Korean puts the name before the "make_a" text, while English and other languages put
        // "make_a" first, then the name, then a period.
        switch (LocalData.curLanguage)
        {
            case SystemLanguage.Korean:
                for (int a = 0; a < sentence.Length; ++a)
                {
                    sb.Append(sentence[a]);
                    
                    if(a < sentence.Length)
                    {
                        sb.Append(' ');
                    }
                }
                sb.Append(LocalData.languagePack.commonDic["make_a"]);
                sb.Append(".");
                break;
            case SystemLanguage.English:
                sb.Append(LocalData.languagePack.commonDic["make_a"]);
                sb.Append(" ");

                for (int a = 0; a < sentence.Length; ++a)
                {
                    sb.Append(sentence[a]);
                 
                    if (a < sentence.Length - 1)
                    {
                        sb.Append(' ');
                    }
                }
                sb.Append(".");
                break;
            default:
                sb.Append(LocalData.languagePack.commonDic["make_a"]);
                sb.Append(" ");

                for (int a = 0; a < sentence.Length; ++a)
                {
                    sb.Append(sentence[a]);

                    if (a < sentence.Length - 1)
                    {
                        sb.Append(' ');
                    }
                }
                sb.Append(".");
                break;
        }

        Message.instance.ActiveMessage(sb.ToString(), 1, 0.2f);

        bool workbenchMax = false;
        bool backpackMax = false;
        bool cookpotMax = false;

        // Crafted items are added with SingleAddItem. The loops below pick the food, bowl food or
        // potion sound by membership, and bandages get their own sound.
        if (item.itemCategory != ITEM_DATA_CATEGORY.ETC)
        {
            SingleAddItem(item.itemIndex);
            LocalData.instance.SaveCommonItems();
            ItemPanalManager.instance.UpdateBluePrintItem(item, false);

            bool cantPlay = true;

            for (int a = 0; a < foodIndexArr.Length; ++a)
            {
                if (foodIndexArr[a] == item.itemIndex)
                {
                    AudioManager.instance.OneShot(SOUND_ONESHOT.MAKE_FOOD);
                    cantPlay = false;
                    break;
                }
            }

            for (int a = 0; a < bowlFoodIndexArr.Length; ++a)
            {
                if (bowlFoodIndexArr[a] == item.itemIndex)
                {
                    AudioManager.instance.OneShot(SOUND_ONESHOT.MAKE_BOWL_FOOD);
                    cantPlay = false;
                    break;
                }
            }

            for (int a = 0; a < potionIndexArr.Length; ++a)
            {
                if (potionIndexArr[a] == item.itemIndex)
                {
                    AudioManager.instance.OneShot(SOUND_ONESHOT.MAKE_POTION);
                    cantPlay = false;
                    break;
                }
            }

            if (item.itemIndex == ITEM_INDEX.BANDAGE)
            {
                AudioManager.instance.OneShot(SOUND_ONESHOT.MAKE_BANDAGE);
            }
        }
        else
        {
            switch (item.itemIndex)
            {
                case ITEM_INDEX.BACKPACK:
                    // A level past the number of upgrade entries is capped at that number and
                    // flagged as max. For example, with 3 backpack entries, level 3 becomes 4 and
                    // is capped back to 3 with backpackMax true.
                    LocalData.curBackpackLevel++;
                    if (LocalData.curBackpackLevel > LocalData.backpackUpgradeDataList.Count)
                    {
                        LocalData.curBackpackLevel = LocalData.backpackUpgradeDataList.Count;
                        backpackMax = true;
                    }
                    BackpackBtn.instance.UpdateLevel(LocalData.curBackpackLevel);
                    WorkBenchPanalManager.instance.UpdateLock(LocalData.curWorkbenchLevel, LocalData.curBackpackLevel, workbenchMax, backpackMax);
                    Message.instance.ActiveMessage(MESSAGE_STATE.backpack_upgrade, 1, 0.3f);

                    break;
                case ITEM_INDEX.COOKINGPOT:
                    LocalData.curCookingPotLevel++;
                    if (LocalData.curCookingPotLevel > LocalData.cookingPotUpgradeDataList.Count)
                    {
                        LocalData.curCookingPotLevel = LocalData.cookingPotUpgradeDataList.Count;
                        cookpotMax = true;
                    }
                    CookingTableShortcutBtn.instance.UpdateLevel(LocalData.curCookingPotLevel);
                    CookingPanalManager.instance.UpdateLock(LocalData.curCookingPotLevel, cookpotMax);
                    Message.instance.ActiveMessage(MESSAGE_STATE.cookpot_upgrade, 1, 0.3f);
                    CookpotController.instance.UpdateTier(LocalData.curCookingPotLevel);
                    break;
                case ITEM_INDEX.WORKBENCH:
                    LocalData.curWorkbenchLevel++;
                    if (LocalData.curWorkbenchLevel > LocalData.workbenchUpgradeDataList.Count)
                    {
                        LocalData.curWorkbenchLevel = LocalData.workbenchUpgradeDataList.Count;
                        workbenchMax = true;
                    }
                    WorkBenchShortcutBtn.instance.UpdateLevel(LocalData.curWorkbenchLevel);
                    WorkBenchPanalManager.instance.UpdateLock(LocalData.curWorkbenchLevel, LocalData.curBackpackLevel, workbenchMax, backpackMax);
                    Message.instance.ActiveMessage(MESSAGE_STATE.workbench_upgrade, 1, 0.3f);
                    WorkbenchController.instance.UpdateTier(LocalData.curWorkbenchLevel);
                    break;
            }
            // Station levels are saved with the platform data, and the blueprint list is scrolled
            // back to the top.
            LocalData.instance.SavePlatformData();
            ItemPanalManager.instance.BluePrintScrollBarReset();
        }

        ItemPanalManager.instance.UpdateBackpackCount();

        // Closes the crafting confirmation panel whether or not a sound played.
        MixedItemConfirmPanalManager.instance.Cancel();

        return true;
    }

    /// <summary>
    /// Trades exactly one tradeItem for one item. It refuses when none are owned, and when the bag
    /// is full and the received item has no stack yet. On success it shows the localized exchange
    /// message, adds and saves the item and plays the upgrade sound.
    /// </summary>
    public bool MakeItemByBlueprintByTrade(Item item, Item tradeItem)
    {
        bool thereIsOverflow = false;
        int curValue = 0;

        curValue = LocalData.curItemsDic[tradeItem.name];

        if (curValue <= 0)
        {
            thereIsOverflow = true;
        }

        if (thereIsOverflow)
        {
            Message.instance.ActiveMessage(MESSAGE_STATE.not_enough_resources, 1, 0.2f, Color.red);
            return false;
        }
        else
        {
            if (ItemPanalManager.instance.IsBackpackFull())
            {
                if (LocalData.curItemsDic[item.name] > 0)
                {
                    //stackable
                }
                else
                {
                    Message.instance.ActiveMessage(MESSAGE_STATE.bag_is_full, 1, 0.2f, Color.red);
                    return false;
                }
            }

            // The owned count is read again and lowered by one. SubtractItem removes the entry
            // when this reaches zero.
            curValue = LocalData.curItemsDic[tradeItem.name];
            curValue--;
            LocalData.curItemsDic[tradeItem.name] = curValue;
            SubtractItem(tradeItem.name, curValue);
        }

        StringBuilder sb = new StringBuilder();

        // Korean orders the sentence as trade item, particle, received item, particle, verb.
        // English and other languages use verb, trade item, "to", article, received item.
        switch (LocalData.curLanguage)
        {
            case SystemLanguage.Korean:
                sb.Append(LocalData.languagePack.itemDic[tradeItem.itemIndex]);
                sb.Append(LocalData.languagePack.commonDic["a_an"]);
                sb.Append(" ");
                sb.Append(LocalData.languagePack.itemDic[item.itemIndex]);
                sb.Append(LocalData.languagePack.commonDic["to"]);
                sb.Append(" ");
                sb.Append(LocalData.languagePack.commonDic["exchanged_a"]);
                sb.Append(".");
                break;
            case SystemLanguage.English:
                sb.Append(LocalData.languagePack.commonDic["exchanged_a"]);
                sb.Append(" ");
                sb.Append(LocalData.languagePack.itemDic[tradeItem.itemIndex]);
                sb.Append(" ");
                sb.Append(LocalData.languagePack.commonDic["to"]);
                sb.Append(" ");
                sb.Append(LocalData.languagePack.commonDic["a_an"]);
                sb.Append(" ");
                sb.Append(LocalData.languagePack.itemDic[item.itemIndex]);
                sb.Append(".");
                break;
            default:
                sb.Append(LocalData.languagePack.commonDic["exchanged_a"]);
                sb.Append(" ");
                sb.Append(LocalData.languagePack.itemDic[tradeItem.itemIndex]);
                sb.Append(" ");
                sb.Append(LocalData.languagePack.commonDic["to"]);
                sb.Append(" ");
                sb.Append(LocalData.languagePack.commonDic["a_an"]);
                sb.Append(" ");
                sb.Append(LocalData.languagePack.itemDic[item.itemIndex]);
                sb.Append(".");
                break;
        }
        Message.instance.ActiveMessage(sb.ToString(), 1, 0.2f);
        ItemPanalManager.instance.InfoReset();
        SingleAddItem(item.itemIndex);
        LocalData.instance.SaveCommonItems();
        ItemPanalManager.instance.UpdateBluePrintItem(item, false);
        ItemPanalManager.instance.UpdateBackpackCount();
        AudioManager.instance.OneShot(SOUND_ONESHOT.UPGRADE);

        TradeItemConfirmPanalManager.instance.Cancel();

        return true;
    }

    /// <summary>
    /// Ends a battle back into the field. A battle started from the lobby, marked by isRobby,
    /// restores the lobby buttons and objects. gameState becomes IN_GAME one second later.
    /// </summary>
    public void BattleToInGame()
    {
        BlockingClickPanal.instance.SetActive(false);

        if (InGameEventScheduleManager.instance.isRobby)
        {
            InGameEventScheduleManager.instance.isRobby = false;
            JOMT_BTN_Controller.instance.Activate();
            EventLog_BTN_Controller.instance.Activate();
            FarmBtn.instance.Activate();
            RobbyManager.instance.ActiveAll();
        }

        StartCoroutine(CorDelayForBattleToInGame());
    }

    /// <summary>
    /// Ends a raid battle. It restores the lobby like BattleToInGame, then after one second sets
    /// gameState to beforeGameState as recorded by StartBattleForRaid.
    /// </summary>
    public void BattleToBeforeState()
    {
        BlockingClickPanal.instance.SetActive(false);

        if(InGameEventScheduleManager.instance.isRobby)
        {
            InGameEventScheduleManager.instance.isRobby = false;
            JOMT_BTN_Controller.instance.Activate();
            EventLog_BTN_Controller.instance.Activate();
            FarmBtn.instance.Activate();
            RobbyManager.instance.ActiveAll();
        }

        StartCoroutine(CorDelayForBeforeState());
    }

    /// <summary>
    /// Starts the game-over sequence: blocks clicks, closes the inventory and crafting panels,
    /// stops event scheduling, plays the death effect and message, and runs CorGameOver.
    /// </summary>
    public void GameOver()
    {
        BlockingClickPanal.instance.SetActive(true);

        BackpackPanalManager.instance.Out();
        WorkBenchPanalManager.instance.Out();
        CookingPanalManager.instance.Out();
        ItemPanalManager.instance.Out();
        ItemPanalManager.instance.InfoReset();
        InGameEventScheduleManager.instance.Stop();
        BoomEffectController.instance.Make(Character.instance.transform.position, ShareInternalDataManager.instance.mapState, LocalData.curMyCharacterData.name);

        Message.instance.ActiveMessage(MESSAGE_STATE.you_died, 1, 0.3f, Color.red);

        StartCoroutine(CorGameOver());

        ParticleManager.instance.StopLoopParticle();
    }

    /// <summary>
    /// Plays the death animation, keeps clicks blocked for two seconds, then opens the game-over
    /// panel and saves the survival day count.
    /// </summary>
    IEnumerator CorGameOver()
    {
        Character.instance.Dead();
        BlockingClickPanal.instance.SetActive(true);
        yield return new WaitForSeconds(2f);
        BlockingClickPanal.instance.SetActive(false);
        GameOverPanalManager.instance.In();
        LocalData.instance.SaveSurvivalDay();
    }

    /// <summary>
    /// Leaves the game-over panel for the main menu. Reset clears the whole run before gameState is
    /// set to MENU and the menu data are refreshed.
    /// </summary>
    public void GameOverToMenu()
    {
        CharacterPanalManager.instance.UpdateCharacterPanal();
        GameOverPanalManager.instance.Out();
        MenuPanalManager.instance.In();
        LightManager.instance.RobbyToMenu();
        Reset();
        Character.instance.Reset();
        ShareInternalDataManager.instance.preGameState = ShareInternalDataManager.instance.gameState;
        ShareInternalDataManager.instance.gameState = GAME_STATE.MENU;
        MenuPanalManager.instance.MenuUpdate();
        CampfireBtn.instance.Activate();
        CookingTableShortcutBtn.instance.Activate();
        WorkBenchShortcutBtn.instance.Activate();
        CharacterPanalManager.instance.NoticeUnlockedNewCharacter();
        AttributesPanalManager.instance.LoadCharacter(LocalData.curCharacterIndex);
        AudioManager.instance.Loop(SOUND_LOOP.FARM_BG);
    }

    /// <summary>
    /// The one-second delay lets the battle exit play before gameState leaves BATTLE.
    /// </summary>
    IEnumerator CorDelayForBattleToInGame()
    {
        yield return new WaitForSeconds(1f);
        ShareInternalDataManager.instance.preGameState = ShareInternalDataManager.instance.gameState;
        ShareInternalDataManager.instance.gameState = GAME_STATE.IN_GAME;
    }

    IEnumerator CorDelayForBeforeState()
    {
        yield return new WaitForSeconds(1f);
        ShareInternalDataManager.instance.preGameState = ShareInternalDataManager.instance.gameState;
        ShareInternalDataManager.instance.gameState = beforeGameState;
    }

    /// <summary>
    /// Applies signed changes to hp, hunger and mental, clamping each to between 0 and its maximum,
    /// then refreshes the bars, warnings and effects. For example, hp 12 with -5 becomes 7: the bar
    /// and screen pulse, the heartbeat plays and the low-hp caution opens. Returns true when hp
    /// reaches 0, after BattleManager and GameOver have been told.
    /// </summary>
    public bool UpdateCharacterState(float dmgedHp, int dmgedHunger, int dmgedMental)
    {
        bool died = false;
        bool upHp = false;

        // A heal shows the HP_UP particle and damage plays the hurt sound. A mental gain shows
        // MENTAL_UP only when there was no heal, so a single particle plays.
        if (dmgedHp > 0)
        {
            ParticleManager.instance.Active(PARTICLE.HP_UP);

            upHp = true;
        }
        else if (dmgedHp < 0)
        {
            AudioManager.instance.OneShot(SOUND_ONESHOT.DAMAGED);
        }

        if (dmgedMental > 0)
        {
            if (!upHp)
            {
                ParticleManager.instance.Active(PARTICLE.MENTAL_UP);
            }
        }

        LocalData.curMyCharacterData.hp += dmgedHp;
        if (LocalData.curMyCharacterData.hp <= 0)
        {
            LocalData.curMyCharacterData.hp = 0;
        }

        // Clamped against the current maximum, so a lower maximum after unequipping also cuts hp
        // down on a zero update.
        if (LocalData.curMyCharacterData.hp > LocalData.curMyCharacterData.GetMaxHp())
        {
            LocalData.curMyCharacterData.hp = LocalData.curMyCharacterData.GetMaxHp();
        }

        HpBarUI.instance.SetBar(LocalData.curMyCharacterData.GetMaxHp(), LocalData.curMyCharacterData.hp);

        LocalData.curMyCharacterData.hunger += dmgedHunger;
        if (LocalData.curMyCharacterData.hunger <= 0)
        {
            LocalData.curMyCharacterData.hunger = 0;
        }

        if (LocalData.curMyCharacterData.hunger > LocalData.curMyCharacterData.GetMaxHunger())
        {
            LocalData.curMyCharacterData.hunger = LocalData.curMyCharacterData.GetMaxHunger();
        }

        HungerBarUI.instance.SetBar(LocalData.curMyCharacterData.GetMaxHunger(), LocalData.curMyCharacterData.hunger);

        LocalData.curMyCharacterData.mental += dmgedMental;
        if (LocalData.curMyCharacterData.mental <= 0)
        {
            LocalData.curMyCharacterData.mental = 0;
        }

        if (LocalData.curMyCharacterData.mental > LocalData.curMyCharacterData.GetMaxMental())
        {
            LocalData.curMyCharacterData.mental = LocalData.curMyCharacterData.GetMaxMental();
        }

        MentalBarUI.instance.SetBar(LocalData.curMyCharacterData.GetMaxMental(), LocalData.curMyCharacterData.mental);

        if (dmgedHp < 0)
        {
            HpBarUI.instance.DmgedAlphaOnceTween();
        }

        if (dmgedHunger < 0)
        {
            HungerBarUI.instance.DmgedAlphaOnceTween();
        }

        if (dmgedMental < 0)
        {
            MentalBarUI.instance.DmgedAlphaOnceTween();
        }

        // Below 16 hp the bar, damage overlay and heartbeat loop until hp rises again.
        if (LocalData.curMyCharacterData.hp < 16)
        {
            HpBarUI.instance.DmgedAlphaLoopTween();
            DemagedEffect.instance.AlphaLoopTween();
            AudioManager.instance.Heart(true);
        }
        else
        {
            DemagedEffect.instance.StopTween();
            HpBarUI.instance.StopTween();
            AudioManager.instance.Heart(false);
        }

        // Hunger pulses below a quarter of its maximum.
        if (LocalData.curMyCharacterData.hunger < (LocalData.curMyCharacterData.GetMaxHunger() / 4))
        {
            HungerBarUI.instance.DmgedAlphaLoopTween();
        }
        else
        {
            HungerBarUI.instance.StopTween();
        }

        // At zero mental the screen effect is switched on and started. When mental recovers it is
        // only tweened out, not disabled.
        if (LocalData.curMyCharacterData.mental <= 0)
        {
            MentalBarUI.instance.DmgedAlphaLoopTween();

            MentalEffect.instance.AlphaLoopTween();

            screenEffect.enabled = true;
            screenEffect.TweenStart();
            AudioManager.instance.Mental(true);
        }
        else
        {
            MentalBarUI.instance.StopTween();
            MentalEffect.instance.StopTween();
            screenEffect.TweenEnd();
            AudioManager.instance.Mental(false);
        }

        // Only real damage shakes the screen and shows the damage number as a positive amount.
        if (dmgedHp < 0)
        {
            Shake.instance.Once();
            DemagedEffect.instance.AlphaOnceTween();
            CharacterDamagedUI.instance.SetDemaged(dmgedHp * -1);
        }

        HpBarUI.instance.Effect(dmgedHp);
        HungerBarUI.instance.Effect(dmgedHunger);
        MentalBarUI.instance.Effect(dmgedMental);

        // Death is checked after every bar has been updated. A non-fatal hp of 10 or less opens
        // the caution instead.
        if (LocalData.curMyCharacterData.hp <= 0)
        {
            died = true;

            BattleManager.instance.CharacterDead();
            GameOver();
        }
        else if (LocalData.curMyCharacterData.hp <= 10)
        {
            DefaultComfirmPanalManager.instance.In(LocalData.languagePack.commonDic["caution"], LocalData.languagePack.confirmPanalDic["hp_to_low"], true);
        }

        return died;
    }

    /// <summary>
    /// Builds one turn's totals for hp, hunger and mental from the season stats, buffs, wetness,
    /// cold, darkness and starvation, applies them in one UpdateCharacterState call, then refreshes
    /// the seasonal buffs. For example, season stats of 0, -5 and -2, with bleeding and heat, at
    /// night in the field without a torch give hp -3, hunger -6 and mental -21.
    /// </summary>
    private void CheckCharacterState(int sleepAddHp = 0)
    {
        int addHp = 0;
        int addHunger = 0;
        int addMental = 0;

        addHp += sleepAddHp;

        // Loads the per-season stats for the current season and day state before they are added.
        UpdateSeason(LocalData.curSeasonData.seasonState, LocalData.curSeasonData.dayState);

        addHp += LocalData.curSeasonData.hp;
        addHunger += LocalData.curSeasonData.hunger;
        addMental += LocalData.curSeasonData.mental;

        // Bleeding and poison cost 3 hp each, HP_UP heals 1, HEAT costs 1 mental and 1 hunger,
        // HUNGER_UP gives 1 hunger, and COLD adds nothing here.
        if (LocalData.curBuffList.Count > 0)
        {
            LocalData.curBuffList.ForEach(value => {
                switch (value.kind)
                {
                    case BUFF_KIND.BUFF_HP_DOWN_BLEEDING:
                        addHp += -3;
                        break;
                    case BUFF_KIND.BUFF_HP_DOWN_POISONING:
                        addHp += -3;
                        break;
                    case BUFF_KIND.BUFF_HP_UP:
                        addHp += 1;
                        break;
                    case BUFF_KIND.BUFF_HEAT:
                        addMental += -1;
                        addHunger += -1;
                        break;
                    case BUFF_KIND.BUFF_HUNGER_UP:
                        addHunger += 1;
                        break;
                    case BUFF_KIND.BUFF_COLD:
                        break;
                }
            });
        }

        if (WeatherManager.instance.isRaining)
        {
            // Clothes without id 8 soak up wetness. Whenever clothes are worn in the rain, the wet
            // mental penalty applies. Without clothes the penalty applies only once wetCount is
            // above zero.
            if (LocalData.clothesSlot != null)
            {
                if (LocalData.clothesSlot.id != 8)
                {
                    LocalData.instance.UpdateWetCount();
                }

                addMental += -LocalData.instance.GetDecreasedMentalValueOnWet();

                if (LocalData.wetCount > 0)
                {
                    WetUI.instance.SetActive(true, LocalData.wetCount);
                }
                else
                {
                    WetUI.instance.SetActive(false, 0);
                }
            }
            else
            {
                LocalData.instance.UpdateWetCount();

                if (LocalData.wetCount > 0)
                {
                    addMental += -LocalData.instance.GetDecreasedMentalValueOnWet();
                    WetUI.instance.SetActive(true, LocalData.wetCount);
                }
                else
                {
                    WetUI.instance.SetActive(false, 0);
                }
            }
        }
        else
        {
            // Without rain, leftover wetness keeps costing mental until it dries.
            if (LocalData.wetCount > 0)
            {
                addMental += -LocalData.instance.GetDecreasedMentalValueOnWet();
                WetUI.instance.SetActive(true, LocalData.wetCount);
            }
            else
            {
                WetUI.instance.SetActive(false, 0);
            }
        }

        // In winter, clothes without id 18, or no clothes at all, raise the cold count, and the
        // cold mental penalty is applied in both cases.
        if (LocalData.curSeasonData.seasonState == SEASON_STATE.WINTER)
        {
            if (LocalData.clothesSlot != null)
            {
                if (LocalData.clothesSlot.id != 18)
                {
                    LocalData.instance.UpdateColdCount();
                }

                addMental += -LocalData.instance.GetDecreasedMentalValueOnCold();

                if (LocalData.wetCount > 0)
                {
                    WetUI.instance.SetActive(true, LocalData.wetCount);
                }
                else
                {
                    WetUI.instance.SetActive(false, 0);
                }
            }
            else
            {
                LocalData.instance.UpdateColdCount();

                addMental += -LocalData.instance.GetDecreasedMentalValueOnCold();

                if (LocalData.wetCount > 0)
                {
                    WetUI.instance.SetActive(true, LocalData.wetCount);
                }
                else
                {
                    WetUI.instance.SetActive(false, 0);
                }
            }
        }

        // A dark night outside the cave costs 18 mental. In the field only a torch prevents this,
        // and in the lobby a torch or a burning campfire does.
        if (LocalData.curSeasonData.dayState == DAY_STATE.NIGHT_TIME &&
            ShareInternalDataManager.instance.mapState != MAP_STATE.CAVE)
        {
            if (ShareInternalDataManager.instance.gameState == GAME_STATE.IN_GAME)
            {
                if (LocalData.activeSlot == null)
                {
                    addMental += -18;
                }
            }
            else if (ShareInternalDataManager.instance.gameState == GAME_STATE.ROBBY)
            {
                if (LocalData.activeSlot == null && LocalData.campfireTime <= 0)
                {
                    addMental += -18;
                }
            }
        }

        // Summer and a burning lobby campfire each dry 10 wetness per turn, clamped at 0, and save
        // it. With both, 20 can dry in one turn.
        if (LocalData.curSeasonData.seasonState == SEASON_STATE.SUMMER)
        {
            if (LocalData.wetCount > 0)
            {
                LocalData.wetCount -= 10;

                if (LocalData.wetCount < 0)
                {
                    WetUI.instance.SetActive(false, 0);
                    LocalData.wetCount = 0;
                }
                else
                {
                    WetUI.instance.SetActive(true, LocalData.wetCount);
                }

                LocalData.instance.SaveWetCount();
            }
        }

        if (ShareInternalDataManager.instance.gameState == GAME_STATE.ROBBY &&
            LocalData.campfireTime > 0)
        {
            if (LocalData.wetCount > 0)
            {
                LocalData.wetCount -= 10;

                if (LocalData.wetCount < 0)
                {
                    WetUI.instance.SetActive(false, 0);
                    LocalData.wetCount = 0;
                }
                else
                {
                    WetUI.instance.SetActive(true, LocalData.wetCount);
                }

                LocalData.instance.SaveWetCount();
            }
        }

        // The cave costs 18 mental without a torch on every turn. The night penalty above excludes
        // the cave, so the two never add up.
        if (ShareInternalDataManager.instance.mapState == MAP_STATE.CAVE)
        {
            if (LocalData.activeSlot == null)
            {
                addMental += -18;
            }
        }

        // Starvation or zero mental costs 15 hp. This is checked against the values from before
        // this turn's changes.
        if (LocalData.curMyCharacterData.hunger <= 0 || LocalData.curMyCharacterData.mental <= 0)
        {
            addHp += -15;
        }

        PrintUpdateCharacterState(addHp, addHunger, addMental);
        UpdateCharacterState(addHp, addHunger, addMental);
        // Runs after the stats are applied, so the seasonal buff for a new season only affects the
        // next turn.
        ChangeRoundBuffController();

        // Uses preSeasonState from UpdateDate to swap the icon to cold when winter starts and back
        // to wet when spring starts.
        if (preSeasonState == SEASON_STATE.FALL && LocalData.curSeasonData.seasonState == SEASON_STATE.WINTER)
        {
            WetUI.instance.ChangeIcon(WET_UI_ICON_STATE.COLD);
        }

        if (preSeasonState == SEASON_STATE.WINTER && LocalData.curSeasonData.seasonState == SEASON_STATE.SPRING)
        {
            WetUI.instance.ChangeIcon(WET_UI_ICON_STATE.WET);
        }
    }

    private void PrintUpdateCharacterState(int addHp, int addHunger, int addMental)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("증감 하는 HP, Hunger , Mental 수치 [");
        sb.Append("HP : ");
        sb.Append(addHp.ToString());
        sb.Append(",");
        sb.Append("HUNGER : ");
        sb.Append(addHunger.ToString());
        sb.Append(",");
        sb.Append("MENTAL : ");
        sb.Append(addMental.ToString());
        sb.Append("]");
    }

    /// <summary>
    /// Reopens the round gate so the next ChangeRound can advance.
    /// </summary>
    public void EnableRoundChangeFlag()
    {
        roundChangeFlag = true;
    }

    public void DisableRoundChangeFlag()
    {
        roundChangeFlag = false;
    }

    /// <summary>
    /// Turns a caught creature into material and reports it. Rat: roll 0..99 gives fur 30%, bone
    /// 30%, one red stone 20%, one yellow stone 10%, or 15 diamonds 10%, which also go to the gem
    /// counter. Birds give small meat or a feather, 50% each. Other kinds add nothing and only show
    /// the message.
    /// </summary>
    public void ConvertLivingThingToMaterial(Item item)
    {
        // Random.Range(2, 4) with ints gives 2 or 3.
        int itemCount = UnityEngine.Random.Range(2, 4);
        ITEM_INDEX itemIndex = ITEM_INDEX.NONE;

        switch (item.itemIndex)
        {
            case ITEM_INDEX.RAT:
                int count = UnityEngine.Random.Range(0, 100);

                if (count >= 0 && count < 30)
                {
                    itemIndex = ITEM_INDEX.FUR;
                }
                else if (count >= 30 && count < 60)
                {
                    itemIndex = ITEM_INDEX.BONE;
                }
                else if (count >= 60 && count < 80)
                {
                    itemIndex = ITEM_INDEX.RED_STONE;
                    itemCount = 1;
                }
                else if (count >= 80 && count < 90)
                {
                    itemIndex = ITEM_INDEX.YELLOW_STONE;
                    itemCount = 1;
                }
                else
                {
                    itemIndex = ITEM_INDEX.DIAMOND;
                    itemCount = 15;
                    GemManager.instance.UpdateCount(itemCount);
                }

                break;
            case ITEM_INDEX.RED_BIRD:
                // Random.Range(1, 3) gives 1 or 2.
                count = UnityEngine.Random.Range(1, 3);

                if (count == 1)
                {
                    itemIndex = ITEM_INDEX.SMALL_MEAT;
                }
                else
                {
                    itemIndex = ITEM_INDEX.RED_FEATHER;
                }
                break;
            case ITEM_INDEX.BLUE_BIRD:
                count = UnityEngine.Random.Range(1, 3);

                if (count == 1)
                {
                    itemIndex = ITEM_INDEX.SMALL_MEAT;
                }
                else
                {
                    itemIndex = ITEM_INDEX.BLUE_FEATHER;
                }
                break;
        }

        instance.AddItemNoEffect(itemIndex, itemCount);

        StringBuilder sb = new StringBuilder();

        // English and other languages form "get N items." with a plain "s"; Korean puts the item
        // and count first and the verb last.
        switch (LocalData.curLanguage)
        {
            case SystemLanguage.English:
                sb.Append(LocalData.languagePack.commonDic["get"]);
                sb.Append(" ");
                sb.Append(itemCount);
                sb.Append(" ");
                sb.Append(LocalData.languagePack.itemDic[itemIndex]);
                sb.Append("s.");
                break;
            case SystemLanguage.Korean:
                sb.Append(LocalData.languagePack.itemDic[itemIndex]);
                sb.Append(" ");
                sb.Append(itemCount);
                sb.Append(LocalData.languagePack.commonDic["a_an"]);
                sb.Append(" ");
                sb.Append(LocalData.languagePack.commonDic["get"]);
                sb.Append(".");
                break;
            default:
                sb.Append(LocalData.languagePack.commonDic["get"]);
                sb.Append(" ");
                sb.Append(itemCount);
                sb.Append(" ");
                sb.Append(LocalData.languagePack.itemDic[itemIndex]);
                sb.Append("s.");
                break;
        }

        Message.instance.ActiveMessage(sb.ToString(), 1, 0.2f);
    }

    /// <summary>
    /// Eats one unit of a food item. It applies any buffs and cures the food lists, applies its hp,
    /// hunger and mental values, saves, and lowers the backpack count, which removes the entry at
    /// zero.
    /// </summary>
    public void EatFood(Item item)
    {
        --item.count;

        FoodData foodData = new FoodData();

        // The last foodDataList entry with this name is used. Its dicData must contain "hp",
        // "hunger" and "mental", or the indexer below throws.
        LocalData.foodDataList.ForEach(value =>
        {
            if (value.name.Equals(item.name))
            {
                foodData = value;
            }
        });

        UpdateAndReleaseBuff(foodData);
        UpdateCharacterState(foodData.dicData["hp"], foodData.dicData["hunger"], foodData.dicData["mental"]);
        LocalData.instance.SaveCharacter();
        SubtractItem(item.name, item.count);
        LocalData.instance.SaveAll();
    }

    /// <summary>
    /// Every positive entry other than hp, hunger and mental is parsed as a BUFF_KIND name, and
    /// Enum.Parse throws on an unknown name. Stat-up kinds are added or refreshed for 12 turns. Any
    /// other kind is treated as a cure and removes an active buff of that kind.
    /// </summary>
    private void UpdateAndReleaseBuff(FoodData foodData)
    {
        foreach (var data in foodData.dicData)
        {
            if (data.Value > 0)
            {
                if (!data.Key.Equals("hp") && !data.Key.Equals("hunger") && !data.Key.Equals("mental"))
                {
                    BuffInfo buff = new BuffInfo(BUFF_KIND.NONE, -1);
                    buff.kind = (BUFF_KIND)System.Enum.Parse(typeof(BUFF_KIND), data.Key.ToString());

                    if (buff.kind == BUFF_KIND.BUFF_ACC_UP ||
                        buff.kind == BUFF_KIND.BUFF_CRIT_UP ||
                        buff.kind == BUFF_KIND.BUFF_DF_UP ||
                        buff.kind == BUFF_KIND.BUFF_DMG_UP ||
                        buff.kind == BUFF_KIND.BUFF_EVADE_UP ||
                        buff.kind == BUFF_KIND.BUFF_LUCK_UP)
                    {
                        AddBuff(new BuffInfo(buff.kind, 12));
                    }
                    else
                    {
                        buff = LocalData.curBuffList.Find(value => { return value.kind == buff.kind; });
                        if (buff != null)
                        {
                            CharacterInfoPanalManager.instance.CureDebuff(buff.kind);
                            LocalData.curBuffList.Remove(buff);
                        }
                    }
                }
            }
        }

        // Seasonal buffs are restored afterwards, so a seasonal buff cured here is put back at
        // once while its season lasts.
        ChangeRoundBuffController();
    }

    /// <summary>
    /// Saves the new count when some remain and removes the item entirely at zero.
    /// </summary>
    public void SubtractItem(Item item)
    {
        if (item.count > 0)
        {
            ItemPanalManager.instance.SubtractItem(item);
            LocalData.instance.SetCommonItem(item.itemIndex, item.count);
            LocalData.instance.SaveCommonItems();
        }
        else
        {
            RemoveItem(item);
        }
    }

    /// <summary>
    /// Deletes an item. Equipment is unequipped first when its slot is positive, then taken out of
    /// the panel and curEquipmentItemList and saved. Other items have their panel entry removed and
    /// their count set to 0.
    /// </summary>
    public void RemoveItem(Item item)
    {
        if (item.itemCategory == ITEM_DATA_CATEGORY.EQUIPMENT)
        {
            EquipmentData tmpData = null;

            LocalData.PrintCurrentEquipmentItem();

            LocalData.curEquipmentItemList.ForEach(value =>
            {
                if (value.native_id == item.native_id)
                {
                    tmpData = value;
                }
            });

            // The native_id must be in curEquipmentItemList, because tmpData is dereferenced here
            // without a check.
            if (tmpData.slot > 0)
            {
                UpdateEquipment(tmpData);
            }

            ItemPanalManager.instance.RemoveItem(item.native_id);
            LocalData.curEquipmentItemList.Remove(tmpData);
            XmlDataLoader.instance.SaveCurrentEquipmentXml();
        }
        else
        {
            ItemPanalManager.instance.RemoveItem(item.name);
            LocalData.instance.SetCommonItem(item.itemIndex, 0);
            LocalData.instance.SaveCommonItems();
        }
    }

    /// <summary>
    /// Like RemoveItem for equipment, except the item stays in curEquipmentItemList and the panel
    /// marks it broken. Items of other categories are ignored.
    /// </summary>
    public void BrokenItem(Item item)
    {
        if (item.itemCategory == ITEM_DATA_CATEGORY.EQUIPMENT)
        {
            EquipmentData tmpData = null;

            LocalData.curEquipmentItemList.ForEach(value =>
            {
                if (value.native_id == item.native_id)
                {
                    tmpData = value;
                }
            });

            if (tmpData.slot > 0)
            {
                UpdateEquipment(tmpData);
            }

            ItemPanalManager.instance.BrokenItem(item.native_id);

            XmlDataLoader.instance.SaveCurrentEquipmentXml();
        }
    }

    /// <summary>
    /// count is the new total, not an amount to remove. For example, 5 berries of which 2 are used
    /// pass 3. At 0 or below the panel entry is removed and the stored count becomes 0.
    /// </summary>
    public void SubtractItem(string name, int count)
    {
        if (count > 0)
        {
            ItemPanalManager.instance.SubtractItem(name, count);
            LocalData.instance.SetCommonItem(LocalData.instance.GetItemIndexToName(name), count);
        }
        else
        {
            ItemPanalManager.instance.RemoveItem(name);
            LocalData.instance.SetCommonItem(LocalData.instance.GetItemIndexToName(name), 0);
        }

        LocalData.instance.SaveCommonItems();
    }

    /// <summary>
    /// Here count is a signed change added to the current total. For example, 4 with -6 gives -2,
    /// so the entry is removed and 0 is stored.
    /// </summary>
    public void SubTractItemWithCalculation(string name, int count)
    {
        int curValue = LocalData.curItemsDic[name];

        curValue += count;

        if (curValue > 0)
        {
            ItemPanalManager.instance.SubtractItem(name, curValue);
        }
        else
        {
            ItemPanalManager.instance.RemoveItem(name);
            curValue = 0;
        }

        LocalData.curItemsDic[name] = curValue;
        LocalData.instance.SetCommonItem(LocalData.instance.GetItemIndexToName(name), curValue);
        LocalData.instance.SaveCommonItems();
    }

    public void SubTractItemWithCalculation(ITEM_INDEX itemIndex, int count)
    {
        // The dictionary key is the enum name in lower case, the same convention
        // MakeChestItemIndex uses for field items.
        string name = itemIndex.ToString().ToLower();

        int curValue = LocalData.curItemsDic[name];

        curValue += count;

        if (curValue > 0)
        {
            ItemPanalManager.instance.SubtractItem(name, curValue);
        }
        else
        {
            ItemPanalManager.instance.RemoveItem(name);
            curValue = 0;
        }

        LocalData.curItemsDic[name] = curValue;
        LocalData.instance.SetCommonItem(LocalData.instance.GetItemIndexToName(name), curValue);
        LocalData.instance.SaveCommonItems();
    }


    /// <summary>
    /// Fades the local fire light fully up or fully down.
    /// </summary>
    private void LocalLightController(bool localFire)
    {
        if (localFire)
        {
            LightManager.instance.FadeFireLight(1f);
        }
        else
        {
            LightManager.instance.FadeFireLight(0f);
        }
    }

    /// <summary>
    /// Resumes a saved run into the lobby. It restores the clock visuals, stats, equipment (once
    /// per session), weather, light, station tiers, map rounds, events, raid display, buffs,
    /// ambient sound, season meshes and the wet/cold indicator.
    /// </summary>
    public void MenuToRobbyByContinue()
    {
        RobbyBtnOverlapController(true);
        ShareInternalDataManager.instance.preGameState = ShareInternalDataManager.instance.gameState;
        ShareInternalDataManager.instance.gameState = GAME_STATE.ROBBY;
        LightManager.instance.MenuToRobby();
        DayRotate.instance.Move(LocalData.curSeasonData.dayMaxValue, LocalData.curSeasonData.dayTime, true);
        BackgroundMapController.instance.SetMap(ShareInternalDataManager.instance.mapState, LocalData.curSeasonData.seasonState);
        UpdateCharacterState(0, 0, 0);

        if (bFirstRun)
        {
            UpdateCharacterAllEquipment();
        }
            
        bFirstRun = false;

        WeatherAndDayAndNightControll();
        CheckLight();
        LightManager.instance.MoveSun(LocalData.curSeasonData.dayMaxValue, LocalData.curSeasonData.dayTime, true);
        BG_ItemManager.instance.In();
        CookingPanalManager.instance.UpdateLock(LocalData.curCookingPotLevel, false);
        WorkBenchPanalManager.instance.UpdateLock(LocalData.curWorkbenchLevel, LocalData.curBackpackLevel, false, false);
        CookpotController.instance.UpdateTier(LocalData.curCookingPotLevel);
        WorkbenchController.instance.UpdateTier(LocalData.curWorkbenchLevel);
        CookpotController.instance.SeasonsChange(LocalData.curSeasonData.seasonState);
        WorkbenchController.instance.SeasonsChange(LocalData.curSeasonData.seasonState);
        CharacterInfoPanalManager.instance.UpdateInfo();
        MapPanalManager.instance.Reset();
        GuidePanalManager.instance.Reset();
        InGameEventScheduleManager.instance.Continue();
        // The raid display takes the x and z components of curRaidData as integers.
        RaidUI.instance.SetRaid((int)LocalData.curRaidData.x, (int)LocalData.curRaidData.z);
        ChangeRoundBuffController();
        BackpackBtn.instance.UpdateLevel(LocalData.curBackpackLevel);
        WorkBenchShortcutBtn.instance.UpdateLevel(LocalData.curWorkbenchLevel);
        CookingTableShortcutBtn.instance.UpdateLevel(LocalData.curCookingPotLevel);
        SeasonUI.instance.SetDayCount(ShareInternalDataManager.instance.curSurvivalDay);

        JOMT_PanalManager.instance.DisplayJOMT_Turn();

        AudioManager.instance.LoopSoundController(
            ShareInternalDataManager.instance.mapState,
            LocalData.curSeasonData.dayState,
            LocalData.curSeasonData.seasonState,
            WeatherManager.instance.isRaining
            );

        MeshManager.instance.UpdateSeason(LocalData.curSeasonData.seasonState, MAP_STATE.ROBBY);
        WeatherEffect.instance.SetWeather(LocalData.curSeasonData.seasonState);

        EquipmentStateUI.instance.CheckAll();

        // The wet indicator is shown only when wet. The icon is cold in winter and wet in every
        // other season.
        if (LocalData.wetCount > 0)
        {
            WetUI.instance.SetActive(true, LocalData.wetCount);
        }

        switch (LocalData.curSeasonData.seasonState)
        {
            case SEASON_STATE.WINTER:
                WetUI.instance.ChangeIcon(WET_UI_ICON_STATE.COLD);
                break;
            default:
                WetUI.instance.ChangeIcon(WET_UI_ICON_STATE.WET);
                break;
        }

        ParticleManager.instance.CheckLoopParticle();

        CharacterInfoPanalManager.instance.CalculateStateAndUpdateTextColor();

        if (ToolsManager.instance.CheckThereIsFullTool())
        {
            FarmAlarmUI.instance.Enable();
        }
    }

    /// <summary>
    /// Starts a new run in the lobby. Stats are filled to their maxima, the clock is set to dayTime
    /// 2 of seasonTime 1, equipment and lights are applied, the character's start pack is granted,
    /// and everything is saved.
    /// </summary>
    public void MenuToRobbyByNewGame()
    {
        ITEM_INDEX tmpItemIndex;

        RobbyBtnOverlapController(true);

        ShareInternalDataManager.instance.isNewGame = false;
        ShareInternalDataManager.instance.preGameState = ShareInternalDataManager.instance.gameState;
        ShareInternalDataManager.instance.gameState = GAME_STATE.ROBBY;

        LightManager.instance.MenuToRobby();

        SeasonUI.instance.SetDayCount(ShareInternalDataManager.instance.curSurvivalDay);

        LocalData.curMyCharacterData.hp = LocalData.curMyCharacterData.GetMaxHp();
        LocalData.curMyCharacterData.hunger = LocalData.curMyCharacterData.GetMaxHunger();
        LocalData.curMyCharacterData.mental = LocalData.curMyCharacterData.GetMaxMental();

        // dayTime 2 is the first plain daytime step, since step 1 uses the sunset palette.
        LocalData.curSeasonData.dayTime = 2;
        LocalData.curSeasonData.seasonTime = 1;

        DayRotate.instance.Move(LocalData.curSeasonData.dayMaxValue, LocalData.curSeasonData.dayTime, true);
        DayUI.instance.SetDayTime(LocalData.curSeasonData.dayTime);
        SeasonUI.instance.SetSeasonTime(LocalData.curSeasonData.seasonTime);

        WeatherAndDayAndNightControll();
        UpdateCharacterState(0, 0, 0);
        UpdateCharacterAllEquipment();
        CheckLight();
        LightManager.instance.MoveSun(LocalData.curSeasonData.dayMaxValue, LocalData.curSeasonData.dayTime, true);
        BG_ItemManager.instance.In();
        CookingPanalManager.instance.UpdateLock(LocalData.curCookingPotLevel, false);
        WorkBenchPanalManager.instance.UpdateLock(LocalData.curWorkbenchLevel, LocalData.curBackpackLevel, false, false);

        // Each start-pack entry is granted count times through SingleAddItem, which saves after
        // each unit.
        List<ItemData> tmpList = CharacterPanalManager.instance.curMyCharacterData.startPackData;

        tmpList.ForEach(value => {
            tmpItemIndex = LocalData.instance.GetItemIndexToName(value.name);

            for (int a = 0; a < value.count; ++a)
            {
                SingleAddItem(tmpItemIndex);
            }
        });

        CharacterInfoPanalManager.instance.UpdateInfo();
        MapPanalManager.instance.Reset();
        GuidePanalManager.instance.Reset();
        RaidUI.instance.SetRaid((int)LocalData.curRaidData.x, (int)LocalData.curRaidData.z);
        ChangeRoundBuffController();
        JOMT_PanalManager.instance.DisplayJOMT_Turn();
        AudioManager.instance.LoopSoundController(
            ShareInternalDataManager.instance.mapState,
            LocalData.curSeasonData.dayState,
            LocalData.curSeasonData.seasonState,
            WeatherManager.instance.isRaining
            );
        LocalData.instance.SaveAll();

        EquipmentStateUI.instance.CheckAll();

        WetUI.instance.Reset();

        ParticleManager.instance.Reset();

        CharacterInfoPanalManager.instance.CalculateStateAndUpdateTextColor();

        SnowEffectController.instance.ImmediatelyStop();
    }

    /// <summary>
    /// Goes from the lobby to the main menu. It saves, switches to the menu and farm loops, and
    /// reports newly unlocked characters.
    /// </summary>
    public void RobbyToMenu()
    {
        CharacterPanalManager.instance.UpdateCharacterPanal();

        MenuBtnOverlapController(true);
        ShareInternalDataManager.instance.preGameState = ShareInternalDataManager.instance.gameState;
        ShareInternalDataManager.instance.gameState = GAME_STATE.MENU;
        MenuPanalManager.instance.In();
        LightManager.instance.RobbyToMenu();
        
        MenuPanalManager.instance.MenuUpdate();
        LocalData.instance.SaveAll();

        AudioManager.instance.StopLoop();
        AudioManager.instance.Loop(SOUND_LOOP.MENU, 0.1f);
        AudioManager.instance.Loop(SOUND_LOOP.FARM_BG);

        CharacterPanalManager.instance.NoticeUnlockedNewCharacter();
    }

    /// <summary>
    /// Announces the scheduled boss and saves boss data. In the lobby it sets the map's boss marker
    /// at index (map value - 1), plays that boss's roar and shakes the screen. In the field it only
    /// shows the boss mark on the map's button.
    /// </summary>
    public void MakeBoss()
    {
        if (ShareInternalDataManager.instance.gameState == GAME_STATE.ROBBY)
        {
            MAP_STATE curBoss = InGameEventScheduleManager.instance.GetCurrentBossSchedule();

            switch (curBoss)
            {
                case MAP_STATE.FOREST:
                    MapPanalManager.instance.SetBoss((int)curBoss - 1);
                    GoToForestBtn.instance.BossAppear();
                    AudioManager.instance.OneShot(SOUND_ONESHOT.BOSS_BEAR_ATTACK);
                    break;
                case MAP_STATE.WASTE_LAND:
                    MapPanalManager.instance.SetBoss((int)curBoss - 1);
                    GoToWastelandBtn.instance.BossAppear();
                    AudioManager.instance.OneShot(SOUND_ONESHOT.BOSS_BEHEMOTH_ATTACK);
                    break;
                case MAP_STATE.SWAMP:
                    MapPanalManager.instance.SetBoss((int)curBoss - 1);
                    GoToSwampBtn.instance.BossAppear();
                    AudioManager.instance.OneShot(SOUND_ONESHOT.BOSS_HYDRA_ATTACK);
                    break;
                case MAP_STATE.CAVE:
                    MapPanalManager.instance.SetBoss((int)curBoss - 1);
                    GoToCaveBtn.instance.BossAppear();
                    AudioManager.instance.OneShot(SOUND_ONESHOT.BOSS_GOLEM_ATTACK);
                    break;
                case MAP_STATE.RUINS:
                    MapPanalManager.instance.SetBoss((int)curBoss - 1);
                    GoToRuinsBtn.instance.BossAppear();
                    AudioManager.instance.OneShot(SOUND_ONESHOT.BOSS_OGRE_ATTACK);
                    break;
                case MAP_STATE.ROLAND:
                    MapPanalManager.instance.SetBoss((int)curBoss - 1);
                    GoToRolandBtn.instance.BossAppear();
                    AudioManager.instance.OneShot(SOUND_ONESHOT.BOSS_CURSED_ROLAND_KNIGHT_ATTACK);
                    break;
                default:
                    break;
            }

            Shake.instance.BossAppear();
        }
        else if (ShareInternalDataManager.instance.gameState == GAME_STATE.IN_GAME)
        {
            MAP_STATE curBoss = InGameEventScheduleManager.instance.GetCurrentBossSchedule();

            switch (curBoss)
            {
                case MAP_STATE.FOREST:
                    GoToForestBtn.instance.objBossMark.SetActive(true);
                    break;
                case MAP_STATE.WASTE_LAND:
                    GoToWastelandBtn.instance.objBossMark.SetActive(true);
                    break;
                case MAP_STATE.SWAMP:
                    GoToSwampBtn.instance.objBossMark.SetActive(true);
                    break;
                case MAP_STATE.CAVE:
                    GoToCaveBtn.instance.objBossMark.SetActive(true);
                    break;
                case MAP_STATE.RUINS:
                    GoToRuinsBtn.instance.objBossMark.SetActive(true);
                    break;
                case MAP_STATE.ROLAND:
                    GoToRolandBtn.instance.objBossMark.SetActive(true);
                    break;
                default:
                    break;
            }
        }

        // Saved in every game state, even when neither branch ran.
        LocalData.instance.SaveBossData();
    }

    /// <summary>
    /// Delays the campfire effect by two seconds. CheckLight keeps its handle so it can be
    /// cancelled.
    /// </summary>
    IEnumerator CorCampfireEffectActive()
    {
        yield return new WaitForSeconds(2f);
        Campfire.instance.EffectActive();
    }

    /// <summary>
    /// Fades the fire light to zero. CheckLight and LocalLightController bring it back.
    /// </summary>
    private void ForceLightDown()
    {
        LightManager.instance.FadeFireLight(0);
    }

    /// <summary>
    /// Syncs the campfire, fire light and night overlay with the current light sources and time of
    /// day. ableScreenEffect false skips only the overlay. For example, with dayMaxValue 10,
    /// dayTime 9 and no fire, the overlay is 0.5. Deep night without fire is 0.8, and any fire
    /// clears it.
    /// </summary>
    private void CheckLight(bool ableScreenEffect = true)
    {
        // In the lobby and farm a lit campfire restarts the delayed effect and shows its counter
        // once. An unlit one stops the effect and hides the counter. In the field the campfire
        // effect is always stopped.
        if (ShareInternalDataManager.instance.gameState == GAME_STATE.ROBBY || ShareInternalDataManager.instance.gameState == GAME_STATE.FARM)
        {
            if (LocalData.campfireTime > 0)
            {
                if (corCampfireEffectActive != null)
                {
                    StopCoroutine(corCampfireEffectActive);
                }

                corCampfireEffectActive = CorCampfireEffectActive();
                StartCoroutine(corCampfireEffectActive);

                if (!CampfireBtn.instance.isOnCount)
                {
                    CampfireBtn.instance.ActiveCount(true);
                    CampfireBtn.instance.LabelTween(LocalData.campfireTime);
                }
            }
            else
            {
                if (corCampfireEffectActive != null)
                {
                    StopCoroutine(corCampfireEffectActive);
                }

                Campfire.instance.EffectDeactive();

                if (CampfireBtn.instance.isOnCount)
                {
                    CampfireBtn.instance.ActiveCount(false);
                }
            }
        }
        else
        {
            if (corCampfireEffectActive != null)
            {
                StopCoroutine(corCampfireEffectActive);
            }

            Campfire.instance.EffectDeactive();
        }

        LocalLightController(ThereIsFire());

        float nightValue = 0f;

        if ((LocalData.curSeasonData.dayMaxValue - 1) == LocalData.curSeasonData.dayTime || LocalData.curSeasonData.dayTime == 1)
        {
            if (!ThereIsFire())
            {
                nightValue = 0.5f;
            }
            else
            {
                nightValue = 0f;
            }
        }
        else if (LocalData.curSeasonData.dayTime < LocalData.curSeasonData.dayMaxValue)
        {
            nightValue = 0f;
        }
        else
        {
            if (!ThereIsFire())
            {
                nightValue = 0.8f;
            }
            else
            {
                nightValue = 0f;
            }
        }

        // In the cave only fire matters: 0 with fire and 0.8 without, whatever the time of day.
        if (ShareInternalDataManager.instance.mapState == MAP_STATE.CAVE)
        {
            if (ThereIsFire())
            {
                nightValue = 0f;
            }
            else
            {
                nightValue = 0.8f;
            }
        }

        if (ableScreenEffect)
        {
            NightEffect.instance.SetNoFire(nightValue);
        }
    }

    /// <summary>
    /// A torch with condition left counts anywhere. A campfire counts only in the lobby or farm.
    /// </summary>
    private bool ThereIsFire()
    {
        if (LocalData.activeSlot != null && LocalData.activeSlot.condition > 0)
        {
            return true;
        }

        if (LocalData.campfireTime > 0)
        {
            if (ShareInternalDataManager.instance.gameState == GAME_STATE.ROBBY || ShareInternalDataManager.instance.gameState == GAME_STATE.FARM)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Lights the campfire for 8 turns. UpdateCampfireAndTorchState removes one per round or sleep.
    /// At night or sunset the overlay is cleared at once.
    /// </summary>
    public void TurnOnCampFire()
    {
        LocalData.campfireTime = 8;
        LocalData.instance.SavePlatformData();
        Campfire.instance.EffectActive();
        LocalLightController(true);

        if (LocalData.curSeasonData.dayState == DAY_STATE.NIGHT_TIME)
        {
            NightEffect.instance.SetNoFire(0f);
        }
        else if ((LocalData.curSeasonData.dayMaxValue - 1) == LocalData.curSeasonData.dayTime || LocalData.curSeasonData.dayTime == 1)
        {
            NightEffect.instance.SetNoFire(0f);
        }

        CampfireBtn.instance.ActiveCount(true);
        CampfireBtn.instance.LabelTween(LocalData.campfireTime);
    }

    /// <summary>
    /// CheckLight recomputes the fire state first. The overlay is then set directly to 0.8 at
    /// night, 0.6 at sunset and 0 by day, which replaces CheckLight's overlay value.
    /// </summary>
    public void TurnOffCampFire()
    {
        CheckLight();
        NightEffectUI_OffController();
    }

    private void NightEffectUI_OffController()
    {
        if (LocalData.curSeasonData.dayState == DAY_STATE.NIGHT_TIME)
        {
            NightEffect.instance.SetNoFire(0.8f);
        }
        else if ((LocalData.curSeasonData.dayMaxValue - 1) == LocalData.curSeasonData.dayTime || LocalData.curSeasonData.dayTime == 1)
        {
            NightEffect.instance.SetNoFire(0.6f);
        }
        else
        {
            NightEffect.instance.SetNoFire(0f);
        }
    }

    /// <summary>
    /// Uses one turn of campfire, clamped at 0 and saved either way, then wears one point off the
    /// active-slot item.
    /// </summary>
    private void UpdateCampfireAndTorchState()
    {
        if (LocalData.campfireTime > 0)
        {
            LocalData.campfireTime -= 1;
            CampfireBtn.instance.LabelTween(LocalData.campfireTime);
            LocalData.instance.SavePlatformData();
        }
        else
        {
            LocalData.campfireTime = 0;
            LocalData.instance.SavePlatformData();
        }

        UpdateEquipedActiveItemCondition();
    }

    /// <summary>
    /// Sets the clickable flag on the New Game and Continue buttons.
    /// </summary>
    public void MenuBtnOverlapController(bool able)
    {
        NewGameBtn.instance.isAble = able;
        ContinueBtn.instance.isAble = able;
    }

    /// <summary>
    /// Sets the clickable flag on every lobby and field button listed below in one call.
    /// </summary>
    public void RobbyBtnOverlapController(bool able)
    {
        CharacterInfoBtn.instance.isAble = able;
        CharacterInfoShortcutBtn.instance.isAble = able;
        JOMT_Btn.instance.isAble = able;
        FarmBtn.instance.isAble = able;
        BackpackBtn.instance.isAble = able;
        EventLogBtn.instance.isAble = able;
        BuyBtn.instance.isAble = able;
        WorkBenchShortcutBtn.instance.isAble = able;
        CookingTableShortcutBtn.instance.isAble = able;
        CampfireBtn.instance.isAble = able;
        RobbyToMenuBtn.instance.isAble = able;
        SleepBtn.instance.isAble = able;
        OpenMapBtn.instance.isAble = able;
        HomeBtn.instance.isAble = able;
        NextBtn.instance.isAble = able;
    }

    public void InGameBtnOverlapController()
    {
    }

    /// <summary>
    /// Unequips the stored torch button's item through ItemEquipPanalManager. It loads the panel
    /// with that button's data, runs CheckEquip then EquipAndRelease, and clears the reference so a
    /// second call does nothing.
    /// </summary>
    public void AutoReleaseTorch()
    {
        if (autoTurnOffTorchItemBtn == null)
        {
            return;
        }

        ItemEquipPanalManager.instance.equipmentData = autoTurnOffTorchItemBtn.GetEquipmentData();
        ItemEquipPanalManager.instance.item = autoTurnOffTorchItemBtn.GetItem();
        ItemEquipPanalManager.instance.objStoredItemBtn = autoTurnOffTorchItemBtn.gameObject;

        ItemEquipPanalManager.instance.CheckEquip();
        ItemEquipPanalManager.instance.EquipAndRelease();

        autoTurnOffTorchItemBtn = null;
    }

    /// <summary>
    /// Equips a torch from the backpack when the active slot is empty. Returns true only if it did.
    /// The first "torch" entry in curEquipmentItemList is toggled through UpdateEquipment.
    /// </summary>
    public bool AutoTorchOn()
    {
        bool equiped = false;

        Item item = ItemPanalManager.instance.GetStoredItem("torch");

        if(item != null)
        {
            if(LocalData.activeSlot == null)
            {
                EquipmentData data = LocalData.curEquipmentItemList.Find(obj => { return obj.name.Equals("torch"); });

                UpdateEquipment(data);

                equiped = true;
            }
        }

        return equiped;
    }

    /// <summary>
    /// An item index paired with a count. (-1, -1) means no result, as returned by
    /// CalculateItemIndex when a roll misses the table.
    /// </summary>
    private class ItemPack
    {
        public int index = -1;
        public int count = -1;

        public ItemPack(int index, int count)
        {
            this.index = index;
            this.count = count;
        }
    }
}
