/*
 * In-game pickup button for a field item. SetItem picks the atlas that holds the item's sprite and
 * starts a 0.75-second shield that blocks presses. Once the shield drops, a press outside battle
 * hands index and fieldItemData to GameManager.CheckChest and plays the chest sound. It then calls
 * Reset, which raises the shield again and stops the timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InGameItemBtn : MonoBehaviour
{
    private UISprite spImg;

    private IEnumerator corClick = null;

    public FieldItemData fieldItemData;

    public int index = -1;
    private bool overClickShield = true;

    public UILabel lbTextName;

    void Awake()
    {
        // Needs the sprite on the first child of the first child; no other hierarchy layout works
        // here.
        spImg = transform.GetChild(0).GetChild(0).GetComponent<UISprite>();
    }

    /// <summary>
    /// Besides the call in OnPress, Unity calls Reset in the editor when the component is added or
    /// reset.
    /// </summary>
    void Reset()
    {
        index = -1;
        overClickShield = true;
        if(corClick != null)StopCoroutine(corClick);
    }

    void Start()
    {
        if (lbTextName != null)
        {
            lbTextName.text = LocalData.languagePack.commonDic["search"];
        }
    }

    public void SetItem(Item item)
    {
        string itemName = item.name;

        //Sprite 이미지는 타 아틀라스의 스프라이트를 참조할 수 없음
        //조건검사하여, 아틀라스 바인딩
        if (AtlasManager.instance.UI_Atlas00.GetListOfSprites().Contains(itemName))
        {
            spImg.atlas = AtlasManager.instance.UI_Atlas00;
        }
        if(AtlasManager.instance.foodAndequipmentAtlas.GetListOfSprites().Contains(itemName))
        {
            spImg.atlas = AtlasManager.instance.foodAndequipmentAtlas;
        }
        if(AtlasManager.instance.foodAndequipmentAtlas01.GetListOfSprites().Contains(itemName))
        {
            spImg.atlas = AtlasManager.instance.foodAndequipmentAtlas01;
        }
        if(AtlasManager.instance.defaultAtlas.GetListOfSprites().Contains(itemName))
        {
            spImg.atlas = AtlasManager.instance.defaultAtlas;
        }
        if(AtlasManager.instance.defaultAtlas01.GetListOfSprites().Contains(itemName))
        {
            spImg.atlas = AtlasManager.instance.defaultAtlas01;
        }


        // The atlas checks have no else, so when a name exists in several atlases the last match
        // wins. With no match at all, spImg keeps its previous atlas.
        spImg.spriteName = item.name;

        corClick = CorClick();
        StartCoroutine(corClick);
    }

    public void OnPress()
    {
        OnPress(true);
    }

    void OnPress(bool value)
    {
        if (overClickShield)return;

        if (value)
        {
            // IN_GAME falls through to ROBBY and the break, so both continue; only BATTLE returns,
            // and any state not listed also continues.
            switch (ShareInternalDataManager.instance.gameState)
            {
                case GAME_STATE.IN_GAME:

                case GAME_STATE.ROBBY:

                    break;
                case GAME_STATE.BATTLE:
                    return;
            }
            GameManager.instance.CheckChest(index, fieldItemData);
            fieldItemData = null;
            MonoSingleton<MonsterDamagedUI>.instance.SetRootPosition(transform.position);
            MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CHEST_OPEN);
            Reset();
        }
    }
    
    //다 표시되면, 애니메이션 종료시 호출됨. 메소드 이름 바꾸지마세요.
    public void OnFinished()
    {
        this.gameObject.SetActive(false);
    }

    IEnumerator CorClick()
    {
        float deltaTime = 0f;
        while (true)
        {
            // Adds real frame time. At 60 frames per second, it takes about 45 frames to reach
            // 0.75 seconds.
            yield return new WaitForEndOfFrame();
            deltaTime += Time.deltaTime;
            if (deltaTime >= 0.75f)
            {
                overClickShield = false;
                ShareInternalDataManager.instance.gameStateByAutoExplore = GAME_STATE_BY_AUTO_EXPLORE.IN_GAME_TO_MADE_CHESTS;
                break;
            }
        }
    }
}
