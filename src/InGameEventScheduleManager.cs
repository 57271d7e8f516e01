/*
 * Runs the per-round happenings of a play session: queued speech-bubble messages, the raid
 * countdown and raid battles, seasonal boss appearances, and the one event object placed on a map
 * per visit. A round change is split in two. BeforeUpdateForRoundChange stops running coroutines
 * and fills msgQueue with status, raid and boss lines. AfterUpdateForRoundChange then starts a
 * raid or boss battle and a coroutine that shows the queued lines one at a time. UpdateEvent picks
 * and places an event object with its button, and OnClickedEvent resolves it through the state
 * UpdateEvent left behind (curEventObjectState, curMapState, logData, selectedEventID). Much of
 * the shared state lives in LocalData and ShareInternalDataManager, which other systems also read
 * and write.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class InGameEventScheduleManager : MonoSingleton<InGameEventScheduleManager> {      
    /// <summary>
    /// Records which kind of event was raised on this visit; UpdateEvent fills it, and Reset and
    /// OnClickedEvent clear it.
    /// </summary>
    [HideInInspector]
    public AllEvent bEventOccured = new AllEvent();
    /// <summary>
    /// Polled by CorGiveEvent every 0.2 s. Being public, it can be set to SUCCESS or FAIL from
    /// outside, and the coroutine itself moves it back to ING between its two phases.
    /// </summary>
    [HideInInspector]
    public EVENT_PROGRESS_STATE eventProgressState = EVENT_PROGRESS_STATE.NONE;
    /// <summary>
    /// Kind of object spawned by the last UpdateEvent, or NONE when nothing spawned. OnClickedEvent
    /// branches on it, and its int value indexes objEventObjectArr.
    /// </summary>
    [HideInInspector]
    public EVENT_OBJECT curEventObjectState = EVENT_OBJECT.NONE;
    /// <summary>
    /// Map the current object belongs to; OnClickedEvent adds one to it to get the map whose pieces
    /// were found.
    /// </summary>
    MAP_STATE curMapState = MAP_STATE.NONE;
    
    /// <summary>
    /// Object last activated by MakeObject. SetBtnPosition anchors the button to it and
    /// ReleaseMadeObject deactivates it; it is never set back to null, so it keeps pointing at the
    /// last object after release.
    /// </summary>
    GameObject objCurrent;

    /// <summary>
    /// Needs one entry per EVENT_OBJECT value, in enum order, because MakeObject indexes it with
    /// the cast enum value.
    /// </summary>
    [Header("Event objects")]
    public GameObject[] objEventObjectArr;
    public GameObject objEventBtn;
    /// <summary>
    /// ID of the active event chosen by UpdateEvent; OnClickedEvent looks it up again in
    /// eventDataArr, and CorGiveEvent removes it from the active list on success.
    /// </summary>
    [HideInInspector]
    public string selectedEventID;

    /// <summary>
    /// Handle of the running CorGiveEvent, kept so GiveEvent can stop the previous run before
    /// starting another.
    /// </summary>
    IEnumerator corGiveEvent;

    /// <summary>
    /// Log event picked by UpdateEvent; null when the current object is not a log event, and
    /// cleared again once its popup is shown.
    /// </summary>
    public LogData logData;

    /// <summary>
    /// Localized lines filled in Start and rotated through by UpdateEnvironmentMsg.
    /// </summary>
    string[] healthMsg;
    string[] hungerMsg;
    string[] mentalMsg;

    /// <summary>
    /// Index of the next line to queue from each array; it wraps back to 0 after the last line.
    /// </summary>
    int healthMsgCnt = 0;
    int hungerMsgCnt = 0;
    int mentalMsgCnt = 0;

    /// <summary>
    /// Index of the line queued last, or -1 before any was; a new line is only queued once that one
    /// has left msgQueue.
    /// </summary>
    int healthMsgPreCnt = -1;
    int hungerMsgPreCnt = -1;
    int mentalMsgPreCnt = -1;

    /// <summary>
    /// Cooldowns for the rain, cold and light warnings. While the condition holds and the warning
    /// is not already queued, it is queued on call 1 and the cooldown is set to 6. Calls 2 to 7
    /// count it down from 6 to 0, and call 8 queues it again.
    /// </summary>
    int rainMsgCnt = 0;
    int coldMsgCnt = 0;
    int lightMsgCnt = 0;

    /// <summary>
    /// Pending speech-bubble lines, shown from the front by PrintSpeech. Status warnings are
    /// inserted at index 0 so they jump ahead; the other lines are appended, and most adds first
    /// check that the same text is not already waiting.
    /// </summary>
    List<string> msgQueue = new List<string>();
    bool msgAble = true;

    /// <summary>
    /// Monster kinds for one raid level; count is passed beside the list to StartBattleForRaid.
    /// </summary>
    private class RaidMonsterLevel
    {
        public List<MONSTER_KIND> kindList;
        public int count = 1;

        public RaidMonsterLevel(List<MONSTER_KIND> kindList) {
            // Overwrites the field default of 1, so count always equals the list size.
            count = kindList.Count;
            this.kindList = kindList;
        }
    }

    /// <summary>
    /// Thirty entries indexed by LocalData.raidLevel; AfterUpdateForRoundChange clamps the index to
    /// the last entry.
    /// </summary>
    RaidMonsterLevel[] raidMonsterLevelArr;

    /// <summary>
    /// Set by RaidSchedule when a raid starts and cleared at the end of AfterUpdateForRoundChange,
    /// so it is only true between the two round-change callbacks.
    /// </summary>
    bool raidAble = false;
    /// <summary>
    /// Set by BossSchedule when a boss appears; cleared by BossIsDeadOrMissing and Reset.
    /// </summary>
    bool thereIsBoss = false;
    /// <summary>
    /// With raidAble false, this makes AfterUpdateForRoundChange set up a boss fight; within this
    /// class it is only ever set to false.
    /// </summary>
    public bool bossAble = false;

    /// <summary>
    /// Set when a raid starts outside IN_GAME, after the lobby buttons are hidden; cleared by
    /// Reset.
    /// </summary>
    public bool isRobby = false;

    /// <summary>
    /// Builds the raid table. The levels grow from a single WOLF to four-monster packs mixing
    /// BLOOD_WOLF and DARK_WOLF, and many consecutive levels repeat the previous one.
    /// </summary>
    public override void Init() {
        base.Init();

        raidMonsterLevelArr = new RaidMonsterLevel[] {
            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.WOLF, MONSTER_KIND.WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.WOLF, MONSTER_KIND.WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.WOLF, MONSTER_KIND.BLOOD_WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.WOLF, MONSTER_KIND.BLOOD_WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.WOLF, MONSTER_KIND.WOLF, MONSTER_KIND.WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.WOLF, MONSTER_KIND.WOLF, MONSTER_KIND.WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.BLOOD_WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.BLOOD_WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.WOLF, MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.BLOOD_WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.WOLF, MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.BLOOD_WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.DARK_WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.WOLF, MONSTER_KIND.DARK_WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.WOLF, MONSTER_KIND.WOLF, MONSTER_KIND.DARK_WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.DARK_WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.WOLF, MONSTER_KIND.WOLF, MONSTER_KIND.DARK_WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.WOLF, MONSTER_KIND.WOLF, MONSTER_KIND.DARK_WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.WOLF, MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.DARK_WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.WOLF, MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.DARK_WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.WOLF, MONSTER_KIND.WOLF, MONSTER_KIND.WOLF, MONSTER_KIND.WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.WOLF, MONSTER_KIND.WOLF, MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.BLOOD_WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.WOLF, MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.BLOOD_WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.WOLF, MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.DARK_WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.DARK_WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.DARK_WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.DARK_WOLF, MONSTER_KIND.DARK_WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.DARK_WOLF, MONSTER_KIND.DARK_WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.DARK_WOLF, MONSTER_KIND.DARK_WOLF, MONSTER_KIND.DARK_WOLF
            }),

            new RaidMonsterLevel(new List<MONSTER_KIND> {
                MONSTER_KIND.BLOOD_WOLF, MONSTER_KIND.DARK_WOLF, MONSTER_KIND.DARK_WOLF, MONSTER_KIND.DARK_WOLF
            })
        };
    }

    /// <summary>
    /// Reads the text from speechBubbleDic, so the language pack must be loaded before Start runs.
    /// The arrays hold 4, 3 and 3 lines, and the rotation follows their Length.
    /// </summary>
    void Start() {
        healthMsg = new string[] { LocalData.languagePack.speechBubbleDic["low_health_msg_0"], LocalData.languagePack.speechBubbleDic["low_health_msg_1"], LocalData.languagePack.speechBubbleDic["low_health_msg_2"], LocalData.languagePack.speechBubbleDic["low_health_msg_3"] };
        hungerMsg = new string[] { LocalData.languagePack.speechBubbleDic["low_hunger_msg_0"], LocalData.languagePack.speechBubbleDic["low_hunger_msg_1"], LocalData.languagePack.speechBubbleDic["low_hunger_msg_2"] };
        mentalMsg = new string[] { LocalData.languagePack.speechBubbleDic["low_mental_msg_0"], LocalData.languagePack.speechBubbleDic["low_mental_msg_1"], LocalData.languagePack.speechBubbleDic["low_mental_msg_2"] };
    }

    /// <summary>
    /// Returns the manager to a fresh-game state: it empties the queue, clears the raid and boss
    /// flags, writes isRaiding 0 to PlayerPrefs, and restarts every line rotation and cooldown. A
    /// spawned event object is not released here.
    /// </summary>
    public void Reset() {
        msgQueue.Clear();
        bEventOccured.Reset();
        selectedEventID = null;
        eventProgressState = EVENT_PROGRESS_STATE.NONE;
        msgAble = true;
        raidAble = false;
        PlayerPrefs.SetInt("isRaiding", 0);
        bossAble = false;
        thereIsBoss = false;
        isRobby = false;

        healthMsgCnt = 0;
        hungerMsgCnt = 0;
        mentalMsgCnt = 0;
        healthMsgPreCnt = -1;
        hungerMsgPreCnt = -1;
        mentalMsgPreCnt = -1;

        rainMsgCnt = 0;
        coldMsgCnt = 0;
        lightMsgCnt = 0;
    }

	/// <summary>
	/// Stops the speech bubble and every coroutine on this component, including CorPrintSpeech and
	/// any running CorGiveEvent.
	/// </summary>
	public void Stop() {
        MonoSingleton<SpeechBubble>.instance.Stop();
        StopAllCoroutines();
	}

    public bool IsRaid() {
        return raidAble;
    }

    public bool IsThereBoss() {
        return thereIsBoss;
    }

    /// <summary>
    /// Only clears the flag; unlike DieBoss, it leaves the boss data in LocalData untouched.
    /// </summary>
    public void BossIsDeadOrMissing() {
        thereIsBoss = false;
    }

    /// <summary>
    /// Hides the boss mark on the area button that matches bossIndex 0 to 5, then resets the boss
    /// data; any other index only resets the data.
    /// </summary>
    public void DieBoss() {
        switch(LocalData.bossIndex) {
            case 0:
                GoToForestBtn.instance.objBossMark.SetActive(false);
            break;

            case 1:
                GoToWastelandBtn.instance.objBossMark.SetActive(false);
            break;

            case 2:
                GoToSwampBtn.instance.objBossMark.SetActive(false);
            break;

            case 3:
                GoToCaveBtn.instance.objBossMark.SetActive(false);
            break;

            case 4:
                GoToRuinsBtn.instance.objBossMark.SetActive(false);
            break;

            case 5:
                GoToRolandBtn.instance.objBossMark.SetActive(false);
            break;
        }
        LocalData.instance.ResetBossData();
    }

    /// <summary>
    /// Keeps the skipped boss in passBossIndex, sets bossIndex to -1 (a value none of the boss
    /// switches handle), and saves.
    /// </summary>
    public void PassBoss() {
        LocalData.passBossIndex = LocalData.bossIndex;
        LocalData.bossIndex = -1;

        LocalData.instance.SaveBossData();
    }

    /// <summary>
    /// Shows the pending boss for bossIndex 0 to 5 on both the map panel and its area button; any
    /// other index does nothing.
    /// </summary>
    public void Continue() {
        switch(LocalData.bossIndex) {
            case 0:
                MapPanalManager.instance.SetBoss(LocalData.bossIndex);
                GoToForestBtn.instance.BossAppear();
            break;

            case 1:
                MapPanalManager.instance.SetBoss(LocalData.bossIndex);
                GoToWastelandBtn.instance.BossAppear();
            break;

            case 2:
                MapPanalManager.instance.SetBoss(LocalData.bossIndex);
                GoToSwampBtn.instance.BossAppear();
            break;

            case 3:
                MapPanalManager.instance.SetBoss(LocalData.bossIndex);
                GoToCaveBtn.instance.BossAppear();
            break;

            case 4:
                MapPanalManager.instance.SetBoss(LocalData.bossIndex);
                GoToRuinsBtn.instance.BossAppear();
            break;

            case 5:
                MapPanalManager.instance.SetBoss(LocalData.bossIndex);
                GoToRolandBtn.instance.BossAppear();
            break;
        }
    }

    /// <summary>
    /// callback
    /// </summary>
    public void BeforeUpdateForRoundChange() {
        // First half of a round change. Stop runs first so the old speech and give-event
        // coroutines do not overlap the new ones. Status and environment lines are queued first,
        // then raid warnings, then the boss notice, and ShareInternalDataManager.isRaid is raised
        // only when RaidSchedule started a raid.
        Stop();

        UpdateEnvironmentMsg();
        RaidSchedule();
        BossSchedule();
        if(raidAble){ 
            ShareInternalDataManager.instance.isRaid = true;
        }
    }

    /// <summary>
    /// Second half of a round change. It starts a raid battle when one is due; otherwise, in game,
    /// it starts an activateNewBoss fight on RUINS or ROLAND. It then handles the seasonal boss,
    /// clears the raid flags and starts showing the queued lines.
    /// </summary>
    public void AfterUpdateForRoundChange() {
        if(raidAble) {
            // The empty IN_GAME branch leaves the in-game UI as it is; the lobby buttons are
            // hidden only outside IN_GAME, before the battle starts.
            if(ShareInternalDataManager.instance.gameState == GAME_STATE.IN_GAME) {

            } else {
                RobbyManager.instance.DeactiveAll();
                
                JOMT_BTN_Controller.instance.Deactivate();
                EventLog_BTN_Controller.instance.Deactivate();
                FarmBtn.instance.Deactivate();
                SleepBtn.instance.Deactivate();

                RobbyToMenuBtn.instance.Deactivate();
                OpenMapBtn.instance.Deactivate();

                isRobby = true;
            }

            // Example: with 30 entries, a raidLevel of 35 becomes 29, so the battle uses the last
            // entry; raidLevel then becomes 30 and is clamped again at the next raid.
            if(raidMonsterLevelArr.Length <= LocalData.raidLevel) {
                LocalData.raidLevel = raidMonsterLevelArr.Length - 1;
            }

            GameManager.instance.StartBattleForRaid(raidMonsterLevelArr[LocalData.raidLevel].kindList, raidMonsterLevelArr[LocalData.raidLevel].count);
            FightPanalManager.instance.isRaid = true;
            // Incremented after the battle starts, so the next raid uses the next level.
            LocalData.raidLevel++;
        } else {
            if(ShareInternalDataManager.instance.gameState == GAME_STATE.IN_GAME) {
                // Only RUINS and ROLAND are handled on this path; on other maps nothing happens
                // here.
                if(LocalData.activateNewBoss) {
                    switch(ShareInternalDataManager.instance.mapState) {
                        case MAP_STATE.RUINS:
                            GameManager.instance.ConfirmBossBattle(GIANT_MONSTER_KIND.OGRE);
                            MonoSingleton<Shake>.instance.BossAppear();
                            MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.BOSS_APPEAR);
                            FightPanalManager.instance.isBoss = true;
                        break;

                        case MAP_STATE.ROLAND:
                            GameManager.instance.ConfirmBossBattle(GIANT_MONSTER_KIND.CURSED_ROLAND_KNIGHT);
                            MonoSingleton<Shake>.instance.BossAppear();
                            MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.BOSS_APPEAR);
                            FightPanalManager.instance.isBoss = true;
                        break;
                    }
                }
            }
        }

        // The seasonal boss is only handled when no raid started this round. In the lobby no fight
        // starts, but isBoss is still set below.
        if(bossAble && !raidAble) {
            if(ShareInternalDataManager.instance.gameState == GAME_STATE.ROBBY) {

            } else {
                if(ShareInternalDataManager.instance.gameState == GAME_STATE.IN_GAME) {
                    // The fight starts only when the current map is the boss map from
                    // GetCurrentBossSchedule, and only four maps have a case. The shake and sound
                    // below play on any IN_GAME map once bossAble is set.
                    if(ShareInternalDataManager.instance.mapState == GetCurrentBossSchedule()) {
                        switch(GetCurrentBossSchedule()) {
                            case MAP_STATE.FOREST:
                                GameManager.instance.ConfirmBossBattle(GIANT_MONSTER_KIND.BEAR);
                            break;

                            case MAP_STATE.WASTE_LAND:
                                GameManager.instance.ConfirmBossBattle(GIANT_MONSTER_KIND.BEHEMOTH);
                            break;

                            case MAP_STATE.SWAMP:
                                GameManager.instance.ConfirmBossBattle(GIANT_MONSTER_KIND.HYDRA);
                            break;

                            case MAP_STATE.CAVE:
                                GameManager.instance.ConfirmBossBattle(GIANT_MONSTER_KIND.GOLEM);
                            break;
                        }
                    }  

                    MonoSingleton<Shake>.instance.BossAppear();
                    MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.BOSS_APPEAR);
                }
            }
            FightPanalManager.instance.isBoss = true;
        }

        // Clearing the flags here keeps raidAble alive only across the two callbacks. The speech
        // coroutine starts after any battle call.
        ShareInternalDataManager.instance.isRaid = false;
        raidAble = false;
        StartCoroutine(CorPrintSpeech());
    }

    /// <summary>
    /// Shows one queued line every 2.5 s until the queue is empty, reading the queue again each
    /// time, so lines added meanwhile are shown too. Example: with three lines they appear at 0,
    /// 2.5 and 5 s, and the coroutine ends at 7.5 s when it finds the queue empty.
    /// </summary>
    IEnumerator CorPrintSpeech() {
        while(PrintSpeech()) {
            yield return new WaitForSeconds(2.5f);
        }
    }

    /// <summary>
    /// A false result from UpdateRaid means no raid yet. When the x value is 6 or 3, the raid sound
    /// plays and a warning is queued once. A true result starts the raid: it sets raidAble and the
    /// isRaiding pref, hides RaidUI and plays the start sound. In both cases RaidUI receives x and
    /// z.
    /// </summary>
    void RaidSchedule() {
        if(!LocalData.instance.UpdateRaid()) {
            switch((int)LocalData.curRaidData.x) {
                case 6:
                    MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.RAID);
                    if(!msgQueue.Exists(value=>value.Equals(LocalData.languagePack.speechBubbleDic["raid_msg_2"]))) {
                        msgQueue.Add(LocalData.languagePack.speechBubbleDic["raid_msg_2"]);
                    }
                break;

                case 3:
                    MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.RAID);
                    if(!msgQueue.Exists(value=>value.Equals(LocalData.languagePack.speechBubbleDic["raid_msg_3"]))) {
                        msgQueue.Add(LocalData.languagePack.speechBubbleDic["raid_msg_3"]);
                    }
                break;
            }
        } else {
            raidAble = true;
            PlayerPrefs.SetInt("isRaiding", 1);
            MonoSingleton<RaidUI>.instance.SetActive(false);
            MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.RAID_START);
        }
        MonoSingleton<RaidUI>.instance.SetRaid((int)LocalData.curRaidData.x, (int)LocalData.curRaidData.z);
    }

    /// <summary>
    /// Fires on day 1 of each quarter of the season. Example: with maxSeasonTime 40 the quarter is
    /// 10, so it fires at seasonTime 0, 10, 20 and 30. seasonIndex 0 always passes; a higher index
    /// needs 4 in mapPiecesCount[seasonIndex - 1], so seasonIndex 2 needs entry 1 to be 4.
    /// </summary>
    void BossSchedule() {
        if((LocalData.curSeasonData.seasonTime % (ShareInternalDataManager.instance.maxSeasonTime / 4)) == 0 && LocalData.curSeasonData.dayTime == 1) {
            int seasonIndex = (int)LocalData.curSeasonData.seasonState;
            if(seasonIndex != 0) {
                if(LocalData.mapPiecesCount[seasonIndex - 1] != 4)
                    return;
            }

            if(!msgQueue.Exists(value=>value.Equals(LocalData.languagePack.speechBubbleDic["boss_msg_0"]))) {
                msgQueue.Add(LocalData.languagePack.speechBubbleDic["boss_msg_0"]);
            }
            thereIsBoss = true;

            // The season index becomes the boss index, so the bosses follow the order of the
            // seasons.
            LocalData.bossIndex = seasonIndex;
            ShareInternalDataManager.instance.bossEffectAble = true;
        }
    }

    /// <summary>
    /// Shifts by one: bossIndex 0 gives the MAP_STATE with value 1, and -1 gives value 0.
    /// </summary>
    public MAP_STATE GetCurrentBossSchedule() {
        return (MAP_STATE)(LocalData.bossIndex + 1);
    }

    /// <summary>
    /// For rain, cold and dark, a cleared protection flag sends its warning through the cooldown,
    /// and the flag is set back to true. The warning logic therefore only runs again after
    /// something else clears the flag.
    /// </summary>
    void UpdateEnvironmentMsg() {
        if(!ShareInternalDataManager.instance.rainProtect) {
            if(!msgQueue.Exists(value => value.Equals(LocalData.languagePack.speechBubbleDic["rain_msg_0"]))) {
                if(rainMsgCnt == 0) {
                    rainMsgCnt = 6;
                    msgQueue.Add(LocalData.languagePack.speechBubbleDic["rain_msg_0"]);
                } else {
                    rainMsgCnt--;
                }
            }
            ShareInternalDataManager.instance.rainProtect = true;
        }

        if(!ShareInternalDataManager.instance.coldProtect) {
            if(!msgQueue.Exists(value => value.Equals(LocalData.languagePack.speechBubbleDic["cold_msg_0"]))) {
                if(coldMsgCnt == 0) {
                    coldMsgCnt = 6;
                    msgQueue.Add(LocalData.languagePack.speechBubbleDic["cold_msg_0"]);
                } else {
                    coldMsgCnt--;
                }
            }
            ShareInternalDataManager.instance.coldProtect = true;
        }

        if(!ShareInternalDataManager.instance.darkProtect) {
            if(!msgQueue.Exists(value => value.Equals(LocalData.languagePack.speechBubbleDic["light_msg_0"]))) {
                if(lightMsgCnt == 0) {
                    lightMsgCnt = 6;
                    msgQueue.Add(LocalData.languagePack.speechBubbleDic["light_msg_0"]);
                } else {
                    lightMsgCnt--;
                }
            }
            ShareInternalDataManager.instance.darkProtect = true;
        }

        // The int overload of Random.Range excludes the upper bound, so values run from 0 to 49
        // and a random line from the character's scripts is appended with a 1 in 50 chance.
        int rValue = Random.Range(0, 50);
        string charMsg = null;
        if(rValue == 25) {
            int scriptIndex = Random.Range(0, LocalData.curMyCharacterData.scripts.Count);
            charMsg = LocalData.curMyCharacterData.scripts[scriptIndex];
            if(!msgQueue.Exists(value => value.Equals(charMsg))) {
                msgQueue.Add(charMsg);
            }
        }

        if(LocalData.curMyCharacterData.hp < (LocalData.curMyCharacterData.maxHp / 4)) {
            if(healthMsgPreCnt == -1) {
                msgQueue.Insert(0, healthMsg[healthMsgCnt]);
            } else if(!msgQueue.Exists(value=>value.Equals(healthMsg[healthMsgPreCnt]))) {
                msgQueue.Insert(0, healthMsg[healthMsgCnt]);
            }
            healthMsgPreCnt = healthMsgCnt;

            if(healthMsgCnt < healthMsg.Length - 1)
                healthMsgCnt++;
            else
                healthMsgCnt = 0;
        }

        // Hunger and mental use the same rotation over three lines and trigger at zero or below.
        if(LocalData.curMyCharacterData.hunger <= 0) {
            if(hungerMsgPreCnt == -1) {
                msgQueue.Insert(0, hungerMsg[hungerMsgCnt]);
            } else if(!msgQueue.Exists(value=>value.Equals(hungerMsg[hungerMsgPreCnt]))) {
                msgQueue.Insert(0, hungerMsg[hungerMsgCnt]);
            }
            hungerMsgPreCnt = hungerMsgCnt;

            if(hungerMsgCnt < hungerMsg.Length - 1)
                hungerMsgCnt++;
            else
                hungerMsgCnt = 0;
        }

        if(LocalData.curMyCharacterData.mental <= 0) {
            if(mentalMsgPreCnt == -1) {
                msgQueue.Insert(0, mentalMsg[mentalMsgCnt]);
            } else if(!msgQueue.Exists(value=>value.Equals(mentalMsg[mentalMsgPreCnt]))) {
                msgQueue.Insert(0, mentalMsg[mentalMsgCnt]);
            }
            mentalMsgPreCnt = mentalMsgCnt;

            if(mentalMsgCnt < mentalMsg.Length - 1)
                mentalMsgCnt++;
            else
                mentalMsgCnt = 0;
        }
    }

    /// <summary>
    /// Places at most one object per call, in this order of priority: a map piece sign, then a log
    /// event, then active events in list order. Resetting the state first keeps it at NONE when
    /// nothing is found.
    /// </summary>
    public void UpdateEvent(MAP_STATE mapState) {
        logData = null;
        curEventObjectState = EVENT_OBJECT.NONE;
        curMapState = MAP_STATE.NONE;

        // Returning here skips UpdateNextEventCount, so the event counters do not advance on
        // visits that produce a map piece sign.
        if(LocalData.instance.UpdateNextMapPiecesEventCount(mapState)) {
            bEventOccured.eventObject = EVENT_OBJECT.MAP_PIECE_SIGN;
            curEventObjectState = EVENT_OBJECT.MAP_PIECE_SIGN;
            curMapState = mapState;
            MakeObject(curEventObjectState);
            SetBtnPosition(curEventObjectState);
            return;
        }

        LocalData.instance.UpdateNextEventCount(mapState);

        logData = LocalData.instance.CalculateNextLogEvent(mapState);

        if(logData != null) {
            bEventOccured.SetLogEvent(logData.logEventType);
            bEventOccured.Print();
            curEventObjectState = logData.eventObject;
            curMapState = mapState;
            MakeObject(curEventObjectState);
            SetBtnPosition(curEventObjectState);
            return;
        }

        // selectedEventID is assigned before the map check, so after the loop it holds the last
        // active ID found in eventDataArr even when no event matched this map.
        for(int k = 0; k < LocalData.activedEventID_List.Count; k++) {
            for(int i = 0; i < LocalData.eventDataArr.Length; i++) {
                if(LocalData.eventDataArr[i].id.Equals(LocalData.activedEventID_List[k])) {
                    selectedEventID = LocalData.activedEventID_List[k];
                    if(mapState == LocalData.eventDataArr[i].startMap) {
                        curEventObjectState = LocalData.eventDataArr[i].eventObject;
                        bEventOccured.eventObject = curEventObjectState;
                        curMapState = LocalData.eventDataArr[i].startMap;
                        MakeObject(curEventObjectState);
                        SetBtnPosition(curEventObjectState);
                        return;
                    }
                }
            }
        }
    }

	/// <summary>
	/// Must run before SetBtnPosition, which reads objCurrent set here.
	/// </summary>
	void MakeObject(EVENT_OBJECT eventObject) {
        objEventObjectArr[(int)eventObject].SetActive(true);
        objEventObjectArr[(int)eventObject].GetComponent<ItemObject>().Activate();
        objCurrent = objEventObjectArr[(int)eventObject];
    }

    /// <summary>
    /// Hides both the spawned object and its button.
    /// </summary>
    public void ReleaseCurrentEvent() {
        ReleaseMadeObject();
        objEventBtn.GetComponent<InGameEventBtn>().Deactive();
    }

    void ReleaseMadeObject() {
        if(objCurrent == null)
            return;

        objCurrent.GetComponent<ItemObject>().Deactivate();
    }

    /// <summary>
    /// Places the button over the object through the 3D-to-2D camera conversion, then offsets it in
    /// local space. Example: local (100, 50, 7) becomes (80, 250, 0). Clearing onFinished first
    /// drops callbacks left over from an earlier fade.
    /// </summary>
    void SetBtnPosition(EVENT_OBJECT eventObject) {
        objEventBtn.SetActive(true);
        objEventBtn.GetComponent<TweenAlpha>().onFinished.Clear();
        objEventBtn.transform.position = ItemBtnManager.instance.ThreeD_CamToTwoD_CamConverter(objCurrent.transform.position);
        Vector3 tempPos = objEventBtn.transform.localPosition;
        tempPos.z = 0f;
        tempPos.x -= 20f;
        tempPos.y += 200f;
        objEventBtn.transform.localPosition = tempPos;
        objEventBtn.GetComponent<InGameEventBtn>().Active();
    }

    public void ActiveEventBtn(bool value) {
        if(value) {
            objEventBtn.GetComponent<InGameEventBtn>().Active();
        } else {
            objEventBtn.GetComponent<InGameEventBtn>().Deactive();
        }
    }

    public void OnClickedEvent() {
        // Cleared first, so the occurrence record is gone whichever branch runs.
        bEventOccured.Reset();

        if(curEventObjectState == EVENT_OBJECT.MAP_PIECE_SIGN) {
            ReleaseMadeObject();
            ActiveEventBtn(false);

            // tempState is the next map, whose pieces were found. The count is read from
            // mapPiecesCount[(int)curMapState - 1]; for example, a curMapState value of 1 gives a
            // tempState value of 2 and reads entry 0. BossSchedule relies on the same layout.
            MAP_STATE tempState = curMapState + 1;
            LocalData.instance.UpdateMapPiecesCount(tempState);

            MapPanalManager.instance.UpdateMapLockPieces();

            int curMapPiecesCount = LocalData.mapPiecesCount[(int)curMapState - 1];
            // Reaching 4 pieces raises the matching map-opened notice.
            if(curMapPiecesCount == 4) {
                switch(tempState) {
                    case MAP_STATE.WASTE_LAND:
                        ShareInternalDataManager.instance.eventSuccessNotify = EVENT_SUCCESS_NOTIFY.MAP_OPENED_BY_WASTE_LAND;
                    break;

                    case MAP_STATE.SWAMP:
                        ShareInternalDataManager.instance.eventSuccessNotify = EVENT_SUCCESS_NOTIFY.MAP_OPENED_BY_SWAMP;
                    break;

                    case MAP_STATE.CAVE:
                        ShareInternalDataManager.instance.eventSuccessNotify = EVENT_SUCCESS_NOTIFY.MAP_OPENED_BY_CAVE;
                    break;

                    case MAP_STATE.RUINS:
                        ShareInternalDataManager.instance.eventSuccessNotify = EVENT_SUCCESS_NOTIFY.MAP_OPENED_BY_RUINS;
                    break;

                    case MAP_STATE.ROLAND:
                        ShareInternalDataManager.instance.eventSuccessNotify = EVENT_SUCCESS_NOTIFY.MAP_OPENED_BY_ROLAND;
                    break;
                }
            }

            string pieceStr = string.Empty;
            switch(tempState) {
                case MAP_STATE.WASTE_LAND:
                    pieceStr = LocalData.languagePack.confirmPanalDic["found_map_pieces_by_waste_land_text"];
                break;

                case MAP_STATE.SWAMP:
                    pieceStr = LocalData.languagePack.confirmPanalDic["found_map_pieces_by_swamp_text"];
                break;

                case MAP_STATE.CAVE:
                    pieceStr = LocalData.languagePack.confirmPanalDic["found_map_pieces_by_cave_text"];
                break;

                case MAP_STATE.RUINS:
                    pieceStr = LocalData.languagePack.confirmPanalDic["found_map_pieces_by_ruins_text"];
                break;

                case MAP_STATE.ROLAND:
                    pieceStr = LocalData.languagePack.confirmPanalDic["found_map_pieces_by_roland_text"];
                break;
            }
            // Appends the progress, for example " (3/4)".
            pieceStr += " (" + curMapPiecesCount.ToString() + "/4)";

            TutorialConfirmPanalManager.instance.In();
            MAP_STATE nextMapState = curMapState + 1;
            // The icon name follows the enum name in lower case, for example MAP_STATE.WASTE_LAND
            // gives "icon_waste_land_pieces".
            TutorialConfirmPanalManager.instance.UpdateInfoByEvent(LocalData.languagePack.confirmPanalDic["found_map_pieces_title"], pieceStr, "icon_" + nextMapState.ToString().ToLower() + "_pieces");
        } else {
            // Log events are recognized by name (see CheckEventLog); they show the popup for the
            // logData picked by UpdateEvent.
            if(CheckEventLog(curEventObjectState)) {
                ReleaseMadeObject();
                ActiveEventBtn(false);
                EventLogPopupPanalManager.instance.In(logData);
                EventLogPanalManager.instance.UpdateEventLog();
                logData = null;
            } else {
                EventData eventData = null;
                // The loop does not break, so the last matching entry wins.
                if(selectedEventID != null) {
                    for(int i = 0; i < LocalData.eventDataArr.Length; i++) {
                        if(LocalData.eventDataArr[i].id.Equals(selectedEventID)) {
                            eventData = LocalData.eventDataArr[i];
                        }
                    }
                }

                // Only GIVE starts anything; TALK and BATTLE take no action.
                switch(eventData.eventState) {
                    case EVENT_STATE.GIVE:
                        GiveEvent(eventData);
                    break;

                    case EVENT_STATE.TALK:
                    break;

                    case EVENT_STATE.BATTLE:
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns true when the name of eventObject equals the name of any LOG_EVENT_TYPE member, so
    /// the two enums are linked only by spelling; renaming a member in either one breaks the link.
    /// </summary>
    bool CheckEventLog(EVENT_OBJECT eventObject) {
        foreach(LOG_EVENT_TYPE eventLogType in System.Enum.GetValues(typeof(LOG_EVENT_TYPE))) {
            if(eventLogType.ToString().Equals(eventObject.ToString())) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Stops the previous run first, so at most one give coroutine is active at a time.
    /// </summary>
    void GiveEvent(EventData eventData) {
        if(corGiveEvent != null) {
            StopCoroutine(corGiveEvent);
        }
        corGiveEvent = CorGiveEvent(eventData);
        StartCoroutine(corGiveEvent);
    }

    /// <summary>
    /// Runs in two phases, polling every 0.2 s. Phase one shows the give view with textArr[0];
    /// SUCCESS moves the state back to ING, shows textArr[1] and goes on to phase two, while FAIL
    /// ends the coroutine with no changes. Phase two waits only for SUCCESS; Stop can end it at any
    /// point.
    /// </summary>
    IEnumerator CorGiveEvent(EventData eventData) {
        eventProgressState = EVENT_PROGRESS_STATE.ING;
        EventConfirmPanalManager.instance.InWithImgAndTextAndGiveView(eventData.eventObject, eventData.textArr[0]);

        while(true) {
            yield return new WaitForSeconds(0.2f);

            if(eventProgressState == EVENT_PROGRESS_STATE.SUCCESS) {
                eventProgressState = EVENT_PROGRESS_STATE.ING;
                EventConfirmPanalManager.instance.InWithImgAndText(eventData.eventObject, eventData.textArr[1]);
                break;
            } else if(eventProgressState == EVENT_PROGRESS_STATE.FAIL) {
                yield break;
            }
        }

        while(true) {
            yield return new WaitForSeconds(0.2f);

            if(eventProgressState == EVENT_PROGRESS_STATE.SUCCESS) {
                // eventObject is cast to NPC_INDEX; only the five listed NPCs show a barter
                // notice, and the cleanup below runs for every kind.
                switch((NPC_INDEX)eventData.eventObject) {
                    case NPC_INDEX.LION:
                        DefaultComfirmPanalManager.instance.In(LocalData.languagePack.commonDic["notice"], LocalData.languagePack.confirmPanalDic["can_barter_with_lion"], false);
                    break;
                    case NPC_INDEX.SCARECROW:
                        DefaultComfirmPanalManager.instance.In(LocalData.languagePack.commonDic["notice"], LocalData.languagePack.confirmPanalDic["can_barter_with_scarecrow"], false);
                    break;
                    case NPC_INDEX.GOBLIN:
                        DefaultComfirmPanalManager.instance.In(LocalData.languagePack.commonDic["notice"], LocalData.languagePack.confirmPanalDic["can_barter_with_goblin"], false);
                    break;
                    case NPC_INDEX.EXPLORER:
                        DefaultComfirmPanalManager.instance.In(LocalData.languagePack.commonDic["notice"], LocalData.languagePack.confirmPanalDic["can_barter_with_explorer"], false);
                    break;
                    case NPC_INDEX.FARMER:
                        DefaultComfirmPanalManager.instance.In(LocalData.languagePack.commonDic["notice"], LocalData.languagePack.confirmPanalDic["can_barter_with_farmer"], false);
                    break;
                }

                ReleaseMadeObject();
                // Removing the ID from the active list means UpdateEvent will no longer offer this
                // event.
                if(MonoSingleton<InGameEventScheduleManager>.instance.selectedEventID != null) {
                    LocalData.activedEventID_List.Remove(MonoSingleton<InGameEventScheduleManager>.instance.selectedEventID);
                }
                eventData.remainTurn = -10;
                LocalData.instance.SaveEventDataRemainTurn();
                break;
            }
        }
    }

    /// <summary>
    /// Shows the front line and removes it, so lines inserted at index 0 appear first. The return
    /// value tells CorPrintSpeech whether to keep going.
    /// </summary>
    bool PrintSpeech() {
        if(msgQueue.Count > 0) {
            MonoSingleton<SpeechBubble>.instance.ActiveMessage(msgQueue[0], 0.2f, 1.5f);
            msgQueue.RemoveAt(0);
            return true;
        }
        return false;
    }
}
