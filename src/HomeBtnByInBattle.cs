/*
 * In-battle camp button that escapes to the lobby for the gem price shown on its label. A
 * successful click closes the fight panel and sets BattleManager's escape flag, plus a damage
 * value and an accuracy value for it.
 */
using UnityEngine;

public class HomeBtnByInBattle : DefaultBtn {

    public UILabel lbCost;

    public UILabel lbTextName;

    void Start()
    {
        lbTextName.text = LocalData.languagePack.commonDic["camp"];    
    }

    void Awake()
    {
        lbCost.text = ShareInternalDataManager.instance.escapeToRobbyGemCost.ToString();
    }

    public void OnClick()
    {
        float[,] dmgsArr = FightPanalManager.instance.dmgsArr;
        int[] accArr = FightPanalManager.instance.accArr;

        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
        CautionArrowManager.instance.ImmediatelyArrowStop();

        // With fewer gems than escapeToRobbyGemCost, only a message is shown; the sound and the
        // arrow stop above have already run.
        if (MonoSingleton<GemManager>.instance.GetGem() < ShareInternalDataManager.instance.escapeToRobbyGemCost)
        {
            MonoSingleton<Message>.instance.ActiveMessage(MESSAGE_STATE.not_enough_gem, 1, 0.2f, Color.red);
            return;
        }
        /*로비 이동*/
        ShareInternalDataManager.instance.gameStateByAutoExplore = GAME_STATE_BY_AUTO_EXPLORE.ROBBY;

        FightPanalManager.instance.Out();
        ShareInternalDataManager.instance.battleStop = false;

        BattleManager.ableEscapeToRobby = true;
        // Uses row 0 of the damage table. With bounds of 10 and 20, the result is any float from
        // 10 to 20, both ends included.
        BattleManager.selectedDmg = Random.Range(dmgsArr[0, 0], dmgsArr[0, 1]);
        BattleManager.selectedAcc = accArr[0];
    }
}
