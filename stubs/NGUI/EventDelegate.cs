// Stand-in for NGUI's EventDelegate: a callback, or a method found by name on a MonoBehaviour.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	/// <summary>A one-shot delegate is removed from its list after it runs.</summary>
	public bool oneShot;
	readonly Callback callback;

	public EventDelegate(Callback call)
	{
		callback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	/// <summary>Runs the callback, or the parameterless method (public or not) named methodName on target;
	/// an exception is logged, as Unity logs one thrown by a script.</summary>
	public bool Execute()
	{
		if (callback != null)
		{
			try { callback(); }
			catch (System.Exception e) { Debug.LogException(e); }
			return true;
		}
		if (target == null || string.IsNullOrEmpty(methodName)) return false;
		for (System.Type t = target.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
			if (m != null)
			{
				try { m.Invoke(target, null); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
				return true;
			}
		}
		Debug.LogWarning("EventDelegate: no method " + methodName + " on " + target.GetType().Name);
		return false;
	}

	/// <summary>Runs every delegate of the list in order. Callbacks may change the list while it runs.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null) del.Execute();
			if (i >= list.Count) break;
			if (list[i] != del) continue;
			if (del != null && del.oneShot) list.RemoveAt(i);
			else i++;
		}
	}
}
