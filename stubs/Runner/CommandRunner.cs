// Stand-in for the player's touches and keys: runs the typed commands (click, key, wait, show, quit) on the stand-in player loop.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class CommandRunner
{
	/// <summary>Game time run after a click or a key so that tweens and callbacks settle.</summary>
	const float SettleSeconds = 0.5f;

	/// <summary>Reads one command a line until quit, the end of input or Application.Quit.</summary>
	public static void Run(TextReader input, TextWriter output)
	{
		string line;
		while (!EngineLoop.quitRequested && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			output.WriteLine("> " + line);
			int space = line.IndexOf(' ');
			string verb = space < 0 ? line : line.Substring(0, space);
			string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
			try
			{
				if (verb == "quit") { output.Flush(); return; }
				if (verb == "click") Click(arg, output);
				else if (verb == "key") Key(arg, output);
				else if (verb == "wait") Wait(arg, output);
				else if (verb == "show") Show(output);
				else output.WriteLine("unknown command: " + line);
			}
			catch (Exception e)
			{
				output.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
				Console.Error.WriteLine(e);
			}
			output.Flush();
		}
		output.Flush();
	}

	/// <summary>The click-blocking panel that the scene names: while it is up, clicks reach nothing under it.</summary>
	public static GameObject clickBlocker;

	/// <summary>NGUI's click on the first clickable match: OnPress(true), OnPress(false), then OnClick
	/// (which also runs a UIButton's onClick).</summary>
	static void Click(string name, TextWriter output)
	{
		List<GameObject> found = FindActive(name);
		GameObject go = found.Find(f => Refusal(f) == null);
		if (go == null)
		{
			output.WriteLine(found.Count == 0 ? "nothing to click: " + name : "not clickable (" + Refusal(found[0]) + "): " + name);
			return;
		}
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		EngineLoop.DestroyDue();
		EngineLoop.RunSeconds(SettleSeconds);
	}

	/// <summary>Why NGUI's UICamera would not hit the object, or null: the click-blocking panel is up, its collider is off, or
	/// the nearest widget or panel at or above it is transparent (alpha 0 with its panels').</summary>
	static string Refusal(GameObject go)
	{
		if (clickBlocker != null && clickBlocker.activeInHierarchy) return "behind the click-blocking panel";
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled) return "collider off";
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			UIRect rect = t.GetComponent<UIRect>();
			if (rect != null) return rect.finalAlpha < 0.001f ? "not visible" : null;
		}
		return null;
	}

	static void Key(string name, TextWriter output)
	{
		KeyCode key;
		if (!Enum.TryParse(name, true, out key))
		{
			output.WriteLine("unknown key: " + name);
			return;
		}
		EngineLoop.PressKey(key);
		EngineLoop.RunSeconds(SettleSeconds);
	}

	static void Wait(string seconds, TextWriter output)
	{
		float s;
		if (!float.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out s) || s < 0f)
		{
			output.WriteLine("bad seconds: " + seconds);
			return;
		}
		EngineLoop.RunSeconds(s);
	}

	/// <summary>Each active, visible label as "path = text" (a line break shown as \n), then the paths of the active panels that
	/// are not transparent (the UI root's panel aside).</summary>
	static void Show(TextWriter output)
	{
		List<string> panels = new List<string>();
		foreach (Transform t in ActiveInHierarchyOrder())
		{
			UILabel label = t.GetComponent<UILabel>();
			if (label != null && label.enabled && label.finalAlpha > 0f)
				output.WriteLine(PathOf(t) + " = " + (label.text ?? "").Replace("\r", "").Replace("\n", "\\n"));
			UIPanel panel = t.GetComponent<UIPanel>();
			if (panel != null && panel.alpha > 0f && t.GetComponent<UIRoot>() == null)
				panels.Add(PathOf(t));
		}
		output.WriteLine("panels: " + string.Join(", ", panels));
	}

	/// <summary>The active objects, in hierarchy order, whose name (and their parents' names, for A/B/C) match.</summary>
	static List<GameObject> FindActive(string path)
	{
		List<GameObject> found = new List<GameObject>();
		string[] names = path.Split('/');
		foreach (Transform t in ActiveInHierarchyOrder())
		{
			Transform cur = t;
			int i = names.Length - 1;
			while (i >= 0 && cur != null && cur.name == names[i])
			{
				cur = cur.parent;
				i--;
			}
			if (i < 0) found.Add(t.gameObject);
		}
		return found;
	}

	/// <summary>Every active object, roots in creation order, each followed depth-first by its children.</summary>
	static List<Transform> ActiveInHierarchyOrder()
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			if (t.parent == null) AddActive(t, list);
		return list;
	}

	static void AddActive(Transform t, List<Transform> list)
	{
		if (!t.gameObject.activeSelf) return;
		list.Add(t);
		for (int i = 0; i < t.childCount; i++) AddActive(t.GetChild(i), list);
	}

	static string PathOf(Transform t)
	{
		string path = t.name;
		for (Transform p = t.parent; p != null; p = p.parent) path = p.name + "/" + path;
		return path;
	}
}
