/// <summary>
/// One line of an item's info row: a stat change (iValue, fValue for DF, fArrValue for the DMG
/// range) or, when buffKind is not NONE, a buff icon.
/// </summary>
public class InfoDisplayData {
    public INFO_DISPLAY_STATE infoDisplayState;
    public BUFF_KIND buffKind = BUFF_KIND.NONE;
    public int iValue;
    public float fValue;
    public float[] fArrValue;

    public InfoDisplayData(int value, INFO_DISPLAY_STATE infoDisplayState) {
        this.iValue = value;
        this.infoDisplayState = infoDisplayState;
    }

    public InfoDisplayData(float value, INFO_DISPLAY_STATE infoDisplayState) {
        this.fValue = value;
        this.infoDisplayState = infoDisplayState;
    }

    public InfoDisplayData(float[] value, INFO_DISPLAY_STATE infoDisplayState) {
        this.fArrValue = value;
        this.infoDisplayState = infoDisplayState;
    }

    public InfoDisplayData(BUFF_KIND buffKind) {
        this.buffKind = buffKind;
    }
}
