// Stand-in for Amplify Color's AmplifyColorEffect: a post effect switched on and off; nothing is drawn.
using UnityEngine;

public class AmplifyColorEffect : MonoBehaviour
{
}
