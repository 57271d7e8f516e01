/*
 * Runs turn-based fights between the player character and monsters as Unity coroutines, in three
 * variants: one ordinary monster, a raid against an ordered list of monsters, and a boss. On each
 * player turn the loop sets the shared battleStop flag, opens the fight panel and polls until the
 * panel clears it, then reads the chosen attack from the static selectedAcc and selectedDmg and
 * rolls hit, crit and extra-turn chances. On each monster turn it rolls the player's evade and
 * subtracts defense. Defense, evade, luck and crit all start from the character's current stat and
 * are adjusted by active buffs. Death and escape handlers stop the coroutines, restore the
 * non-battle buttons, grant loot or spend gems, and save local data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleManager : MonoBehaviour {
    /// <summary>
    /// Singleton handle assigned in Awake; other scripts reach the manager through it, and the last
    /// component to wake overwrites it.
    /// </summary>
    public static BattleManager instance = null;

    /// <summary>
    /// Attacker for whichever battle was started last; each StartBattle variant replaces it.
    /// </summary>
    private Character character;
    [HideInInspector]
    public Monster monster;         // 당장 죽을 몬스터, 혹은 죽인 몬스터
    /// <summary>
    /// Living raid targets in order. The character always attacks index 0, and RaidMonsterDead
    /// removes that entry so the next monster moves to the front.
    /// </summary>
    private List<Monster> monsterList;
    /// <summary>
    /// Indexed by original raid slot (raidDeadCnt, or raidDeadCnt + raidIndex on monster turns), so
    /// it needs one entry per monster the raid started with, dead ones included.
    /// </summary>
    private Transform[] tfLookMonsterArr;
    private Transform[] tfUI_MonsterArr;
    /// <summary>
    /// Holds the iterator made in Awake; the battle starters each begin a fresh coroutine instance
    /// instead.
    /// </summary>
    private IEnumerator corBattle;
    private int index;          // DiedObstacle의 Index

    private int raidIndex;      // 레이드컨트롤에서 사용중인 몬스터 리스트의 인덱스
    private int raidDeadCnt;    // 레이드에서 사망한 몬스터의 수

    /// <summary>
    /// Escape requests are honored only while both of these death flags are false.
    /// </summary>
    private bool characterDead = false;
    /// <summary>
    /// Set when a player hit drops hp to 0 or below; each monster-death handler clears it again.
    /// </summary>
    private bool monsterDead = false;
    /// <summary>
    /// Filled in by the fight panel when the player picks an attack. Every loop iteration zeroes it
    /// first, so an attack that leaves it at 0 can only land through the miss-streak rule.
    /// </summary>
    public static int selectedAcc;
    public static float selectedDmg;

    /// <summary>
    /// Raised from outside, typically while the loop waits on battleStop; the loop checks it after
    /// the wait and at the top of the next iteration.
    /// </summary>
    public static bool ableEscapeToNext = false;
    public static bool ableEscapeToRobby = false;
    /// <summary>
    /// Consecutive player misses. Shared by all three coroutines and reset to 0 when any of them
    /// starts.
    /// </summary>
    private int missCnt;

    void Awake() {
        // Assigned before any Start method runs, so scripts calling instance in Start see this
        // object.
        instance = this;
        corBattle = CorBattle();
    }

    #region 일반 전투
    /// <summary>
    /// Clears the death and escape flags and re-enables only the three info and backpack buttons;
    /// Home and Next are left as they are.
    /// </summary>
    public void Reset() {
        characterDead = false;
        monsterDead = false;
        ableEscapeToNext = false;
        ableEscapeToRobby = false;
        CharacterInfoBtn.instance.Enable();
        CharacterInfoShortcutBtn.instance.Enable();
        BackpackBtn.instance.Enable();
    }

    /// <summary>
    /// index names the obstacle slot of this fight. Camera targeting uses it, and
    /// DefaultMonsterDead passes it to AddItem for loot.
    /// </summary>
    public void StartBattle(GameObject objCharacter, GameObject objMonster, int index) {
        this.character = objCharacter.GetComponent<Character>();
        this.monster = objMonster.GetComponent<Monster>();
        this.index = index;
        StartCoroutine(CorBattle());
    }

    /// <summary>
    /// Ordinary battle loop. It runs until an escape handler breaks out or a death handler calls
    /// StopAllCoroutines; the character always acts first.
    /// </summary>
    private IEnumerator CorBattle() {
        // 캐릭터, 몬스터 둘 중 어느 하나의 턴
        bool characterTurn = true;
        float dmg = 0;
        int rand = 0;

        bool bMiss = false;
        bool bCrit = false;
        bool bEvade = false;
        bool bDouble = false;

        missCnt = 0;

        // Waits one second before the out-of-battle buttons are disabled.
        yield return new WaitForSeconds(1f);
        SetNotBattleUI(false);

        while (true) {
            dmg = 0;
            int tmpMonsterAcc = 0;
            selectedAcc = 0;
            selectedDmg = 0;
            // A pending escape is carried out only when neither side has died; otherwise the loop
            // plays the turn.
            if (!characterDead && !monsterDead) {
                if (ableEscapeToNext) {
                    SuccessfullyEscapedToTheNext();
                    yield break;
                }
                if (ableEscapeToRobby) {
                    SuccessfullyEscapedToTheRobby();
                    yield break;
                }
            }
            
            // Refreshed every iteration because defense and evade depend on buffs that may change
            // between turns.
            FightPanalManager.instance.SetMonsterDamageAndAcc(monster.curMonsterData, CalculateDF(), CalculateEvade());

            if (characterTurn) {
                CamTween.instance.LookAtTarget(index);
                ShareInternalDataManager.instance.battleStop = true;
                FightPanalManager.instance.In();

                // Looks up the template hp by monster name to serve as the bar maximum. The last
                // matching entry wins, and the value stays 0 when no name matches.
                float maxHp = 0f;
                LocalData.monsterDataList.ForEach(
                    (MonsterData value) => {
                        if (value.name.Equals(monster.curMonsterData.name)) {
                            maxHp = value.hp;
                        }
                    }
                );
                FightPanalManager.instance.SetMainTarget(monster.curMonsterData, (int)maxHp);
                FightPanalManager.instance.SetButtons(monster.curMonsterData, LocalData.curMyCharacterData);

                // Blocks the turn until the panel clears battleStop, checking again each frame.
                while (ShareInternalDataManager.instance.battleStop) {
                    yield return new WaitForEndOfFrame();
                }
                // An escape chosen during the wait skips the attack; continue returns to the top,
                // where the escape handler runs if both sides are still alive.
                if (ableEscapeToNext || ableEscapeToRobby) {
                    characterTurn = false;
                    continue;
                }

                tmpMonsterAcc = selectedAcc;

                rand = UnityEngine.Random.Range(0, 100);
                // rand is 0..99, so an accuracy of 70 hits on rolls 0..69, which is 70%. On a miss
                // the streak grows, and the fourth miss in a row (missCnt reaching 4) becomes a
                // hit and resets the counter.
                if (rand < tmpMonsterAcc) {
                    bMiss = false;
                    missCnt = 0;
                }
                else {
                    bMiss = true;
                    missCnt++;
                    if (missCnt > 3) {
                        missCnt = 0;
                        bMiss = false;
                    }
                }

                rand = UnityEngine.Random.Range(0, 100);
                // Same 0..99 scale: a crit value of 100 or more always crits, and 0 or less never
                // does.
                int crit = CalculateCrit();
                if (rand < crit) {
                    bCrit = true;
                }
                else {
                    bCrit = false;
                }

                rand = UnityEngine.Random.Range(0, 100);
                int luck = CalculateLuck();
                // A luck success grants the character another turn. Its effect is queued even when
                // the attack misses.
                if (rand < luck) {
                    bDouble = true;
                    BattleEffectUI.instance.Action(CHARACTER_STATE_INFO.LUCK);
                }
                else {
                    bDouble = false;
                }

                // A crit doubles the chosen damage (12 becomes 24). The miss check runs after this
                // and overrides it to 0, so the crit effect is queued only for hits.
                if (bCrit) {
                    dmg = selectedDmg * 2f;
                }
                else {
                    dmg = selectedDmg;
                }

                if (bMiss) {
                    dmg = 0f;
                }
                else if (bCrit) {
                    BattleEffectUI.instance.Action(CHARACTER_STATE_INFO.CRIT);
                }

                // Hp can go below zero. monsterDead is passed on so the attack animation can tell
                // whether this blow kills.
                monster.curMonsterData.hp -= dmg;
                if (monster.curMonsterData.hp <= 0f) {
                    monsterDead = true;
                }

                character.AttackZeroStep(dmg, monsterDead, BATTLE_CATEGORY.DEFAULT_BATTLE, bMiss, bCrit);
            }
            else {
                CamTween.instance.NotLookAtTarget();

                float df = CalculateDF();
                // Monster damage starts from its data value; the player's evade is rolled here but
                // applied inside Monster.AttackZeroStep through bEvade.
                dmg = monster.curMonsterData.dmg;

                rand = UnityEngine.Random.Range(0, 100);
                int evade = CalculateEvade();
                if (rand < evade) {
                    bEvade = true;
                    BattleEffectUI.instance.Action(CHARACTER_STATE_INFO.EVADE);
                }
                else {
                    bEvade = false;
                }

                // Spreads damage by plus or minus one third, then subtracts defense, with a floor
                // of 0.5. Example: dmg 9 rolls within 6..12; a roll of 10 with df 4 gives 6, and
                // with df 12 gives -2, which is raised to 0.5.
                float gab = dmg / 3f;
                dmg = UnityEngine.Random.Range(dmg - gab, dmg + gab);
                dmg -= df;
                if (dmg <= 0.5f)
                    dmg = 0.5f;
                // characterDead reflects the check from the previous iteration, because this
                // turn's hp change is tested only after the switch below.
                monster.AttackZeroStep(dmg, 0, monster.curMonsterData.mental, characterDead, bEvade);
            }

            // 이중
            if (bDouble) {
                characterTurn = true;
                bDouble = false;
            }
            else {
                characterTurn = !characterTurn;
            }

            // Plays the effects queued this turn (luck, crit, evade).
            BattleEffectUI.instance.PlayAction();

            if (LocalData.curMyCharacterData.hp <= 0) {
                characterDead = true;
            }

            // Pauses one second in total before the next turn.
            yield return new WaitForSeconds(0.8f);
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Called from inside CorBattle. StopAllCoroutines stops any other battle coroutine, and the
    /// caller's yield break ends this one. The previous game state is saved before switching to
    /// IN_GAME, and the round flag is enabled before ChangeRound.
    /// </summary>
    private void SuccessfullyEscapedToTheNext() {
        CamTween.instance.NotLookAtTarget();

        SetNotBattleUI(true);

        StopAllCoroutines();
        ableEscapeToNext = false;
        ShareInternalDataManager.instance.battleStop = false;
        monster.Dead();

        ShareInternalDataManager.instance.preGameState = ShareInternalDataManager.instance.gameState;
        ShareInternalDataManager.instance.gameState = GAME_STATE.IN_GAME;

        GameManager.instance.BattleToInGame();
        GameManager.instance.EnableRoundChangeFlag();
        GameManager.instance.ChangeRound();

        // Escaping costs gems; the cost is passed as a negative count.
        GemManager.instance.UpdateCount(-ShareInternalDataManager.instance.escapeToTheNextGemCost);
        AudioManager.instance.OneShot(SOUND_ONESHOT.CLICK);
    }

    /// <summary>
    /// Same steps as the escape to the next round, but it restores only the three info and backpack
    /// buttons and sends the game to Robby instead of changing round.
    /// </summary>
    private void SuccessfullyEscapedToTheRobby() {
        CamTween.instance.NotLookAtTarget();

        SetNotBattleUIToRobby();

        StopAllCoroutines();
        ableEscapeToRobby = false;
        ShareInternalDataManager.instance.battleStop = false;
        monster.Dead();

        ShareInternalDataManager.instance.preGameState = ShareInternalDataManager.instance.gameState;
        ShareInternalDataManager.instance.gameState = GAME_STATE.IN_GAME;

        GameManager.instance.EnableRoundChangeFlag();
        GameManager.instance.InGameToRobby();

        GemManager.instance.UpdateCount(-ShareInternalDataManager.instance.escapeToRobbyGemCost);
        AudioManager.instance.OneShot(SOUND_ONESHOT.CLICK);
    }

    /// <summary>
    /// Plays the death sound and stops every battle coroutine; the characterDead flag is set to
    /// false here.
    /// </summary>
    public void CharacterDead() {
        characterDead = false;
        AudioManager.instance.OneShot(SOUND_ONESHOT.DEAD);
        StopAllCoroutines();
    }

    // ***** BattleState나 GameState에서 실행
    public void DefaultMonsterDead() {
        BoomEffectController.instance.Make(monster.gameObject.transform.position, ShareInternalDataManager.instance.mapState,
            monster.curMonsterData.name);

        monster.Dead();

        GameManager.instance.BattleToInGame();
        GameManager.instance.AddItem(this.index, -1, LocalData.instance.GetMonsterNameToLootingCategory(monster.curMonsterData.name),
           monster.curMonsterData.name, BATTLE_CATEGORY.DEFAULT_BATTLE);
        // Clearing this keeps the next battle from seeing a stale death, which would block escapes
        // and mark the new monster dead on the first hit.
        monsterDead = false; // 중요
        StopAllCoroutines();
        AudioManager.instance.OneShot(SOUND_ONESHOT.MONSTER_DEAD);
        FightPanalManager.instance.Reset();
        SetNotBattleUI(true);
        // Random.Range with int bounds excludes the upper bound, so the third value is 0, 1 or 2.
        GameManager.instance.UpdateCharacterState(0, 0, UnityEngine.Random.Range(0, 3));
        GameManager.instance.RobbyBtnOverlapController(true);
        // Saves after the loot and state updates above, and the torch warnings come last so they
        // appear over the restored UI.
        LocalData.instance.SaveAll();

        TorchCheck();
    }

    // ***** BattleState에서 실행
    public void RaidMonsterDead() {
        // DeadObstacle 갱신을 위해 인덱스 0번 죽은 몬스터 인덱스를 raidDeadCnt로 전달
        GameManager.instance.AddItem(this.raidDeadCnt, -1, BOX_LOOTING_CATEGORY.MONSTER,
           monsterList[0].curMonsterData.name, BATTLE_CATEGORY.RAID_BATTLE);

        // The explosion and Dead target the front monster before RemoveAt(0). raidDeadCnt is
        // raised afterwards, so the loot above used the slot of the monster just killed; the third
        // kill passes 2.
        BoomEffectController.instance.Make(monsterList[0].gameObject.transform.position,
           ShareInternalDataManager.instance.mapState, monsterList[0].curMonsterData.name);

        monsterList[0].Dead();
        monsterList.RemoveAt(0);
        raidDeadCnt++;

        // When the last monster dies, the raid flag in PlayerPrefs is cleared and play returns to
        // the state before the battle. Otherwise CorBattleByRaid keeps running with the next
        // monster at index 0.
        if (monsterList.Count == 0) {//몬스터들 사망판정
            PlayerPrefs.SetInt("isRaiding", 0);//종료설정
            GameManager.instance.BattleToBeforeState();//Before상태로
            RaidUI.instance.SetActive(true);//UI 활성화
            StopAllCoroutines();
            SetNotBattleUI(true);
            GameManager.instance.RobbyBtnOverlapController(true);
            FightPanalManager.instance.Reset();
            LocalData.instance.SaveAll();
            ShareInternalDataManager.instance.gameStateByAutoExplore = GAME_STATE_BY_AUTO_EXPLORE.IN_GAME_TO_RAID_END;
            TorchCheck();
        }
        // Cleared on every kill; otherwise the next player attack would report the new front
        // monster as dead.
        monsterDead = false; // 중요
        AudioManager.instance.OneShot(SOUND_ONESHOT.MONSTER_DEAD);
        FightPanalManager.instance.UI_Reset();
        // Runs on every raid kill, including the final one.
        GameManager.instance.UpdateCharacterState(0, 0, UnityEngine.Random.Range(0, 3));
    }

    // ***** InGameState에서 실행
    public void BossMonsterDead() {
        // Boss loot always uses slot 0 and the BOSS_BATTLE category.
        BoomEffectController.instance.Make(monster.gameObject.transform.position, ShareInternalDataManager.instance.mapState,
           monster.curMonsterData.name);
        monster.Dead();

        GameManager.instance.BattleToInGame();
        GameManager.instance.AddItem(0, -1, BOX_LOOTING_CATEGORY.MONSTER, monster.curMonsterData.name, BATTLE_CATEGORY.BOSS_BATTLE);

        // 보스 추가
        InGameEventScheduleManager.instance.DieBoss();

        // Blocks clicks before the coroutines stop; the schedule manager is told about the death
        // both before and after the save.
        BlockingClickPanal.instance.SetActive(true);
        monsterDead = false; // 중요

        // 보스 드랍이후 MapPanal 안내표시가 없어지는 현상으로 인해 처리
        MapPanalManager.instance.InitBossGuide();

        StopAllCoroutines();
        AudioManager.instance.OneShot(SOUND_ONESHOT.MONSTER_DEAD);
        FightPanalManager.instance.Reset();
        SetNotBattleUI(true);
        // Gives a value from 1 to 14, since the upper bound is excluded.
        GameManager.instance.UpdateCharacterState(0, 0, UnityEngine.Random.Range(1, 15));
        GuidePanalManager.instance.SwapGuide();
        GameManager.instance.RobbyBtnOverlapController(true);
        LocalData.instance.SaveAll();

        InGameEventScheduleManager.instance.BossIsDeadOrMissing();
        TorchCheck();
    }

    private void TorchCheck() {
        // Warns only when no slot is active and the map is not Robby. The sunset and night
        // warnings are checked separately, so both can show; AutoTorchOn is evaluated only at
        // night, due to the && short-circuit.
        if (LocalData.activeSlot == null && ShareInternalDataManager.instance.mapState != MAP_STATE.ROBBY) {
            if (ShareInternalDataManager.instance.isSunset) {
                DefaultComfirmPanalManager.instance.In(LocalData.languagePack.commonDic["caution"],
                   LocalData.languagePack.confirmPanalDic["night_caution_go_out"], false);
                CautionArrowManager.instance.AbleArrow(CAUTION_ARROW_DIRECTION.ARROW_LEFT_DOWN, CAUTION_ARROW_STATE.HOME_BTN, 0);
            }
            if (LocalData.curSeasonData.dayState == DAY_STATE.NIGHT_TIME && !GameManager.instance.AutoTorchOn()) {
                DefaultComfirmPanalManager.instance.In(LocalData.languagePack.commonDic["caution"],
                   LocalData.languagePack.confirmPanalDic["night_caution_in_game_nolight"], false);
                CautionArrowManager.instance.AbleArrow(CAUTION_ARROW_DIRECTION.ARROW_LEFT_DOWN, CAUTION_ARROW_STATE.HOME_BTN, 0);
            }
        }
    }

    /// <summary>
    /// Marks a boss as gone without fighting it: no loot, no sound and no coroutine stop, only the
    /// schedule, guide and button updates.
    /// </summary>
    public void BossMonsterPass(GameObject objMonster) {
        monster = objMonster.GetComponent<Monster>();
        monster.Dead();//죽은 상태로 만듦 (배틀이 아니었던것으로)

        InGameEventScheduleManager.instance.PassBoss();

        GuidePanalManager.instance.SwapGuide();

        SetNotBattleUI(true);

        InGameEventScheduleManager.instance.BossIsDeadOrMissing();
    }
    #endregion

    #region 레이드 전투
    // ***** GameState에서 실행
    public void StartBattleByRaid(GameObject objCharacter, List<GameObject> objMonsterList, Transform[] tfLookMonsterArr,
       Transform[] tfUI_MonsterArr) {
        // tfLookMonsterArr and tfUI_MonsterArr are stored as given; the list order of
        // objMonsterList sets the attack order.
        this.character = objCharacter.GetComponent<Character>();

        this.monsterList = new List<Monster>();
        this.tfLookMonsterArr = tfLookMonsterArr;
        this.tfUI_MonsterArr = tfUI_MonsterArr;
        objMonsterList.ForEach((GameObject value) => {
            this.monsterList.Add(value.GetComponent<Monster>());
        });

        StartCoroutine(CorBattleByRaid());
    }

    /// <summary>
    /// Raid loop: every character turn is followed by one attack from each living monster in list
    /// order. It has no escape checks and ends only through StopAllCoroutines.
    /// </summary>
    private IEnumerator CorBattleByRaid() {
        // 캐릭터, 몬스터 둘 중 어느 하나의 턴
        bool characterTurn = true;
        // Both raid counters restart here, so slot numbers count from the start of this raid.
        raidIndex = 0;
        raidDeadCnt = 0;

        float dmg = 0;
        int rand = 0;

        bool bMiss = false;
        bool bCrit = false;
        bool bEvade = false;
        bool bDouble = false;

        missCnt = 0;

        yield return new WaitForSeconds(1f);
        SetNotBattleUI(false);

        while (true) {
            dmg = 0;
            int tmpMonsterAcc = 0;
            selectedAcc = 0;
            selectedDmg = 0;

            // Shows the stats of the monster at raidIndex, which is the front monster on character
            // turns.
            FightPanalManager.instance.SetMonsterDamageAndAcc(monsterList[raidIndex].curMonsterData, CalculateDF(), CalculateEvade());

            if (characterTurn) {// 캐릭터 턴
                // Since kills are removed from the front, raidDeadCnt is also the original slot of
                // the current target.
                CamTween.instance.LookAtTarget(raidDeadCnt);
                Character.instance.LookAt(tfLookMonsterArr[raidDeadCnt]);
                // Gives the character the front monster's transform as the object of its attack.
                character.tfCurObject = monsterList[0].transform; // 공격대상의 오브젝트를 character에게 전달한다

                ShareInternalDataManager.instance.battleStop = true;
                FightPanalManager.instance.In();

                float maxHp = 0f;
                LocalData.monsterDataList.ForEach(
                    (MonsterData value) => {
                        if (value.name.Equals(monsterList[0].curMonsterData.name)) {
                            maxHp = value.hp;
                        }
                    }
                );
                FightPanalManager.instance.SetMainTarget(monsterList[0].curMonsterData, (int)maxHp);
                FightPanalManager.instance.SetButtons(monsterList[0].curMonsterData, LocalData.curMyCharacterData);

                while (ShareInternalDataManager.instance.battleStop) {
                    yield return new WaitForEndOfFrame();
                }

                tmpMonsterAcc = selectedAcc;

                rand = UnityEngine.Random.Range(0, 100);
                if (rand < tmpMonsterAcc) {
                    bMiss = false;
                    missCnt = 0;
                }
                else {
                    bMiss = true;
                    missCnt++;
                    if (missCnt > 3) {
                        missCnt = 0;
                        bMiss = false;
                    }
                }

                rand = UnityEngine.Random.Range(0, 100);
                int crit = CalculateCrit();
                if (rand < crit) {
                    bCrit = true;
                }
                else {
                    bCrit = false;
                }

                rand = UnityEngine.Random.Range(0, 100);
                int luck = CalculateLuck();
                if (rand < luck) {
                    bDouble = true;
                    BattleEffectUI.instance.Action(CHARACTER_STATE_INFO.LUCK);
                }
                else {
                    bDouble = false;
                }

                if (bCrit) {
                    dmg = selectedDmg * 2f;
                }
                else {
                    dmg = selectedDmg;
                }

                if (bMiss) {
                    dmg = 0f;
                }
                else if (bCrit) {
                    BattleEffectUI.instance.Action(CHARACTER_STATE_INFO.CRIT);
                }

                // raidIndex is reset to 0 whenever the monster turns wrap around, so on character
                // turns it names the same front monster whose hp is tested below.
                monsterList[raidIndex].curMonsterData.hp -= dmg;
                if (monsterList[0].curMonsterData.hp <= 0) {
                    monsterDead = true;
                }

                character.AttackZeroStep(dmg, monsterDead, BATTLE_CATEGORY.RAID_BATTLE, bMiss, bCrit);
                // SetZeroPosition runs after every character attack, whether or not it hits.
                MonsterDamagedUI.instance.SetZeroPosition();

                // 이중
                if (bDouble) {
                    characterTurn = true;
                    bDouble = false;
                }
                else {
                    characterTurn = false;
                }
                BattleEffectUI.instance.PlayAction();
                yield return new WaitForSeconds(1f); // 캐릭터 턴일 때 : 공격 애니메이션 기다림
            }
            else { // 몬스터 턴 (RaidBattle)
                // Each living monster attacks once. raidIndex walks the list and wraps to 0,
                // handing the turn back: with three monsters it visits 0, 1 and 2, then wraps.
                for (int cnt = 0; cnt < monsterList.Count; cnt++) {
                    CamTween.instance.NotLookAtTarget();
                    // raidDeadCnt + raidIndex maps a list position back to the original slot:
                    // after one kill, list index 1 is slot 2.
                    Character.instance.LookAt(tfLookMonsterArr[raidDeadCnt + raidIndex]);

                    rand = UnityEngine.Random.Range(0, 100);
                    int evade = CalculateEvade();
                    if (rand < evade) {
                        bEvade = true;
                        BattleEffectUI.instance.Action(CHARACTER_STATE_INFO.EVADE);
                    }
                    else {
                        bEvade = false;
                    }

                    float df = CalculateDF();
                    dmg = monsterList[raidIndex].curMonsterData.dmg;
                    float gab = dmg / 3f;
                    // Same spread, defense and 0.5 floor as the ordinary battle: dmg 6 rolls
                    // within 4..8 before df is subtracted.
                    dmg = UnityEngine.Random.Range(dmg - gab, dmg + gab);
                    dmg -= df;
                    if (dmg <= 0.5f)
                        dmg = 0.5f;
                    monsterList[raidIndex].AttackZeroStep(dmg, 0, monsterList[raidIndex].curMonsterData.mental, characterDead, bEvade);

                    // Checked after each monster's attack, so later attackers in the same round
                    // receive the updated characterDead.
                    if (LocalData.curMyCharacterData.hp <= 0) {
                        characterDead = true;
                    }

                    raidIndex++;
                    if (raidIndex >= monsterList.Count) {
                        raidIndex = 0;
                        characterTurn = true;
                    }
                    BattleEffectUI.instance.PlayAction();
                    yield return new WaitForSeconds(1f); // 몬스터 턴일 때 : 몬스터의 공격 애니메이션을 기다림
                }
            }
        }
    }
    #endregion

    #region 보스전투
    // ***** InGameState에서 실행
    public void StartBattleByBoss(GameObject objCharacter, GameObject objMonster) {
        // index is not assigned here, so LookAtTarget below uses whatever the last StartBattle
        // stored.
        this.character = objCharacter.GetComponent<Character>();
        this.monster = objMonster.GetComponent<Monster>();

        StartCoroutine(CorBattleByBoss());
    }

    /// <summary>
    /// Boss loop: the same turn and damage rules as CorBattle, but only the escape to Robby is
    /// honored, and the death check runs before the effects play.
    /// </summary>
    private IEnumerator CorBattleByBoss() {
        // 캐릭터, 몬스터 둘 중 어느 하나의 턴
        bool characterTurn = true;
        float dmg = 0;
        int rand = 0;

        bool bMiss = false;
        bool bCrit = false;
        bool bEvade = false;
        bool bDouble = false;

        missCnt = 0;

        yield return new WaitForSeconds(1f);
        SetNotBattleUI(false);

        while (true) {
            dmg = 0;
            int tmpMonsterAcc = 0;
            selectedAcc = 0;
            selectedDmg = 0;

            // Escape to Robby requires both sides alive; an escape to the next round is not
            // checked here.
            if (!characterDead && !monsterDead && ableEscapeToRobby) {
                SuccessfullyEscapedToTheRobby();
                yield break;
            }

            FightPanalManager.instance.SetMonsterDamageAndAcc(monster.curMonsterData, CalculateDF(), CalculateEvade());

            if (characterTurn) {// 캐릭터 턴
                CamTween.instance.LookAtTarget(index);
                ShareInternalDataManager.instance.battleStop = true;
                FightPanalManager.instance.In();

                float maxHp = 0f;
                LocalData.monsterDataList.ForEach(
                    (MonsterData value) => {
                        if (value.name.Equals(monster.curMonsterData.name)) {
                            maxHp = value.hp;
                        }
                    }
                );
                FightPanalManager.instance.SetMainTarget(monster.curMonsterData, (int)maxHp);
                FightPanalManager.instance.SetButtons(monster.curMonsterData, LocalData.curMyCharacterData);

                while (ShareInternalDataManager.instance.battleStop) {
                    yield return new WaitForEndOfFrame();
                }

                // An escape chosen during the wait skips the attack and goes back to the top,
                // where the check above carries it out.
                if (ableEscapeToRobby) {
                    characterTurn = false;
                    continue;
                }

                tmpMonsterAcc = selectedAcc;

                rand = UnityEngine.Random.Range(0, 100);
                if (rand < tmpMonsterAcc) {
                    bMiss = false;
                    missCnt = 0;
                }
                else {
                    bMiss = true;
                    missCnt++;
                    if (missCnt > 3) {
                        missCnt = 0;
                        bMiss = false;
                    }
                }

                rand = UnityEngine.Random.Range(0, 100);
                int crit = CalculateCrit();
                if (rand < crit) {
                    bCrit = true;
                }
                else {
                    bCrit = false;
                }

                rand = UnityEngine.Random.Range(0, 100);
                int luck = CalculateLuck();
                if (rand < luck) {
                    bDouble = true;
                    BattleEffectUI.instance.Action(CHARACTER_STATE_INFO.LUCK);
                }
                else {
                    bDouble = false;
                }

                if (bCrit) {
                    dmg = selectedDmg * 2f;
                }
                else {
                    dmg = selectedDmg;
                }

                if (bMiss) {
                    dmg = 0f;
                }
                else if (bCrit) {
                    BattleEffectUI.instance.Action(CHARACTER_STATE_INFO.CRIT);
                }

                monster.curMonsterData.hp -= dmg;
                if (monster.curMonsterData.hp <= 0) {
                    monsterDead = true;
                }

                character.AttackZeroStep(dmg, monsterDead, BATTLE_CATEGORY.BOSS_BATTLE, bMiss, bCrit);
                MonsterDamagedUI.instance.SetZeroPosition();
            }
            else {
                CamTween.instance.NotLookAtTarget();

                float df = CalculateDF();
                dmg = monster.curMonsterData.dmg;

                rand = UnityEngine.Random.Range(0, 100);
                int evade = CalculateEvade();
                if (rand < evade) {
                    bEvade = true;
                    BattleEffectUI.instance.Action(CHARACTER_STATE_INFO.EVADE);
                }
                else {
                    bEvade = false;
                }

                float gab = dmg / 3f;
                dmg = UnityEngine.Random.Range(dmg - gab, dmg + gab);
                dmg -= df;
                if (dmg <= 0.5f)
                    dmg = 0.5f;

                monster.AttackZeroStep(dmg, 0, monster.curMonsterData.mental, characterDead, bEvade);
            }

            // 이중
            if (bDouble) {
                characterTurn = true;
                bDouble = false;
            }
            else {
                characterTurn = !characterTurn;
            }

            // Tested after the turn switch, so the next monster turn already sees this turn's
            // death.
            if (LocalData.curMyCharacterData.hp <= 0) {
                characterDead = true;
            }

            BattleEffectUI.instance.PlayAction();
            yield return new WaitForSeconds(0.8f);
            yield return new WaitForSeconds(0.2f);
        }
    }
    #endregion

    #region 버프 - 디버프 추가 사항
    // ***** 버프, 디버프가 파싱이 가능한 문자열(BuffDataList)이지만 한번에 파싱을 하지 않고 하드코딩처럼 작성한 이유 : 선언의 구체화, 오류 발생시 빠른 개선을 위함
    private float CalculateDF() {
        // Adds buff changes to the base defense. A buff counts if it appears in curBuffList, and
        // its amount comes from the buffDataList entry named like the enum, with the last match
        // winning. Duplicates add nothing extra. Result is base + up - down, never below 0: base
        // 5, up 3, down 10 gives -2, so 0 is returned.
        float df = LocalData.curMyCharacterData.GetCurDf();
        float addDownDf = 0f;
        float addUpDf = 0f;
        float resultAddDf = 0f;
        bool upFlag = false;
        bool downFlag = false;

        if (LocalData.curBuffList.Exists((BuffInfo value) => {
            return value.kind.Equals(BUFF_KIND.BUFF_DF_DOWN);
        })) {
            downFlag = true;
        }

        if (LocalData.curBuffList.Exists((BuffInfo value) => {
            return value.kind.Equals(BUFF_KIND.BUFF_DF_UP);
        })) {
            upFlag = true;
        }

        if (downFlag || upFlag) {
            if (downFlag) {
                LocalData.buffDataList.ForEach((BuffData value) => {
                    if (value.name.Equals(BUFF_KIND.BUFF_DF_DOWN.ToString())) {
                        addDownDf = value.dicData["df"];
                    }
                });
            }

            if (upFlag) {
                LocalData.buffDataList.ForEach((BuffData value) => {
                    if (value.name.Equals(BUFF_KIND.BUFF_DF_UP.ToString())) {
                        addUpDf = value.dicData["df"];
                    }
                });
            }
            // When only one direction is active, the other amount stays 0.
            resultAddDf = addUpDf - addDownDf;
        }

        df += resultAddDf;
        if (df < 0) {
            df = 0f;
        }
        return df;
    }

    /// <summary>
    /// Same lookup as for defense, using the "evade" values. Unlike defense it is not clamped, and
    /// the float change is truncated: base 10 with up 2.7 gives 12. A negative result can never
    /// pass the rand &lt; evade roll.
    /// </summary>
    private int CalculateEvade() {
        int evade = LocalData.curMyCharacterData.GetCurEvade();
        float addDownEvade = 0f;
        float addUpEvade = 0f;
        float resultAddEvade = 0f;
        bool upFlag = false;
        bool downFlag = false;

        if (LocalData.curBuffList.Exists((BuffInfo value) => {
            return value.kind.Equals(BUFF_KIND.BUFF_EVADE_DOWN);
        })) {
            downFlag = true;
        }

        if (LocalData.curBuffList.Exists((BuffInfo value) => {
            return value.kind.Equals(BUFF_KIND.BUFF_EVADE_UP);
        })) {
            upFlag = true;
        }

        if (downFlag || upFlag) {
            if (downFlag) {
                LocalData.buffDataList.ForEach((BuffData value) => {
                    if (value.name.Equals(BUFF_KIND.BUFF_EVADE_DOWN.ToString())) {
                        addDownEvade = value.dicData["evade"];
                    }
                });
            }

            if (upFlag) {
                LocalData.buffDataList.ForEach((BuffData value) => {
                    if (value.name.Equals(BUFF_KIND.BUFF_EVADE_UP.ToString())) {
                        addUpEvade = value.dicData["evade"];
                    }
                });
            }
            resultAddEvade = addUpEvade - addDownEvade;
        }
        evade += (int)resultAddEvade;
        return evade;
    }

    /// <summary>
    /// Same lookup using the "luck" values. The result is the percent chance of an extra player
    /// turn, truncated to int and not clamped.
    /// </summary>
    private int CalculateLuck() {
        int luck = LocalData.curMyCharacterData.GetCurLuck();
        float addDownLuck = 0f;
        float addUpLuck = 0f;
        float resultAddLuck = 0f;
        bool upFlag = false;
        bool downFlag = false;

        if (LocalData.curBuffList.Exists((BuffInfo value) => {
            return value.kind.Equals(BUFF_KIND.BUFF_LUCK_DOWN);
        })) {
            downFlag = true;
        }

        if (LocalData.curBuffList.Exists((BuffInfo value) => {
            return value.kind.Equals(BUFF_KIND.BUFF_LUCK_UP);
        })) {
            upFlag = true;
        }

        if (downFlag || upFlag) {
            if (downFlag) {
                LocalData.buffDataList.ForEach((BuffData value) => {
                    if (value.name.Equals(BUFF_KIND.BUFF_LUCK_DOWN.ToString())) {
                        addDownLuck = value.dicData["luck"];
                    }
                });
            }

            if (upFlag) {
                LocalData.buffDataList.ForEach((BuffData value) => {
                    if (value.name.Equals(BUFF_KIND.BUFF_LUCK_UP.ToString())) {
                        addUpLuck = value.dicData["luck"];
                    }
                });
            }
            resultAddLuck = addUpLuck - addDownLuck;
        }
        luck += (int)resultAddLuck;
        return luck;
    }

    /// <summary>
    /// Same lookup using the "crit" values. The result is the percent crit chance on the 0..99
    /// roll, truncated to int and not clamped.
    /// </summary>
    private int CalculateCrit() {
        int crit = LocalData.curMyCharacterData.GetCurCrit();
        float addDownCrit = 0f;
        float addUpCrit = 0f;
        float resultAddCrit = 0f;
        bool upFlag = false;
        bool downFlag = false;

        if (LocalData.curBuffList.Exists((BuffInfo value) => {
            return value.kind.Equals(BUFF_KIND.BUFF_CRIT_DOWN);
        })) {
            downFlag = true;
        }

        if (LocalData.curBuffList.Exists((BuffInfo value) => {
            return value.kind.Equals(BUFF_KIND.BUFF_CRIT_UP);
        })) {
            upFlag = true;
        }

        if (downFlag || upFlag) {
            if (downFlag) {
                LocalData.buffDataList.ForEach((BuffData value) => {
                    if (value.name.Equals(BUFF_KIND.BUFF_CRIT_DOWN.ToString())) {
                        addDownCrit = value.dicData["crit"];
                    }
                });
            }

            if (upFlag) {
                LocalData.buffDataList.ForEach((BuffData value) => {
                    if (value.name.Equals(BUFF_KIND.BUFF_CRIT_UP.ToString())) {
                        addUpCrit = value.dicData["crit"];
                    }
                });
            }
            resultAddCrit = addUpCrit - addDownCrit;
        }
        crit += (int)resultAddCrit;
        return crit;
    }
    #endregion

    #region 플레이어 버튼 컨트롤
    /// <summary>
    /// Used by the escape to Robby, which leaves Home, Next and the Robby buttons to the state
    /// change that follows.
    /// </summary>
    private void SetNotBattleUIToRobby() {
        CharacterInfoBtn.instance.Enable();
        CharacterInfoShortcutBtn.instance.Enable();
        BackpackBtn.instance.Enable();
    }

    /// <summary>
    /// false disables Home, Next and the three info and backpack buttons; true enables the three
    /// and then either the Robby buttons or Home and Next, depending on the map. The Robby-only
    /// buttons are not turned off by false.
    /// </summary>
    private void SetNotBattleUI(bool able) {//시작할때 false, 전투 끝날때 True
        if (able) {
            if (ShareInternalDataManager.instance.mapState == MAP_STATE.ROBBY) {
                CharacterInfoBtn.instance.Enable();
                CharacterInfoShortcutBtn.instance.Enable();
                BackpackBtn.instance.Enable();
                SleepBtn.instance.Activate();
                RobbyToMenuBtn.instance.Activate();
                OpenMapBtn.instance.Activate();
            }
            else {
                CharacterInfoBtn.instance.Enable();
                CharacterInfoShortcutBtn.instance.Enable();
                BackpackBtn.instance.Enable();
                HomeBtn.instance.Activate();
                NextBtn.instance.Activate();
            }
        }
        else {
            HomeBtn.instance.Deactivate();
            NextBtn.instance.Deactivate();
            CharacterInfoBtn.instance.Disable();
            CharacterInfoShortcutBtn.instance.Disable();
            BackpackBtn.instance.Disable();
        }
    }
    #endregion

    public void EndBattle() {
    }
}
