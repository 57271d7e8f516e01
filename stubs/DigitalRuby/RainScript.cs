// Stand-in for Digital Ruby's RainMaker RainScript: a holder; its rain sounds are AudioSources in its children.
using UnityEngine;

namespace DigitalRuby.RainMaker
{
	public class RainScript : MonoBehaviour
	{
	}
}
