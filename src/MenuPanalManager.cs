using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Main menu: hero selection, the chosen hero's start pack, and the continue button shown while a
/// saved run exists. It opens itself once every Start has run, since the game launches into it.
/// </summary>
public class MenuPanalManager : DefaultPanal
{
    public static MenuPanalManager instance;

    public UILabel lbStartPackTitle;
    public UILabel lbStartPack;

    public override void Awake()
    {
        instance = this;

        base.Awake();
    }

    IEnumerator Start()
    {
        // One frame later LocalData has loaded the save and the hero buttons are built.
        yield return null;

        In();
        MenuUpdate();
    }

    public void SetText(string startPack)
    {
        lbStartPackTitle.text = startPack;
    }

    public override void In()
    {
        base.In();

        CharacterPanalManager.instance.In();
        ItemDummyCharacter.instance.SetCharacterRoot(true);
    }

    public override void Out()
    {
        base.Out();

        CharacterPanalManager.instance.Out();
        ItemDummyCharacter.instance.SetCharacterRoot(false);
    }

    /// <summary>
    /// Continue is offered only while a saved run exists. The run's hero is selected again and
    /// its model put on the in-game character.
    /// </summary>
    public void MenuUpdate()
    {
        SetActiveContinueBtn(!ShareInternalDataManager.instance.isNewGame);

        CHARACTER_INDEX index = LocalData.curCharacterIndex;
        if ((int)index < 0 || (int)index >= LocalData.myCharacterDataList.Count)
        {
            index = (CHARACTER_INDEX)0;
        }

        if (!ShareInternalDataManager.instance.isNewGame)
        {
            Model.instance.SetModel(index);
        }

        GameObject obj = CharacterPanalManager.instance.GetCharacterBtn(index);
        if (obj == null)
        {
            return;
        }

        MenuUpdate(obj, obj.GetComponent<CharacterBtn>().GetMyCharacterData());
        CharacterPanalManager.instance.ImmediatelyClick(index);
    }

    /// <summary>
    /// Selects a hero. Without a saved run the selection becomes the run's hero at once
    /// (LocalData.ResetAll(index) saves it); with one, it only takes effect after a reset.
    /// </summary>
    public void MenuUpdate(GameObject obj, MyCharacterData myCharacterData)
    {
        CharacterPanalManager.instance.OutAllFoucs();
        CharacterPanalManager.instance.SetCurrentSelectedCharacter(obj);
        CharacterPanalManager.instance.curMyCharacterData = myCharacterData;

        CHARACTER_INDEX index = obj.GetComponent<CharacterBtn>().GetCharacterIndex();

        if (ShareInternalDataManager.instance.isNewGame)
        {
            LocalData.instance.ResetAll(index);
            Model.instance.SetModel(index);
            AttributesPanalManager.instance.LoadCharacter(index);
        }

        // Attribute points belong to the run's hero.
        AttributesBtn.instance.SetActivate(index == LocalData.curCharacterIndex);

        CharacterPanalManager.instance.UpdateCharacter();

        UpdateStartPack(myCharacterData);
    }

    void UpdateStartPack(MyCharacterData myCharacterData)
    {
        StringBuilder sb = new StringBuilder();

        foreach (ItemData itemData in myCharacterData.startPackData)
        {
            if (sb.Length > 0)
            {
                sb.Append("\n");
            }
            sb.Append(LocalData.languagePack.itemDic[LocalData.instance.GetItemIndexToName(itemData.name)]);
            sb.Append(" x");
            sb.Append(itemData.count);
        }

        lbStartPack.text = sb.ToString();
    }

    public void SetActiveContinueBtn(bool value)
    {
        ContinueBtn.instance.gameObject.SetActive(value);
    }
}
