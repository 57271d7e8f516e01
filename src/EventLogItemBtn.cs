/*
 * One entry in the event log list, bound to a LogData record and reporting clicks to
 * EventLogPanalManager. SetItem fills in the icon and number and leaves the entry locked and
 * inactive. SetLock(false) shows the entry and makes it clickable. A click on an unlocked entry
 * unfocuses the previous current item, makes this one current, displays its log and then lights
 * its own focus sprite.
 */
using UnityEngine;

public class EventLogItemBtn : MonoBehaviour
{
    public UISprite spImg;
    public UISprite spImgBg;
    public UISprite spBg;
    public UISprite spFocus;

    public UILabel lbName;
    public UILabel lbCount;

    public Transform tfRoot;

    private Item item = null;

    private Color defaultBgColor;
    public LogData logData;

    public bool isLock = true;

    void Awake()
    {
        // Saved here so that SetLock(false) can undo the red lock tint.
        defaultBgColor = spImgBg.color;
    }

    void OnPress(bool press)
    {
        // Runs on every press-down, whether or not the entry is locked.
        if(press)EventLogPanalManager.instance.InitEventLog();
    }

    void OnClick()
    {
        if (isLock)
        {
            return;
        }
        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.ITEM_CLICK);
        EventLogPanalManager.instance.FocusOutCurrentItem();
        EventLogPanalManager.instance.SetCurrentItem(gameObject);
        EventLogPanalManager.instance.DisplayEventLog();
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

    public void SetItem(LogData logData)
    {
        this.logData = logData;

        // The atlas must hold a sprite named exactly like each logEventType member.
        spImg.spriteName = logData.logEventType.ToString();
        // logNumber counts from zero, so a logNumber of 0 is shown as "#1".
        lbName.text = SharedFunc.GetStringOnUnderbarExcepted(string.Empty, string.Empty, "\n#" + (logData.logNumber + 1).ToString());
        SetLock(true);
    }

    public Item GetItem()
    {
        return item;
    }

    public void ItemCountUpdate(int cnt)
    {
        if (item == null)
        {
            return;
        }

        item.count = cnt;

        if (item.count <= 0)
        {
            Destroy(this.gameObject);
        }

        else
        {
            lbCount.text = item.count.ToString();
        }
    }

    public void SetLock(bool value)
    {
        isLock = value;
        transform.gameObject.SetActive(!value);

        if (value)
        {
            spImgBg.color = new Color32(240, 10, 0, 255);
        }
        else
        {
            spImgBg.color = defaultBgColor;
        }
    }
}
