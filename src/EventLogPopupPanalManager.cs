/*
 * Fills and opens a popup showing one numbered entry of an event log, titled with the entry number
 * against that log type's maximum.
 */
using UnityEngine;
using System;

public class EventLogPopupPanalManager : DefaultPanal {
    public static EventLogPopupPanalManager instance;

    public UILabel lbTitle;
    public UILabel lbText;

    public override void Awake() {
        instance = this;
        base.Awake();
    }

    public void SetText(LogData logData) {
        LOG_EVENT_TYPE type = logData.logEventType;
        int number = logData.logNumber;

        LogEventPack logEventPack = LocalData.languagePack.logEventPackList.Find((value) => value.logData.logEventType.Equals(type));

        lbTitle.text = logEventPack.title + " # " + number.ToString() + "/" + LocalData.logEventCountMax[(int)type].ToString();
        // logNumber starts at 1 while text keys start at 0: number 3 reads "text2" under a title
        // ending "# 3/" and the type's maximum.
        lbText.text = logEventPack.logEventTextDic["text" + (number - 1).ToString()];
    }

    public void In(LogData logData) {
        SetText(logData);
        base.In();
    }

    public override void Out() {
        base.Out();
    }
}
