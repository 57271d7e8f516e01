using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scene as Unity would load it: one active object per scene class (singletons and the buttons
/// the player clicks), their serialized fields filled as the scene's inspector would. One generic
/// fill does most of it; the tables below hold only what it can't know.
/// </summary>
public static class Scene {
	static readonly Assembly game = typeof(GameManager).Assembly;
	static readonly Dictionary<Type, Component> singletons = new Dictionary<Type, Component>();
	static readonly HashSet<Type> onPrefabs = new HashSet<Type>();
	static GameObject prefabRoot;

	/// <summary>Awake order: the data loader first, then what other Awakes read.</summary>
	static readonly string[] first = { "XmlDataLoader", "ShareInternalDataManager", "LandController", "LocalData" };

	/// <summary>Array lengths the code's indexing implies ("Class.field").</summary>
	static readonly Dictionary<string, int> arrayLengths = new Dictionary<string, int> {
	};

	/// <summary>Components a prefab template carries (the code looks them up on its copies); "child:" puts the next ones on a child.</summary>
	static readonly Dictionary<string, string> prefabs = new Dictionary<string, string> {
	};

	/// <summary>Panel methods that buttons wired in the scene call: each gets a button named Class.Method.</summary>
	static readonly string[] wiredButtons = {
		"YesOrNoConfirmPanalManager: Ok Cancel Toggle",
		"DefaultComfirmPanalManager: Ok",
		"TutorialConfirmPanalManager: Ok",
		"CautionPanalManager: Out",
		"ExitConfirmPanalManager: Ok Cancel",
		"LanguageChangeConfirmPanalManager: Ok Cancel",
		"DiamondConfirmPanal: Ok Cancel",
		"FightConfirmPanalManager: Ok Cancel",
		"EventConfirmPanalManager: GiveOrRepair Ok Cancel",
		"ItemConfirmPanalManager: Delete Cancel",
		"LivingThingsPanalManager: Kill Delete Cancel",
		"JOMT_ItemConfirmPanalManager: Buy Cancel",
		"JOMT_ItemReconfirmPanal: Buy Cancel",
		"TradeItemConfirmPanalManager: Trade Cancel",
		"EquipmentUpgradePanalManager: Upgrade Out",
		"ToolMenuPopPanalManager: Ok",
		"AttributeInfoItem: ClickPlus ClickMinus",
		"ResetConfirmPanalManager: Ok Cancel",
		"ItemEatPanalManager: Use Delete Cancel",
		"ItemEquipPanalManager: Equip Delete Cancel Upgrade Repair",
		"ItemMaterialPanalManager: Delete Cancel",
		"MixedItemConfirmPanalManager: Make Cancel",
		"ConversationPanalManager: Skip",
		"PurchasePanalManager: Buy",
		"SettingPanalManager: ToggleSound ToggleAO ToggleMotionBlur ToggleColorGrading",
	};

	public static void Build() {
		prefabRoot = new GameObject("Prefabs");
		prefabRoot.SetActive(false);
		List<Type> types = game.GetTypes().Where(t => t.IsSubclassOf(typeof(MonoBehaviour)) && !t.IsAbstract && !t.IsGenericType).ToList();
		List<Type> scene = types.Where(IsSingleton).OrderBy(t => Array.IndexOf(first, t.Name) is int i && i >= 0 ? i : first.Length).ThenBy(t => t.Name).ToList();
		foreach (Type t in scene)
			singletons[t] = new GameObject(t.Name).AddComponent(t);
		foreach (Type t in scene)
			Fill(singletons[t], 0);
		// The buttons the player clicks that no panel or prefab holds get an object of their own.
		foreach (Type t in types.Where(t => !singletons.ContainsKey(t) && !onPrefabs.Contains(t) && IsButton(t)))
			if (UnityEngine.Object.FindObjectsOfType(t).Length == 0)
				Fill(new GameObject(t.Name).AddComponent(t), 0);
		foreach (string line in wiredButtons) {
			string[] parts = line.Split(':');
			foreach (MonoBehaviour owner in AllOf(game.GetType(parts[0])))
				foreach (string method in parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries))
					Wire(owner, method);
		}
		Wire((MonoBehaviour)singletons[typeof(SettingPanalManager)], "In", "SettingBtn", null);
	}

	static bool IsSingleton(Type t) {
		return t.GetField("instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy) != null;
	}

	static bool IsButton(Type t) {
		return t.IsSubclassOf(typeof(DefaultBtn)) || t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Any(m => m.Name == "OnClick" || m.Name == "OnPress");
	}

	/// <summary>Every component of that type in the scene, active or not (templates left out).</summary>
	static IEnumerable<MonoBehaviour> AllOf(Type t) {
		foreach (Component c in singletons.Values.ToList())
			foreach (MonoBehaviour m in c.GetComponentsInChildren<MonoBehaviour>(true).Where(t.IsInstanceOfType))
				yield return m;
	}

	static void Wire(MonoBehaviour owner, string method) {
		Wire(owner, method, owner.GetType().Name + "." + method, Container(owner));
	}

	static void Wire(MonoBehaviour owner, string method, string name, Transform parent) {
		GameObject btn = Child(name, parent);
		btn.AddComponent<BoxCollider>();
		btn.AddComponent<UIButton>().onClick.Add(new EventDelegate(owner, method));
	}

	/// <summary>Where a component's widgets go: a panel's under its objTargetPanal.</summary>
	static Transform Container(Component c) {
		if (c is DefaultPanal panal) {
			if (panal.objTargetPanal == null) {
				panal.objTargetPanal = Child("objTargetPanal", c.transform);
				panal.objTargetPanal.AddComponent<UIPanel>();
				panal.objTargetPanal.SetActive(false);
			}
			return panal.objTargetPanal.transform;
		}
		return c.transform;
	}

	static GameObject Child(string name, Transform parent) {
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		return go;
	}

	/// <summary>Fills the serialized fields of c as the scene's inspector would.</summary>
	static void Fill(Component c, int depth) {
		Transform parent = Container(c);
		for (Type t = c.GetType(); t != null && t.Assembly == game; t = t.BaseType) {
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector)) || f.IsInitOnly)
					continue;
				string key = t.Name + "." + f.Name;
				if (f.FieldType.IsArray) {
					Type e = f.FieldType.GetElementType();
					if (!IsSceneType(e) || !arrayLengths.TryGetValue(key, out int n))
						continue;
					Array arr = Array.CreateInstance(e, n);
					for (int i = 0; i < n; i++)
						arr.SetValue(Make(e, f.Name + i, key, parent, depth), i);
					f.SetValue(c, arr);
				} else if (IsSceneType(f.FieldType) && f.GetValue(c) as UnityEngine.Object == null) {
					f.SetValue(c, Make(f.FieldType, f.Name, key, parent, depth));
				}
			}
		}
	}

	static bool IsSceneType(Type t) {
		return typeof(UnityEngine.Object).IsAssignableFrom(t) && t != typeof(UnityEngine.Object);
	}

	/// <summary>One field's value: a singleton it names, a prefab template, a child object, or a blank asset.</summary>
	static object Make(Type type, string name, string key, Transform parent, int depth) {
		if (singletons.TryGetValue(type, out Component single))
			return single;
		if (type == typeof(GameObject) && name.StartsWith("pf"))
			return Template(name, key);
		if (type == typeof(GameObject))
			return Child(name, parent);
		if (type == typeof(Transform))
			return Child(name, parent).transform;
		if (typeof(Component).IsAssignableFrom(type)) {
			Type concrete = type.IsAbstract ? typeof(Component).Assembly.GetTypes().First(s => s.IsSubclassOf(type) && !s.IsAbstract) : type;
			Component comp = Child(name, parent).AddComponent(concrete);
			if (concrete.Assembly == game && depth < 4)
				Fill(comp, depth + 1);
			return comp;
		}
		UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type, true);
		asset.name = name;
		return asset;
	}

	/// <summary>A prefab: an inactive template (kept under an inactive root) carrying what its copies need.</summary>
	static GameObject Template(string name, string key) {
		GameObject go = Child(name, prefabRoot.transform);
		prefabs.TryGetValue(key.Contains("[") ? key : key, out string spec);
		GameObject target = go;
		foreach (string part in (spec ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			if (part == "child:") {
				target = Child(name + "Child", target.transform);
				continue;
			}
			Type t = game.GetType(part) ?? typeof(Component).Assembly.GetType("UnityEngine." + part) ?? typeof(UIWidget).Assembly.GetType(part);
			Component comp = target.AddComponent(t);
			onPrefabs.Add(t);
			if (t.Assembly == game)
				Fill(comp, 1);
		}
		return go;
	}
}
