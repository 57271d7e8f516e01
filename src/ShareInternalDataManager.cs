using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The run's shared state: game, map and panel states, survival day, experience, raid and boss
/// marks, protections and the fixed tuning values the managers read. LocalData loads and saves
/// the persistent part of it.
/// </summary>
public class ShareInternalDataManager : MonoBehaviour
{
    public static ShareInternalDataManager instance;

    #region state
    public GAME_STATE gameState = GAME_STATE.MENU;
    public GAME_STATE preGameState = GAME_STATE.NONE;
    public MAP_STATE mapState = MAP_STATE.ROBBY;
    public PANAL_STATE panalState = PANAL_STATE.NONE;
    public GAME_STATE_BY_AUTO_EXPLORE gameStateByAutoExplore = GAME_STATE_BY_AUTO_EXPLORE.ROBBY;
    public EVENT_SUCCESS_NOTIFY eventSuccessNotify = EVENT_SUCCESS_NOTIFY.NONE;

    /// <summary>
    /// True while no run is saved (PlayerPrefs "NewGame" == 1).
    /// </summary>
    public bool isNewGame = true;

    /// <summary>
    /// True while the battle coroutines wait for the player's attack choice.
    /// </summary>
    public bool battleStop = false;

    /// <summary>
    /// True on the round before nightfall.
    /// </summary>
    public bool isSunset = false;
    public bool isRaid = false;
    public bool passBoss = false;
    /// <summary>
    /// Set when a seasonal boss is scheduled; the round and sleep ends announce it once.
    /// </summary>
    public bool bossEffectAble = false;
    /// <summary>
    /// Set after the first-launch story; the intro then shows the caution notice once.
    /// </summary>
    public bool ableCaution = false;

    /// <summary>
    /// Protected until a round finds otherwise; the environment speech complains once and sets
    /// them back.
    /// </summary>
    public bool rainProtect = true;
    public bool coldProtect = true;
    public bool darkProtect = true;
    #endregion

    #region progress (loaded from PlayerPrefs by LocalData)
    public int curSurvivalDay = 1;
    public int curExpPoint = 0;
    /// <summary>
    /// 0 locked, 1 just unlocked (notice pending), 2 unlocked and noticed.
    /// </summary>
    public int daisyLockState = 0;
    public int jackLockState = 0;
    #endregion

    #region looting (filled once by LocalData.CalculateItemLooting)
    public List<ItemLootingMaxData> itemLootingMaxDataList = new List<ItemLootingMaxData>();
    public int monsterLootingMax = 0;
    public int totalLootingMax = 0;
    #endregion

    #region tuning
    /// <summary>
    /// Rounds per day. dayTime runs 1..maxDayTime; 12 is the round the sun returns to its start
    /// (LightManager.MoveSun).
    /// </summary>
    public int maxDayTime = 12;
    /// <summary>
    /// Days per year, four seasons of 12 days: spring 1-11 and 48, summer 12-23, fall 24-35,
    /// winter 36-47. The rainy days (WeatherManager: 10 and 34) are the last two of spring and
    /// fall. Must stay a multiple of 4.
    /// </summary>
    public int maxSeasonTime = 48;

    public int escapeToTheNextGemCost = 10;
    public int escapeToRobbyGemCost = 15;
    /// <summary>
    /// Rounds the JOMT shop stays closed after a purchase.
    /// </summary>
    public int JOMT_MaxTurn = 12;

    /// <summary>
    /// Equipment condition shares: at or above lowValue it is fine, above demagedValue low, else
    /// damaged.
    /// </summary>
    public float lowValue = 0.5f;
    public float demagedValue = 0.2f;
    public Color fineColor = Color.white;
    public Color lowColor = Color.yellow;
    public Color demagedColor = Color.red;
    #endregion

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Clears the run state after a game over. Progress kept across runs (exp, unlocks), the
    /// looting sums and the tuning values stay; LocalData.ResetAll reloads the day and new-game
    /// flag right after.
    /// </summary>
    public void Reset()
    {
        preGameState = GAME_STATE.NONE;
        mapState = MAP_STATE.ROBBY;
        panalState = PANAL_STATE.NONE;
        gameStateByAutoExplore = GAME_STATE_BY_AUTO_EXPLORE.ROBBY;
        eventSuccessNotify = EVENT_SUCCESS_NOTIFY.NONE;

        isNewGame = true;
        battleStop = false;
        isSunset = false;
        isRaid = false;
        passBoss = false;
        bossEffectAble = false;

        rainProtect = true;
        coldProtect = true;
        darkProtect = true;

        curSurvivalDay = 1;
    }
}
