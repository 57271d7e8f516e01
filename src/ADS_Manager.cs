/*
 * Runs a five-minute cooldown for an ad control and keeps its start time across sessions in
 * PlayerPrefs under "ADS_Time". Start compares the saved time with now. It either enables the
 * control at once or starts a countdown for the seconds that remain. CorTimer counts that down
 * once per wall-clock second and calls ImmediatelyActive at zero. Restart saves the current time
 * and begins a fresh full countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class ADS_Manager : MonoSingleton<ADS_Manager>
{
    #region ### Member
    #region ### Property

    #endregion ### Property

    #region ### Field
    public UILabel lbADS_Text;
    public UILabel lbTextName;
    public GameObject objActive;

    int downSec;
    int curSec;
    /// <summary>
    /// Cooldown length in minutes; each use multiplies it by 60 to get seconds.
    /// </summary>
    int maxMin = 5;
    #endregion ### Field

    #region ### Method

    #region ### Special

    #endregion ### Special

    #region ### Public

    #region ### Get:

    #endregion ### Get:

    #region ### Set:

    #endregion ### Set:

    #region ### Check:

    #endregion ### Check:

    #region ### Cal:

    #endregion ### Cal:
    public override void Init()
    {
        base.Init();
    }

    // Use this for initialization
    void Start()
    {
        // Whole seconds from DateTime ticks (ten million per second), narrowed to 32 bits so
        // PlayerPrefs.SetInt can store it; SaveADS_Time and CorTimer use the same conversion, so
        // the values stay comparable.
        int nowSec = (int)(uint)(DateTime.Now.Ticks / 10000000);
        if (!PlayerPrefs.HasKey("ADS_Time"))
        {
            // On first run, storing now makes the check below start a full countdown instead of
            // activating.
            PlayerPrefs.SetInt("ADS_Time", nowSec);
        }
        int saveSec = PlayerPrefs.GetInt("ADS_Time");
        if (saveSec + maxMin * 60 < nowSec)
        {
            this.ImmediatelyActive();
        }
        else
        {
            this.objActive.SetActive(false);
            // Remaining seconds are 300 minus the time elapsed since the save: a save 120 s ago
            // gives StartTimer(180).
            this.StartTimer(maxMin * 60 + (nowSec * -1 + saveSec));
        }
        this.lbTextName.text = LocalData.languagePack.commonDic["advertising"] + "\n" + "10";

    }

    private void Reset()
    {
        downSec = 0;
        curSec = 0;
        // Stopping coroutines ends any running CorTimer before Restart starts a new one.
        this.StopAllCoroutines();

        SaveADS_Time();
    }

    public void Restart()
    {
        Reset();
        this.objActive.SetActive(false);
        this.StartTimer(maxMin * 60);
    }

    private void SaveADS_Time()
    {
        PlayerPrefs.SetInt("ADS_Time", (int)(uint)(DateTime.Now.Ticks / 10000000));
    }

    private void ImmediatelyActive()
    {
        lbADS_Text.enabled = false;
        this.objActive.SetActive(true);
        MonoSingleton<AD_Btn>.instance.SetCollider(true);
        GetComponent<UISprite>().color = Color.white;

    }

    public void StartTimer(int startSec)
    {
        lbADS_Text.enabled = true;
        lbADS_Text.text = maxMin + ":00";
        this.objActive.SetActive(false);
        MonoSingleton<AD_Btn>.instance.SetCollider(false);
        GetComponent<UISprite>().color = Color.gray;
        StartCoroutine(CorTimer(startSec));
    }

    public void OpenAD()
    {
    }

    IEnumerator CorTimer(int startSec)
    {
        int preDownSec;
        downSec = preDownSec = (int)(uint)(DateTime.Now.Ticks / 10000000);
        curSec = startSec;
        string strSec = string.Empty;

        int gab = 0;
        while (true)
        {
            // Polls ten times a second but acts only when the whole-second clock value changes, so
            // the countdown follows real time even if frames stall.
            yield return new WaitForSeconds(0.1f);
            downSec = (int)(uint)(DateTime.Now.Ticks / 10000000);
            if (downSec != preDownSec)
            {
                // gab is previous minus current, normally -1, so adding it counts curSec down; a
                // jump of several seconds subtracts them all at once.
                gab = downSec * -1 + preDownSec;
                preDownSec = downSec;
                curSec += gab;

                // Pads seconds to two digits: curSec 65 shows "1:05".
                if (curSec % 60 < 10)
                {
                    strSec = "0" + (curSec % 60);
                }
                else
                {
                    strSec = (curSec % 60).ToString();
                }
                lbADS_Text.text = (curSec / 60) + ":" + strSec;

                if(curSec <= 0)
                {
                    ImmediatelyActive();
                    yield break;
                }
            }
        }
    }
    #endregion ### Public

    #region ### Protected

    #endregion ### Protected

    #region ### Private

    #endregion ### Private

    #endregion ### Method
    #endregion ### Member
}
