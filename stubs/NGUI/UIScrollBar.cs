// Stand-in for NGUI's UIScrollBar: a progress bar that scrolls a view.
public class UIScrollBar : UIProgressBar
{
}
