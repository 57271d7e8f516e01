// Stand-in for NGUI's UIWidgetContainer: common base of grids, tables and bars.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
