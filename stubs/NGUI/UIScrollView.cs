// Stand-in for NGUI's UIScrollView: a holder; nothing scrolls without input.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
}
