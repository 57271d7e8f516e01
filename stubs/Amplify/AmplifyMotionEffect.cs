// Stand-in for Amplify Motion's AmplifyMotionEffect: a post effect switched on and off; nothing is drawn.
using UnityEngine;

public class AmplifyMotionEffect : MonoBehaviour
{
}
