/*
 * Drives a recipe button in the cooking, workbench and trade menus. SetItem binds an Item, picks
 * the atlas holding its sprite and tags it with the lobby object that makes it. It also localizes
 * the name, and for the workbench, cooking pot and backpack it shows a level and an upgrade
 * marker. A press closes the item boxes and confirm panels. A click makes this the current
 * combined item, updates the blueprint and preview, copies the lock state onto the item and opens
 * the mixed-item confirm panel at this button. SetLock sets the lock object that OnClick reads.
 */
using UnityEngine;
using System;

//합성 메뉴의 아이템 버튼
public class CombinedItemBtn : MonoBehaviour
{
    public UISprite spImg;
    public UISprite spImgBg;
    public UISprite spBg;
    public UISprite spFocus;
    public UILabel lbName;
    public UILabel lbNameUpgradeExtra; // 'lbName' label에서 아이템에 "levelup" Action이 있을경우 추가 텍스트 출력.
    public UILabel lbCount;
    public GameObject objUpgrade;
    public GameObject objLock;

    Item item;
    /// <summary>
    /// Captured in Awake, before SetLock can tint it red, so unlocking restores the starting color.
    /// </summary>
    Color defaultBgColor;

    void Awake()
    {
        defaultBgColor = spImgBg.color;
    }

    /// <summary>
    /// Press arrives before click, so open boxes and confirm panels are cleared as soon as the
    /// finger goes down.
    /// </summary>
    void OnPress(bool press)
    {
        if (press == true)
        {
            //박스 관련도 닫음
            ItemEatPanalManager.instance.Out();
            ItemEquipPanalManager.instance.Out();
            ItemMaterialPanalManager.instance.Out();
            LivingThingsPanalManager.instance.Out();
            ItemPanalManager.instance.InfoReset(); //정보 영역 초기화

            MixedItemConfirmPanalManager.instance.Cancel();
            TradeItemConfirmPanalManager.instance.Cancel();

            //클릭했던 아이템 비활성화
            ItemPanalManager.instance.OutAllCurrentItem();
        }
    }

    void OnClick()
    {
        //클릭 사운드
        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.ITEM_CLICK);

        //클릭했던 아이템 비활성화
        ItemPanalManager.instance.OutAllCurrentItem();

        //현재 아이템 셋
        ItemPanalManager.instance.SetCurrentCombinedItem(gameObject);

        //청사진에 이미지 업데이트
        ItemPanalManager.instance.UpdateBluePrintItem(item, objLock.activeSelf);

        //미리보기
        ItemPanalManager.instance.UpdateItemOnDisplay(item);

        //박스 관련도 닫음
        ItemEatPanalManager.instance.Out();
        ItemEquipPanalManager.instance.Out();
        ItemMaterialPanalManager.instance.Out();
        LivingThingsPanalManager.instance.Out();

        // Copies the lock onto the item so code that only receives the item, such as the confirm
        // panel, can tell it is locked.
        if (objLock.activeSelf == false)
        {
            item.bObjLock = false;
        }
        else
        {
            item.bObjLock = true;
        }

        //확인 패널 켜기
        MixedItemConfirmPanalManager.instance.In();
        MixedItemConfirmPanalManager.instance.item = item;

        // Places the confirm panel at this button's world position.
        MixedItemConfirmPanalManager.instance.SetPosition(transform.position);

        //포커스 표시
        InFocus();
    }

    void InFocus()
    {
        spFocus.enabled = true;
    }

    public void OutFocus()
    {
        spFocus.enabled = false;
    }

    public void SetItem(Item item, PANAL_STATE panalState)
    {
        this.item = item;

        string spriteName = item.name;
        // The order differs from the other item buttons. The default atlases are checked first and
        // each later match overwrites, so foodAndequipmentAtlas01 wins when a name is in several
        // atlases.
        BetterList<string> res = AtlasManager.instance.defaultAtlas.GetListOfSprites();

        if (res.Contains(spriteName))
        {
            spImg.atlas = AtlasManager.instance.defaultAtlas;
        }

        res = AtlasManager.instance.defaultAtlas01.GetListOfSprites();

        if (res.Contains(spriteName))
        {
            spImg.atlas = AtlasManager.instance.defaultAtlas01;
        }

        res = AtlasManager.instance.UI_Atlas00.GetListOfSprites();

        if (res.Contains(spriteName))
        {
            spImg.atlas = AtlasManager.instance.UI_Atlas00;
        }

        res = AtlasManager.instance.foodAndequipmentAtlas.GetListOfSprites();

        if (res.Contains(spriteName))
        {
            spImg.atlas = AtlasManager.instance.foodAndequipmentAtlas;
        }

        res = AtlasManager.instance.foodAndequipmentAtlas01.GetListOfSprites();

        if (res.Contains(spriteName))
        {
            spImg.atlas = AtlasManager.instance.foodAndequipmentAtlas01;
        }

        //각각 다른 아틀라스, 합성 스왑으로 이미지를 집어넣고, 로비 오브젝트 타입도 지정해줌
        switch (panalState)
        {
            case PANAL_STATE.ON_COOKING_PANAL:
                spImg.spriteName = item.name;
                this.item.robbyObjectIndex = ROBBY_OBJECT_INDEX.COOKPOT;
                break;

            case PANAL_STATE.ON_WORKBENCH_PANAL:
                spImg.spriteName = item.name;
                this.item.robbyObjectIndex = ROBBY_OBJECT_INDEX.WORKBENCH;
                break;

            // Trade items keep whatever robbyObjectIndex they already had.
            case PANAL_STATE.ON_TRADE_PANAL:
                spImg.spriteName = item.name;
                break;
        }

        //이름 라벨에 언어 적용
        lbName.text = LocalData.languagePack.itemDic[item.itemIndex];

        // Hidden on every bind because the same button can be rebound through
        // ItemCountUpdate(Item, PANAL_STATE).
        lbCount.gameObject.SetActive(false);
        objUpgrade.SetActive(false);
        lbNameUpgradeExtra.gameObject.SetActive(false);

        //아이템 업그레이드인지 확인
        if (item.itemIndex == ITEM_INDEX.WORKBENCH || item.itemIndex == ITEM_INDEX.COOKINGPOT || item.itemIndex == ITEM_INDEX.BACKPACK)
        {
            //개수 표시 라벨에 텍스트에 따른 처리 <- 단위가 달라서
            lbCount.gameObject.SetActive(true);
            objUpgrade.SetActive(true); // 업그레이드 오브젝트 ON

            switch (LocalData.curLanguage)
            {
                case SystemLanguage.English:
                    // reqTier starts at zero, so reqTier 2 shows as "lv 3".
                    lbCount.text = "lv " + (item.reqTier + 1).ToString();
                    break;

                case SystemLanguage.Korean:
                    lbCount.text = (item.reqTier + 1).ToString() + " 레벨";
                    break;

                default:
                    lbCount.text = "lv " + (item.reqTier + 1).ToString();
                    break;
            }
            lbNameUpgradeExtra.gameObject.SetActive(true);
            lbNameUpgradeExtra.text = LocalData.languagePack.commonDic["upgrade"];
        }

        //컬러 아틀라스로부터 배경 컬러를 가져와 변경해줌
        spBg.color = LocalData.instance.GetItemOutLineColor(item.itemCategory);
    }

    public Item GetItem()
    {
        return item;
    }

    //아이템 개수 업데이트
    public void ItemCountUpdate(int cnt)
    {
        if (item == null)
        {
            return;
        }

        item.count = cnt;

        // A count of zero or less removes the button.
        if (item.count <= 0)
        {
            Destroy(gameObject);
        }
        else
        {
            lbCount.text = item.count.ToString();
        }
    }

    //만약 아이템을 합성으로 만들고 나서 같은위치에 다른 합성이 생성됐을때 사용
    public void ItemCountUpdate(Item item, PANAL_STATE panalState)
    {
        if (item == null)
        {
            return;
        }

        // Rebinds fully, then lbCount is overwritten with the item count, which replaces the level
        // text for upgrade items.
        SetItem(item, panalState);
        lbName.text = LocalData.languagePack.itemDic[item.itemIndex];
        lbCount.text = item.count.ToString();
    }

    //이 버튼의 잠금상태를 설정
    public void SetLock(bool value)
    {
        // The lock object's state is what OnClick reports to the blueprint and copies onto the
        // item.
        objLock.SetActive(value);
        //배경색상도 잠금일 경우 빨가색으로
        if (value) spImgBg.color = new Color32(240, 10, 0, 255);
        else spImgBg.color = defaultBgColor;
    }
}
