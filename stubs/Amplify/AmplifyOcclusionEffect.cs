// Stand-in for Amplify Occlusion's AmplifyOcclusionEffect: a post effect switched on and off; nothing is drawn.
using UnityEngine;

public class AmplifyOcclusionEffect : MonoBehaviour
{
}
