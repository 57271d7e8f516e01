/*
 * Builds the character selection list: one button per entry in LocalData.myCharacterDataList,
 * created in Awake and kept in objCharacterBtnList. It tracks the selected button, refreshes lock
 * states, looks up buttons by character, and announces newly unlocked characters. In and Out keep
 * the shared panel state in step with whether this panel is open.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterPanalManager : DefaultPanal {
    public static CharacterPanalManager instance;

    public Transform tfCharacterGrid;

    public GameObject pfCharacterBtn;
    public GameObject objCharacterPanal;

    public UILabel lbCharacterTextName;

    /// <summary>
    /// Buttons in the same order as LocalData.myCharacterDataList; every lookup below searches this
    /// list.
    /// </summary>
    private List<GameObject> objCharacterBtnList = new List<GameObject>();


    [HideInInspector]
    public GameObject objCurrentSelectedCharacterBtn;

    public MyCharacterData curMyCharacterData;

    private bool bReflash;

    private string preName = "Character";

    /// <summary>
    /// The singleton is set before base.Awake so it is already available while the base class
    /// initializes. The buttons are built here, before Start refreshes their lock state.
    /// </summary>
    public override void Awake()
    {
        instance = this;

        base.Awake();

        InitMakeBtns();
    }

    private void InitMakeBtns()
    {
        GameObject obj;
        Vector3 pos;

        int addCount = 0;

        foreach(MyCharacterData data in LocalData.myCharacterDataList)
        {
            obj = Instantiate(pfCharacterBtn);
            // Names follow "Character_<name>_<index>". For example, the third entry named jack
            // becomes "Character_jack_2".
            obj.name = preName + "_" + data.name + "_" + addCount.ToString();
            obj.transform.parent = tfCharacterGrid;
            obj.transform.localScale = Vector3.one;

            pos = obj.transform.localPosition;
            // Keeps the instantiated button on the grid's plane; only z is forced, and x and y are
            // left for the grid to arrange.
            pos.z = 0f;
            obj.transform.localPosition = pos;

            obj.GetComponent<CharacterBtn>().SetItem(data);

            // The tutorial state is the enum member whose name is the character's name
            // upper-cased, so "jack" maps to JACK. Enum.Parse throws if no such member exists.
            obj.GetComponent<CharacterBtn>().tutorialBtn.state = (TUTORIAL_STATE)System.Enum.Parse(typeof(TUTORIAL_STATE), data.name.ToUpper());

            objCharacterBtnList.Add(obj);
            addCount++;
        }

        // Turns on the NGUI grid after all buttons are parented, so it arranges them.
        tfCharacterGrid.GetComponent<UIGrid>().enabled = true;
    }

    void Start()
    {
        UpdateCharacterPanal();

        lbCharacterTextName.text = LocalData.languagePack.commonDic["select"];
    }

    public void NoticeUnlockedNewCharacter()
    {
        // Both unlocks at once produce the combined notice. The three checks are separate ifs, not
        // else-ifs, so each later check reads the lock state again after any earlier block has
        // run.
        if(ShareInternalDataManager.instance.daisyLockState == 1 && ShareInternalDataManager.instance.jackLockState == 1)
        {
            LocalData.instance.UpdateJackLockState();
            LocalData.instance.UpdateDaisyLockState();
            DefaultComfirmPanalManager.instance.In(LocalData.languagePack.confirmPanalDic["unlock_new_character_title"], 
                LocalData.languagePack.confirmPanalDic["unlock_new_character_text"], true);
        }
        if(ShareInternalDataManager.instance.daisyLockState == 1)
        {
            LocalData.instance.UpdateDaisyLockState();
            DefaultComfirmPanalManager.instance.In(LocalData.languagePack.confirmPanalDic["unlock_new_character_title"],
                LocalData.languagePack.confirmPanalDic["unlock_daisy_character_text"], true);
        }
        if(ShareInternalDataManager.instance.jackLockState == 1)
        {
            LocalData.instance.UpdateJackLockState();
            DefaultComfirmPanalManager.instance.In(LocalData.languagePack.confirmPanalDic["unlock_new_character_title"],
                LocalData.languagePack.confirmPanalDic["unlock_jack_character_text"], true);
        }
    }

    public void UpdateCharacterPanal()
    {
        for(int i = 0; i < objCharacterBtnList.Count; i++)
        {
            objCharacterBtnList[i].GetComponent<CharacterBtn>().UpdateLock();
        }
    }

    /// <summary>
    /// Linear search comparing each button's character name with the name mapped from the index;
    /// returns null when no button matches.
    /// </summary>
    public GameObject GetCharacterBtn(CHARACTER_INDEX characterIndex)
    {
        string ch_name = LocalData.instance.GetCharacterNameToIndex(characterIndex);
        for(int i = 0; i < objCharacterBtnList.Count; i++)
        {
            if (objCharacterBtnList[i].GetComponent<CharacterBtn>().GetMyCharacterData().name.Equals(ch_name))
            {
                return objCharacterBtnList[i];
            }
            else
                continue;
        }

        return null;
    }

    public override void In()
    {
        // The shared panel state is set before base.In, so it already reads ON_CHARACTER_PANAL
        // during the base transition.
        ShareInternalDataManager.instance.panalState = PANAL_STATE.ON_CHARACTER_PANAL;
        base.In();
    }

    public override void Out()
    {
        ShareInternalDataManager.instance.panalState = PANAL_STATE.NONE;
        base.Out();
        // Clearing the selection last removes the focus from the chosen button and drops the
        // reference.
        OutCurrentSelectedCharacter();

    }

    public void SetCurrentSelectedCharacter(GameObject obj)
    {
        objCurrentSelectedCharacterBtn = obj;
    }

    public void OutAllFoucs()
    {
        objCharacterBtnList.ForEach(value => value.GetComponent<CharacterBtn>().OutFocus());
    }

    public void OutCurrentSelectedCharacter()
    {
        // With no selection there is nothing to unfocus; the null reference is left as is.
        if (objCurrentSelectedCharacterBtn == null)
            return;

        objCurrentSelectedCharacterBtn.GetComponent<CharacterBtn>().OutFocus();
        objCurrentSelectedCharacterBtn = null;
    }

    public void UpdateCharacter()
    {
        ItemDummyCharacter.instance.ActiveCharacter(curMyCharacterData.name);
    }

    /// <summary>
    /// Shows or hides the panel through its alpha alone, so it stays active and its buttons keep
    /// their state.
    /// </summary>
    public void SetCharacterPanal(bool value)
    {
        if(value)
        {
            objCharacterPanal.GetComponent<UIPanel>().alpha = 1f;
        }
        else
        {
            objCharacterPanal.GetComponent<UIPanel>().alpha = 0f;
        }
    }

    /// <summary>
    /// Focuses the first button whose character index matches and re-enables the grid layout. With
    /// no match, nothing changes.
    /// </summary>
    public void ImmediatelyClick(CHARACTER_INDEX characterIndex)
    {
        for(int i = 0; i < objCharacterBtnList.Count; i++)
        {
            var btnCharacterIndex = objCharacterBtnList[i].GetComponent<CharacterBtn>().GetCharacterIndex();
            if(characterIndex.Equals(btnCharacterIndex))
            {
                objCharacterBtnList[i].GetComponent<CharacterBtn>().InFocus();
                tfCharacterGrid.GetComponent<UIGrid>().enabled = true;
                return;
            }
        }
    }
}
