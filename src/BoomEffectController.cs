/*
 * Keeps a fixed pool of cube objects under a standby root and turns a hit or a defeated monster
 * into a burst of cubes. Both Make overloads take up to effectMaxCnt inactive cubes, parent them
 * to a stand point and activate them. Activating a cube makes CubeParticle launch it and, two
 * seconds later, return it to the standby root inactive, so each cube becomes reusable. If fewer
 * cubes are free than effectMaxCnt, the burst is simply smaller.
 */
using UnityEngine;
using System.Collections.Generic;


public class BoomEffectController : MonoBehaviour 
{
	public static BoomEffectController instance;

	public GameObject pfCube;
	public Transform standByRoot;
	public Transform[] standArr;
	public int standArrCnt = 0;
	public int effectMaxCnt = 12;
	public int maxCnt = 7;

	List<GameObject> cubeList = new List<GameObject>();

	/// <summary>
	/// Builds the pool once: effectMaxCnt * maxCnt cubes (12 * 7 = 84 with the default values),
	/// each parked inactive at the standby root's origin.
	/// </summary>
	void Awake()
	{
		instance = this;
		int amount = effectMaxCnt * maxCnt;

		// Must be set before any cube is activated, because every cube's disable coroutine
		// reparents to this transform.
		CubeParticle.initParent = standByRoot;
		
		for (int i = 0; i < amount; i++)
		{
			GameObject obj = Instantiate(pfCube);
			obj.transform.parent = standByRoot;
			obj.transform.localPosition = Vector3.zero;
			obj.SetActive(false);
			obj.name = "Cube" + i.ToString();
			cubeList.Add(obj);
		}
		
	}

	/// <summary>
	/// Gray burst at standArr[num], with no colour lookup and no rotation through the stand points;
	/// num must be a valid index into standArr.
	/// </summary>
	public void Make(int num, MAP_STATE mapState)
	{
		int makeCnt = 0;
		for (int i = 0; i < cubeList.Count; i++)
		{
			if (cubeList[i].activeSelf == true)
			{
				continue;
			}
				
			cubeList[i].transform.parent = standArr[num];
			cubeList[i].transform.localPosition = Vector3.zero;
			// Activating first runs CubeParticle.OnEnable, which applies the launch force, so the
			// parent must already be set.
			cubeList[i].SetActive(true);
			cubeList[i].GetComponent<MeshRenderer>().material.color = Color.gray;
			makeCnt++;

			if (makeCnt >= effectMaxCnt)
				break;

		}
	}

	public void Make(Vector3 pos, MAP_STATE mapState, string name)
	{
		int makeCnt = 0;
		// The name is upper-cased to match the enum members, so "Rabbit" maps to RABBIT; a name
		// matching no member makes Enum.Parse throw before any cube is used.
		MONSTER_KIND kind = (MONSTER_KIND)System.Enum.Parse(typeof(MONSTER_KIND), name.ToUpper());
		Color color = Color.gray;
		switch (kind)
		{
			case MONSTER_KIND.RABBIT:
				color = Color.white;
				break;
			case MONSTER_KIND.SQUIRREL:
				color = new Color32(190, 120, 0, 255);
				break;
			case MONSTER_KIND.WOLF:
				color = new Color32(170, 170, 170, 255);
				break;
			case MONSTER_KIND.MOLE:
				color = new Color32(115, 70, 0, 255);
				break;
			case MONSTER_KIND.BOAR:
				color = new Color32(205, 130, 55, 255);
				break;
			case MONSTER_KIND.BUFFALO:
				color = new Color32(100, 50, 20, 255);
				break;
			case MONSTER_KIND.SNAKE:
				color = new Color32(250, 190, 0, 255);
				break;
			case MONSTER_KIND.BEETLE:
				color = new Color32(100, 40, 0, 255);
				break;
			case MONSTER_KIND.SCORPION:
				color = new Color32(240, 150, 0, 255);
				break;
			case MONSTER_KIND.FROG:
				color = new Color32(0, 210, 10, 255);
				break;
			case MONSTER_KIND.MOSQUITO:
			case MONSTER_KIND.FLY:
				color = new Color32(110, 100, 100, 255);
				break;
			case MONSTER_KIND.BAT:
				color = new Color32(130, 130, 130, 255);
				break;
			case MONSTER_KIND.SPIDER:
				color = new Color32(105, 105, 105, 255);
				break;
			case MONSTER_KIND.SKELETON:
				color = new Color32(200, 200, 200, 255);
				break;
			case MONSTER_KIND.IMP:
				color = new Color32(175, 47, 84, 255);
				break;
			case MONSTER_KIND.ZOMBIE:
				color = new Color32(44, 165, 124, 255);
				break;
			case MONSTER_KIND.SKELETON_WARRIOR:
				color = new Color32(88, 76, 66, 255);
				break;
			case MONSTER_KIND.CURSED_ROLAND_GUARD:
				color = new Color32(117, 117, 117, 255);
				break;
			case MONSTER_KIND.CURSED_ROLAND_MAGE:
				color = new Color32(61, 61, 61, 255);
				break;
			case MONSTER_KIND.CURSED_ROLAND_WARRIOR:
				color = new Color32(75, 75, 75, 255);
				break;
			case MONSTER_KIND.GHOST:
				color = new Color32(80, 80, 80, 255);
				break;
			case MONSTER_KIND.BLOOD_WOLF:
				color = new Color32(125, 30, 20, 255);
				break;
			case MONSTER_KIND.DARK_WOLF:
				color = new Color32(55, 55, 55, 255);
				break;
			case MONSTER_KIND.BEAR:
				color = new Color32(110, 85, 65, 255);
				break;
			case MONSTER_KIND.BEHEMOTH:
				color = new Color32(140, 95, 60, 255);
				break;
			case MONSTER_KIND.HYDRA:
				color = new Color32(0, 95, 70, 255);
				break;
			case MONSTER_KIND.GOLEM:
				color = new Color32(110, 105, 105, 255);
				break;
			case MONSTER_KIND.OGRE:
				color = new Color32(202, 159, 59, 255);
				break;
			case MONSTER_KIND.CURSED_ROLAND_KNIGHT:
				color = new Color32(59, 59, 59, 255);
				break;
			case MONSTER_KIND.ALICE:
			case MONSTER_KIND.DAISY:
			case MONSTER_KIND.JACK:
				color = Color.gray;
				break;
		}



		// Every stand point is moved to the burst position, so whichever one standArrCnt selects
		// spawns there.
		for (int i = 0; i < standArr.Length; i++)
		{
			standArr[i].position = pos;	
		}
		
		// Wraps before use: with three stand points, successive calls use 0, 1, 2 and then 0
		// again.
		if (standArrCnt >= standArr.Length)
			standArrCnt = 0;


		for (int i = 0; i < cubeList.Count; i++)
		{
			if (cubeList[i].activeSelf == true)
			{
				continue;
			}
				
			cubeList[i].transform.parent = standArr[standArrCnt];
			cubeList[i].transform.localPosition = Vector3.zero;
			cubeList[i].SetActive(true);
			// Reading .material gives this renderer its own material instance, so tinting one cube
			// leaves the others unchanged.
			cubeList[i].GetComponent<MeshRenderer>().material.color = color;
			makeCnt++;

			if (makeCnt >= effectMaxCnt)
				break;
		}

		standArrCnt++;
	}


}
