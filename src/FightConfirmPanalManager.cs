/*
 * Asks whether to fight the current map's boss: In picks the title from ShareInternalDataManager's
 * map state, Ok starts the boss battle with a horn sound, and Cancel passes the boss. Both buttons
 * close the panel before acting, and the fixed labels are set once on wake.
 */
using UnityEngine;

public class FightConfirmPanalManager : DefaultPanal {
    #region Predefined Variables
    public static FightConfirmPanalManager instance;

    public UILabel lbTitle;
    public UILabel lbText;
    public UILabel lbOk;
    public UILabel lbCancel;
    #endregion

    public override void Awake() {
        base.Awake();
        instance = this;

        // Texts are set in Awake, so the language pack must already be loaded when this object
        // wakes.
        lbOk.text = LocalData.languagePack.commonDic["fight"];
        lbCancel.text = LocalData.languagePack.commonDic["escape"];
        lbText.text = LocalData.languagePack.confirmPanalDic["fight_text"];
    }

    public override void In() {
        base.In();
        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.MESSAGE);

        // Each of the six map states has its own boss title key; any other state leaves the
        // previous title in place.
        switch( ShareInternalDataManager.instance.mapState ) {
            case MAP_STATE.FOREST:
                SetText(LocalData.languagePack.confirmPanalDic["fight_title_bear"]);
                break;
            case MAP_STATE.WASTE_LAND:
                SetText(LocalData.languagePack.confirmPanalDic["fight_title_behemoth"]);
                break;
            case MAP_STATE.SWAMP:
                SetText(LocalData.languagePack.confirmPanalDic["fight_title_hydra"] );
                break;
            case MAP_STATE.CAVE:
                SetText(LocalData.languagePack.confirmPanalDic["fight_title_golem"] );
                break;
            case MAP_STATE.RUINS:
                SetText(LocalData.languagePack.confirmPanalDic["fight_title_ogre"] );
                break;
            case MAP_STATE.ROLAND:
                SetText(LocalData.languagePack.confirmPanalDic["fight_title_cursed_roland_knight"]);
                break;
        }
    }

    public override void Out() {
        base.Out();
    }

    public void Ok() {
        Out();
        GameManager.instance.StartBattleForBoss();
        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.BOSS_FIGHT_HORN);
    }

    public void Cancel() {
        Out();

        GameManager.instance.PassBoss();
        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
    }

    public void SetText(string title) {
        lbTitle.text = title;
    }
}
