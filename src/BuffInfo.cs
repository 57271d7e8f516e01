/// <summary>An active buff: its kind and the rounds left (-1 = until removed).</summary>
public class BuffInfo {
    public BUFF_KIND kind = BUFF_KIND.NONE;
    public int count;

    public BuffInfo() {
    }

    public BuffInfo(BUFF_KIND kind, int count) {
        this.kind = kind;
        this.count = count;
    }
}
