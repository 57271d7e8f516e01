/*
 * Fills the localized text of menu buttons and panels once at startup. Start calls SetLanguage,
 * which reads strings from the dictionaries of LocalData.languagePack and hands them to the static
 * instance of each button and panel manager. Those instances and the language pack must be set
 * before Start runs, since each is used without a null check.
 */
using UnityEngine;

public class LanguageManager : MonoSingleton<LanguageManager> {
    /// <summary>
    /// Only defers to the base; no text is applied here.
    /// </summary>
    public override void Init() {
        base.Init();
    }

    /// <summary>
    /// Unity runs Start after the Awake of every object active in the scene, so singletons that set
    /// their instance field in Awake are ready by now.
    /// </summary>
    void Start() {
        SetLanguage();
    }

    void SetLanguage() {
        // Keys are fixed strings and must match the pack's entries exactly as written.
        NewGameBtn.instance.SetText(LocalData.languagePack.menuPanalDic["new_game_btn"]);
        ContinueBtn.instance.SetText(LocalData.languagePack.menuPanalDic["continun_btn"]);
        CharacterInfoBtn.instance.SetText(LocalData.languagePack.commonDic["info"]);
        // Backpack and both shortcut buttons get the same "level" string.
        BackpackBtn.instance.SetText(LocalData.languagePack.commonDic["level"]);
        CookingTableShortcutBtn.instance.SetText(LocalData.languagePack.commonDic["level"]);
        WorkBenchShortcutBtn.instance.SetText(LocalData.languagePack.commonDic["level"]);
        // Panel titles come from itemDic keyed by ITEM_INDEX, so each panel is titled with the
        // name of its item.
        BackpackPanalManager.instance.SetTitle(LocalData.languagePack.itemDic[ITEM_INDEX.BACKPACK]);
        CookingPanalManager.instance.SetTitle(LocalData.languagePack.itemDic[ITEM_INDEX.COOKINGPOT]);
        WorkBenchPanalManager.instance.SetTitle(LocalData.languagePack.itemDic[ITEM_INDEX.WORKBENCH]);
        JOMT_PanalManager.instance.SetTitle(LocalData.languagePack.commonDic["jomt"]);

        ItemConfirmPanalManager.instance.SetText(LocalData.languagePack.confirmPanalDic["delete"]);
        JOMT_ItemReconfirmPanal.instance.SetText(LocalData.languagePack.confirmPanalDic["buy"]);
        YesOrNoConfirmPanalManager.instance.SetSubText(LocalData.languagePack.confirmPanalDic["review_sub_text"]);
        DefaultComfirmPanalManager.instance.SetOk(LocalData.languagePack.commonDic["ok"]);
        TutorialConfirmPanalManager.instance.SetOk(LocalData.languagePack.commonDic["ok"]);

        MenuPanalManager.instance.SetText(LocalData.languagePack.menuPanalDic["start_pack"]);
        // Multi-string setters take their strings by position; here the caution panel gets title,
        // body text and button label in that order.
        CautionPanalManager.instance.SetText(LocalData.languagePack.cautionPanalDic["title"], LocalData.languagePack.cautionPanalDic["text"], LocalData.languagePack.commonDic["ok"]);

        EquipmentUpgradePanalManager.instance.SetText(LocalData.languagePack.commonDic["upgrade"], LocalData.languagePack.commonDic["upgrade"]);
        EquipmentRepairPanalManager.instance.SetText(LocalData.languagePack.commonDic["repair"], LocalData.languagePack.commonDic["repair"]);
        ItemEatPanalManager.instance.SetText(LocalData.languagePack.commonDic["use"], LocalData.languagePack.commonDic["delete"], LocalData.languagePack.commonDic["cancel"]);
        // The equip panel's four labels go in the order delete, cancel, upgrade, repair, matching
        // that SetText's parameter order.
        ItemEquipPanalManager.instance.SetText(LocalData.languagePack.commonDic["delete"], LocalData.languagePack.commonDic["cancel"], LocalData.languagePack.commonDic["upgrade"], LocalData.languagePack.commonDic["repair"]); 
        ItemMaterialPanalManager.instance.SetText(LocalData.languagePack.commonDic["delete"], LocalData.languagePack.commonDic["cancel"]);
        MixedItemConfirmPanalManager.instance.SetText(LocalData.languagePack.commonDic["cancel"]);
        TradeItemConfirmPanalManager.instance.SetText(LocalData.languagePack.commonDic["barter"], LocalData.languagePack.commonDic["cancel"]);
        JOMT_ItemConfirmPanalManager.instance.SetText(LocalData.languagePack.commonDic["buy"], LocalData.languagePack.commonDic["cancel"]);
        LivingThingsPanalManager.instance.SetText(LocalData.languagePack.commonDic["kill"], LocalData.languagePack.commonDic["delete"], LocalData.languagePack.commonDic["cancel"]);

        PurchasePanalManager.instance.SetText(LocalData.languagePack.purchasePanalDic["title"], LocalData.languagePack.purchasePanalDic["donate"], LocalData.languagePack.commonDic["buy"], LocalData.languagePack.purchasePanalDic["thanks"]);
        ResetConfirmPanalManager.instance.SetText(LocalData.languagePack.resetConfirmPanalDic["title"], LocalData.languagePack.resetConfirmPanalDic["text"], LocalData.languagePack.commonDic["ok"], LocalData.languagePack.commonDic["cancel"]);
    }
}
