// Stand-in for NGUI's UIDragScrollView: names the scroll view a drag on this object moves.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
