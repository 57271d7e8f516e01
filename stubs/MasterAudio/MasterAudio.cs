// Stand-in for Dark Tonic's MasterAudio: src only imports the namespace, so this holds no members.
namespace DarkTonic.MasterAudio
{
	public static class MasterAudio
	{
	}
}
