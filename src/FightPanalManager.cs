/*
 * Drives the battle panel: it shows the current target's portrait, name and animated HP bar, the
 * monster's damage range and hit chance against the character, and the player's three attack
 * options with their estimated accuracy and damage. In() sets which exit buttons are visible from
 * the boss and raid flags, then pops the target buttons in. SetMainTarget starts a coroutine that
 * eases the HP bar and its label toward the new value; the shared StringBuilder is used only by
 * that coroutine. SetButtons reads the active buffs once and uses them for all three options,
 * storing the clamped values in accArr and dmgsArr.
 */
using System.Collections;
using UnityEngine;

using System.Collections.Generic;
using System;
using System.Text;

using DG.Tweening;

public class FightPanalManager : DefaultPanal
{
    /// <summary>
    /// Set in Awake, so only the most recently awakened panel is reachable through it.
    /// </summary>
    public static FightPanalManager instance;

    // =========================================================================

    public GameObject objHomeBtn;
    public GameObject objEscapeBtn;

    // =========================================================================

    [Header("Target Buttons")]
    public TargetBtn[] targetBtnArr; // 0, 1, 2

    /// <summary>
    /// These transforms are only assigned in the inspector and are not read anywhere in this class.
    /// </summary>
    [Header("All Buttons Except The Target Buttons")]
    public Transform[] tfExtraBtnArr; // homeBtn, escapeBtn, skillBtnArr

    // =========================================================================

    public UISprite spBg;

    [Header("Current Target")]
    public UISprite spTargetFill;
    public UISprite spTargetImg;
    public UILabel lbTargetHp;
    public UILabel lbTargetName;
    public UILabel lbTargetDmg;
    public UILabel lbTargetAcc;

    [Header("Target 00")]
    public UISprite spTargetImg00;
    public UILabel lbTargetAcc00;
    public UILabel lbTargetDmg00;

    [Header("Target 01")]
    public UISprite spTargetImg01;
    public UILabel lbTargetAcc01;
    public UILabel lbTargetDmg01;

    [Header("Target 02")]
    public UISprite spTargetImg02;
    public UILabel lbTargetAcc02;
    public UILabel lbTargetDmg02;

    // =========================================================================

    IEnumerator corHp;

    /// <summary>
    /// Cached in In() from objTargetPanal so its finish callback can be registered once.
    /// </summary>
    TweenAlpha ta;

    /// <summary>
    /// Reused by CorHp for each frame's HP text and emptied after every use, so only one HP
    /// animation should write to it at a time.
    /// </summary>
    StringBuilder sb = new StringBuilder();

    // =========================================================================

    [HideInInspector]
    public float[,] dmgsArr = new float[3, 2];

    /// <summary>
    /// Estimated hit chance for each of the three attack options, clamped to 1..100 by SetButtons.
    /// </summary>
    [HideInInspector]
    public int[] accArr = new int[3];

    /// <summary>
    /// Read by In() to choose which exit buttons to show; Reset clears both.
    /// </summary>
    [HideInInspector]
    public bool isBoss, isRaid;

    // =========================================================================

    void Awake()
    {
        // Assigned in Awake so other objects can reach the panel through the static field before
        // their own Start runs.
        instance = this;
    }

    /// <summary>
    /// Stops any HP animation and refills the bar, then clears the boss and raid flags so the next
    /// fight opens with both exit buttons.
    /// </summary>
    public void Reset()
    {
        UI_Reset();
        isBoss = false;
        isRaid = false;
    }

    /// <summary>
    /// Stopping the coroutine first keeps a running CorHp from lerping the bar back down after it
    /// has been set to full.
    /// </summary>
    public void UI_Reset()
    {
        if (corHp != null) StopCoroutine(corHp);
        spTargetFill.fillAmount = 1f;
    }

    // Callback
    public void OnCompleteTweenAlphaToFightPanal()
    {
        // Runs when the target panel's alpha tween finishes, so the auto-explore state changes
        // only once the battle panel is fully shown.
        ShareInternalDataManager.instance.gameStateByAutoExplore = GAME_STATE_BY_AUTO_EXPLORE.IN_GAME_TO_OPENED_BATTLE_PANAL;
    }

    public override void In()
    {
        base.In();

        // The callback is added only while the tween has no finish handlers, so calling In() on
        // every fight does not add it again.
        ta = objTargetPanal.GetComponent<TweenAlpha>();        
        if (ta != null && ta.onFinished.Count == 0)
        {
            ta.AddOnFinished(OnCompleteTweenAlphaToFightPanal);
        }

        // Raid hides both Home and Escape, a boss fight hides only Escape, and any other fight
        // shows both; raid is checked first, so it wins when both flags are set.
        if (isRaid)
        {
            objHomeBtn.SetActive(false);
            objEscapeBtn.SetActive(false);
        }
        else if (isBoss)
        {
            objHomeBtn.SetActive(true);
            objEscapeBtn.SetActive(false);
        }
        else
        {
            objHomeBtn.SetActive(true);
            objEscapeBtn.SetActive(true);
        }
	
		BtnTween();
    }
	
	/// <summary>
	/// Each target button starts at 0.2 scale and grows to full size over 0.2 s after a 0.1 s
	/// delay, all at the same time.
	/// </summary>
	void BtnTween()
    {
		Vector3 initScale = new Vector3(0.2f, 0.2f, 0.2f);
		float dur = 0.2f;
		
		for(int i=0; i<targetBtnArr.Length; i++)
		{
			targetBtnArr[i].transform.localScale = initScale;
			targetBtnArr[i].transform.DOScale(Vector3.one, dur).SetDelay(0.1f);
		}
    }

    public override void Out()
    {
        base.Out();
    }

    //FightManager호출함
    public void SetMainTarget(MonsterData data, int maxHp)
    {
        // The HP label starts from the value the bar currently shows: with maxHp 50 and fill 0.8
        // it counts down from 40.0 toward data.hp.
        float endAmount = data.hp / maxHp;
        float startText = maxHp * spTargetFill.fillAmount;
        float endText = data.hp;

        // Any running HP animation is stopped before the new one starts, so two coroutines never
        // fight over the fill amount and the shared StringBuilder.
        if (corHp != null) StopCoroutine(corHp);
        corHp = CorHp(spTargetFill.fillAmount, endAmount, startText, endText, maxHp);
        StartCoroutine(corHp);

        lbTargetName.text = LocalData.languagePack.commonDic[data.name];
        FindAndSetAtlas(data.name + "_99", spTargetImg);
    }

    //FightManager호출함
    public void SetMonsterDamageAndAcc(MonsterData data, float characterDF, int characterEvade)
    {
        // This is Monster code
        float extra = data.dmg / 3;
        
        // The range is the monster's damage plus or minus one third, minus the character's
        // defense: dmg 9 and defense 2 give 4.0 - 10.0.
        float dmgCal0 = data.dmg - extra - characterDF;
        float dmgCal1 = data.dmg + extra - characterDF;
        
        // Each end is raised to at least 0.5, so heavy defense still shows a small non-zero range
        // such as 0.5 - 0.5.
        if(dmgCal0 <= 0.5f)
        {
            dmgCal0 = 0.5f;
        }
		
		if(dmgCal1 <= 0.5f)
        {
            dmgCal1 = 0.5f;
        }
        
        StringBuilder sbStart = new StringBuilder();
        sbStart.Append(string.Format("{0:f1}", dmgCal0));
        sbStart.Append(" - ");
        sbStart.Append(string.Format("{0:f1}", dmgCal1));
        
        lbTargetDmg.text = sbStart.ToString();
        
        // This is Monster code
        characterEvade = 100 - characterEvade;

        // The monster's hit chance is shown as 100 minus the character's evade; evade 25 shows
        // "75%".
        lbTargetAcc.text = characterEvade.ToString() + "%";
    }

    /// <summary>
    /// Runs for 5 seconds of accumulated frame time, easing toward the target each frame instead of
    /// stopping once it is reached.
    /// </summary>
    IEnumerator CorHp(float sAmount, float eAmount, float sText, float eText, int maxHp)
    {
        float deltaTime = 0;
        spTargetFill.fillAmount = sAmount;
        float curText = sText;

        sb.Length = 0;
        sb.Capacity = 0;
        string tempSbText = null;
        
        while(true)
        {
	        // The 5 s limit is the only exit, so the coroutine ends on its own even if the bar
	        // never quite arrives at eAmount.
	        if (deltaTime >= 5) break;
            deltaTime += Time.deltaTime;
            
            // Lerping from the current value with t = deltaTime * 10 closes about that share of
            // the remaining gap each frame, giving a fast start and a slow finish.
            spTargetFill.fillAmount = Mathf.Lerp(spTargetFill.fillAmount, eAmount, Time.deltaTime * 10);
	        curText = Mathf.Lerp(curText, eText, Time.deltaTime * 10);
	        
	        tempSbText = string.Format("{0:f1}", curText);
	        // A value that rounds to "0.0" is shown as "0.1", so the label never reads zero.
	        if(tempSbText.Equals("0.0"))
	        {
		        tempSbText = "0.1";
	        }
	        
	        sb.Append(tempSbText);
            sb.Append(" / ");
            sb.Append(maxHp.ToString());
            lbTargetHp.text = sb.ToString();
            sb.Length = 0;
            sb.Capacity = 0;
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Every atlas is checked in a fixed order and each later match overwrites the earlier one, so
    /// the last atlas in this list that holds the sprite wins; if none holds it, the atlas is left
    /// as it was but the sprite name is still set.
    /// </summary>
    public void FindAndSetAtlas(string name, UISprite spImg)
    {
        // This function is for target image(name_99)
        BetterList<string> tempSpriteList = AtlasManager.instance.UI_Atlas00.GetListOfSprites();

        if (tempSpriteList.Contains(name))
        {
            spImg.atlas = AtlasManager.instance.UI_Atlas00;
        }

        tempSpriteList = AtlasManager.instance.foodAndequipmentAtlas.GetListOfSprites();

        if (tempSpriteList.Contains(name))
        {
            spImg.atlas = AtlasManager.instance.foodAndequipmentAtlas;
        }

        tempSpriteList = AtlasManager.instance.foodAndequipmentAtlas01.GetListOfSprites();

        if (tempSpriteList.Contains(name))
        {
            spImg.atlas = AtlasManager.instance.foodAndequipmentAtlas01;
        }
        
        tempSpriteList = AtlasManager.instance.defaultAtlas.GetListOfSprites();

        if (tempSpriteList.Contains(name))
        {
            spImg.atlas = AtlasManager.instance.defaultAtlas;
        }

        tempSpriteList = AtlasManager.instance.defaultAtlas01.GetListOfSprites();

        if (tempSpriteList.Contains(name))
        {
            spImg.atlas = AtlasManager.instance.defaultAtlas01;
        }

        // Set after the atlas so the name is resolved against whichever atlas was chosen.
        spImg.spriteName = name;
    }

    /// <summary>
    /// Fills the three attack options from the monster's per-option accuracy and the character's
    /// damage range; option sprites use the monster name with the suffixes _00, _01 and _02.
    /// </summary>
    public void SetButtons(MonsterData monsterData, MyCharacterData characterData)
    {
        string text = null;
        string textTwo = null;

        int hitResult = 0, addUpAcc = 0, addDownAcc = 0;
        bool buff_acc_down = false, buff_acc_up = false;
        float buffDmgRate = 0, addUpDmg = 0, addDownDmg = 0;
        bool buff_dmg_down = false, buff_dmg_up = false;
        
        // ------------------- check dmg buff
        if(LocalData.curBuffList.Exists(value => value.kind.Equals(BUFF_KIND.BUFF_DMG_DOWN)))
        {
            buff_dmg_down = true;
        }
        
        if(LocalData.curBuffList.Exists(value => value.kind.Equals(BUFF_KIND.BUFF_DMG_UP)))
        {
            buff_dmg_up = true;
        }
        
        if (buff_dmg_down || buff_dmg_up)
        {
            if(buff_dmg_down)
            {
                // If several buff entries share the name, the last one in buffDataList sets the
                // value.
                LocalData.buffDataList.ForEach(delegate(BuffData value)
                {
                    if(value.name.Equals(BUFF_KIND.BUFF_DMG_DOWN.ToString()))
                    {
                        addDownDmg = value.dicData["dmg"];
                    }
                });
            }
            
            if(buff_dmg_up)
            {
                LocalData.buffDataList.ForEach(delegate(BuffData value)
                {
                    if(value.name.Equals(BUFF_KIND.BUFF_DMG_UP.ToString()))
                    {
                        addUpDmg = value.dicData["dmg"];
                    }
                });
            }
            
            // A 20 point damage-down buff with no damage-up gives (100 - 20 + 0) * 0.01 = 0.8;
            // with both buffs their effects add together.
            buffDmgRate = (100 - addDownDmg + addUpDmg) * 0.01f;
        }
        else
        {
            // A rate of 0 makes the damage blocks below use the unbuffed formula; a computed rate
            // of 0 or less is also treated that way.
            buffDmgRate = 0;
        }

        // ------------------- check acc buff
        if(LocalData.curBuffList.Exists(value => value.kind.Equals(BUFF_KIND.BUFF_ACC_DOWN)))
        {
            buff_acc_down = true;
        }
        if(LocalData.curBuffList.Exists(value => value.kind.Equals(BUFF_KIND.BUFF_ACC_UP)))
        {
            buff_acc_up = true;
        }

        // The accuracy bonus is the up value minus the down value, for example up 10 and down 15
        // gives -5 on every option.
        if (buff_acc_down || buff_acc_up)
        {
            if(buff_acc_down)
            {
                LocalData.buffDataList.ForEach(delegate(BuffData value)
                {
                    if(value.name.Equals(BUFF_KIND.BUFF_ACC_DOWN.ToString()))
                    {
                        addDownAcc = value.dicData["acc"];
                    }
                });
            }
            
            if(buff_acc_up)
            {
                LocalData.buffDataList.ForEach(delegate(BuffData value)
                {
                    if(value.name.Equals(BUFF_KIND.BUFF_ACC_UP.ToString()))
                    {
                        addUpAcc = value.dicData["acc"];
                    }
                });
            }
            
            hitResult = addUpAcc - addDownAcc;
        }
        else
        {
            hitResult = 0;
        }

        // skill 1
        FindAndSetAtlas(monsterData.name + "_00", spTargetImg00);

        // Option 1 accuracy is the monster's first accuracy value plus the character's current
        // accuracy plus any buff bonus, then clamped to 1..100.
        if (buff_acc_down || buff_acc_up)
        {
            accArr[0] = monsterData.accArr[0] + characterData.GetCurAcc() + hitResult;
        }
        else
        {
            accArr[0] = monsterData.accArr[0] + characterData.GetCurAcc();
        }

        // 정확도 추정 연산
        if (accArr[0] > 100)
        {
            accArr[0] = 100;
        }
        if (accArr[0] < 1)
        {
            accArr[0] = 1;
        }

        lbTargetAcc00.text = accArr[0].ToString() + "%";

        // 피해량 추정 연산
        if (buffDmgRate > 0)
        {
            // Option 1 deals 70% of the character's real damage range: a range of 10-20 with a
            // buff rate of 0.8 shows "5.6 - 11.2".
            dmgsArr[0, 0] = characterData.GetRealDamage()[0] * 0.7f * buffDmgRate;
            dmgsArr[0, 1] = characterData.GetRealDamage()[1] * 0.7f * buffDmgRate;
        }
        else
        {
            dmgsArr[0, 0] = characterData.GetRealDamage()[0] * 0.7f;
            dmgsArr[0, 1] = characterData.GetRealDamage()[1] * 0.7f;
        }

        text = string.Format("{0:f1}", dmgsArr[0, 0]);
        textTwo = string.Format("{0:f1}", dmgsArr[0, 1]);

        lbTargetDmg00.text = text + " - " + textTwo;
        
        // skill 2
        FindAndSetAtlas(monsterData.name + "_01", spTargetImg01);

        // Same accuracy rule as option 1, using the monster's second accuracy value.
        if (buff_acc_down || buff_acc_up)
        {
            accArr[1] = monsterData.accArr[1] + characterData.GetCurAcc() + hitResult;
        }
        else
        {
            accArr[1] = monsterData.accArr[1] + characterData.GetCurAcc();
        }

        // 정확도 추정 연산
        if (accArr[1] > 100)
        {
            accArr[1] = 100;
        }
        if (accArr[1] < 1)
        {
            accArr[1] = 1;
        }

        lbTargetAcc01.text = accArr[1].ToString() + "%";

        // 피해량 추정 연산
        if (buffDmgRate > 0)
        {
            // Option 2 uses the character's damage range unchanged, scaled only by the buff rate
            // when there is one.
            dmgsArr[1, 0] = characterData.GetRealDamage()[0] * 1.0f * buffDmgRate;
            dmgsArr[1, 1] = characterData.GetRealDamage()[1] * 1.0f * buffDmgRate;
        }
        else
        {
            dmgsArr[1, 0] = characterData.GetRealDamage()[0] * 1.0f;
            dmgsArr[1, 1] = characterData.GetRealDamage()[1] * 1.0f;
        }

        text = string.Format("{0:f1}", dmgsArr[1, 0]);
        textTwo = string.Format("{0:f1}", dmgsArr[1, 1]);

        lbTargetDmg01.text = text + " - " + textTwo;

        // skill 3
        FindAndSetAtlas(monsterData.name + "_02", spTargetImg02);

        // Same accuracy rule, using the monster's third accuracy value.
        if (buff_acc_down || buff_acc_up)
        {
            accArr[2] = monsterData.accArr[2] + characterData.GetCurAcc() + hitResult;
        }
        else
        {
            accArr[2] = monsterData.accArr[2] + characterData.GetCurAcc();
        }

        // 정확도 추정 연산
        if (accArr[2] > 100)
        {
            accArr[2] = 100;
        }
        if (accArr[2] < 1)
        {
            accArr[2] = 1;
        }

        lbTargetAcc02.text = accArr[2].ToString() + "%";

        // 피해량 추정 연산
        if (buffDmgRate > 0)
        {
            // Option 3 deals 150% of the real damage range: 10-20 without buffs shows "15.0 -
            // 30.0".
            dmgsArr[2, 0] = characterData.GetRealDamage()[0] * 1.5f * buffDmgRate;
            dmgsArr[2, 1] = characterData.GetRealDamage()[1] * 1.5f * buffDmgRate;
        }
        else
        {
            dmgsArr[2, 0] = characterData.GetRealDamage()[0] * 1.5f;
            dmgsArr[2, 1] = characterData.GetRealDamage()[1] * 1.5f;
        }

        text = string.Format("{0:f1}", dmgsArr[2, 0]);
        textTwo = string.Format("{0:f1}", dmgsArr[2, 1]);

        lbTargetDmg02.text = text + " - " + textTwo;
    }

    public void Escape()
    {
	}
	
	public void GoToRobby() {

	}
}
