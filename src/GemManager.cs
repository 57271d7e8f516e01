/*
 * Shows the gem balance held in LocalData on two labels and animates them when it changes.
 * UpdateCount adds gems, or spends them after rejecting amounts above the balance with a red
 * message, then saves and animates from the previous balance. The coroutine steps the shown number
 * toward the new total once per frame and ends on the real value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GemManager : MonoSingleton<GemManager>
{
    public UILabel lbCount;
    public UILabel lbCount2;
    public override void Init()
    {
        base.Init();
    }

    // Use this for initialization
    void Start()
    {
        ImmediatelyDisplay();
    }

    public void ImmediatelyDisplay()
    {
        lbCount.text = LocalData.gems.ToString();
        lbCount2.text = LocalData.gems.ToString();
    }

    public int GetGem()
    {
        return LocalData.gems;
    }
    public void UpdateCount(int value)
    {
        bool up = false;
        if (value >0)
        {
            LocalData.instance.AddCommonItem(ITEM_INDEX.DIAMOND, value);
            up = true;
        }
        else
        {
            // A value of zero also lands here; it subtracts nothing and the animation ends after
            // one frame.
            if(LocalData.gems < value * -1)
            {
                MonoSingleton<Message>.instance.ActiveMessage(MESSAGE_STATE.not_enough_gem, 1, 0.2f, Color.red);
                return;
            }
            LocalData.instance.SubtractCommonItem(ITEM_INDEX.DIAMOND, value * -1);
            up = false;
        }
      
        // The balance has already changed, so reversing value recovers the old one: 40 gems plus
        // 10 makes 50, and the count starts at 40.
        Counting(LocalData.gems + value * -1, up);
        LocalData.instance.SaveDiamond();
    }
    public void Counting(int startCnt, bool up)
    {
        // Stopping first keeps a new change from racing an animation still running.
        StopAllCoroutines();
        StartCoroutine(CorCounting(startCnt, up));
    }
    IEnumerator CorCounting(int startCnt , bool up)
    {

        int cnt = startCnt;
        float deltaTime = 0;
        int interval = 1;
        int difference = 0;
       
        if(up)
        {
            difference = LocalData.gems - startCnt;
        }
        else
        {
            difference = startCnt - LocalData.gems;
        }
        // Integer division makes each step a tenth of the change, so a rise of 25 steps by 2;
        // changes under 10 give 0, which becomes 1.
        interval = difference / 10;
        if(interval == 0)
        {
            interval = 1;
        }

        while (true)
        {
            deltaTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
            if (up)
            {
                cnt += interval;
            }
            else
            {
                cnt -= interval;
            }
            lbCount.text = cnt.ToString();
            lbCount2.text = cnt.ToString();
            if (cnt >= LocalData.gems && up)
            {

                lbCount.text = LocalData.gems.ToString();
                lbCount2.text = LocalData.gems.ToString();
                break;

            }
            if (LocalData.gems >= cnt && !up)
            {
                lbCount.text = LocalData.gems.ToString();
                lbCount2.text = LocalData.gems.ToString();
                break;
            }
            //exception
            if( deltaTime >= 3)
            {
                lbCount.text = LocalData.gems.ToString();
                lbCount2.text = LocalData.gems.ToString();
                break;
            }


        }


    }
}
