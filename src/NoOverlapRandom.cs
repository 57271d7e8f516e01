/*
 * Static helpers that return lists of integers from min up to max - 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class NoOverlapRandom : MonoBehaviour
{
	public static List<int> GetValue(int min, int max, int count)
	{
		int value = 0;
		List<int> noOverlapList = new List<int> ();
		for (int i = 0; i < count; i ++)
		{
			// Redraws until the value is not already in the list, so count must not exceed max -
			// min for the loop to finish; for example, min 0, max 5 and count 3 give three
			// distinct values from 0 to 4.
			while (true)
			{
				value = UnityEngine.Random.Range (min, max);
				if (!noOverlapList.Exists ((int s) => {
					if(s.Equals(value))
					{
						return true;
					}
					return false;
				}))
				{
					break;
				}
			}
			noOverlapList.Add (value);
		}
		return noOverlapList;
	}
	/// <summary>
	/// Returns min up to max - 1 in ascending order, or an empty list when min is not below max.
	/// </summary>
	public static List<int> GetSortValue(int min, int max)
	{
		List<int> noOverlapList = new List<int> ();
		for (int i = min; i < max; i ++)
		{
			noOverlapList.Add (i);
		}
		return noOverlapList;
	}
}
