/*
 * Change swaps this object's mesh and main texture to entry to of meshArr and textureArr, which
 * share indices.
 */
using UnityEngine;
public class RobbyObject : MonoBehaviour
{
	public Mesh[] meshArr;
	public Texture[] textureArr;
	public void Change(int to)
	{
		this.GetComponent<MeshFilter> ().mesh = this.meshArr [to];
		this.GetComponent<MeshRenderer> ().material.SetTexture ("_MainTex", this.textureArr [to]);
	}
}
