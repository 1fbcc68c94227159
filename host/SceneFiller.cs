using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does what Unity's serialisation does for fields the scene leaves empty: strings become "", arrays
/// and lists empty, [Serializable] class fields get an instance. Reference fields of the game's
/// components (public or [SerializeField]) that are still null get a child object named after the
/// field carrying that component (or the item the screen table binds to the field, or the scene's
/// single instance of a game manager); textures (named after the field), clips and materials get
/// blank placeholders.
/// </summary>
public static class SceneFiller
{
	/// <summary>Per screen component: field name to the item object that field refers to.</summary>
	public static readonly Dictionary<Component, Dictionary<string, string>> Aliases = new Dictionary<Component, Dictionary<string, string>>();

	static readonly Dictionary<string, Type[]> ExtraComponents = new Dictionary<string, Type[]>
	{
		{ "PlayText", new[] { typeof(GUIText), typeof(SmartLocalization.LocalizedGUIText) } },
		{ "HeaderBG", new[] { typeof(GUITexture), typeof(MenuItemEntryAnim) } },
		{ "HeaderText", new[] { typeof(GUIText), typeof(MenuItemEntryAnim) } },
		{ "_SkipBtn", new[] { typeof(GUIText) } },
	};

	static Assembly game = typeof(MainGameManager).Assembly;
	static List<Component> sceneComponents;

	public static void Fill(List<GameObject> roots, List<GameObject> prefabs)
	{
		sceneComponents = new List<Component>();
		List<Component> all = new List<Component>();
		foreach (GameObject root in roots)
		{
			List<Component> found = new List<Component>();
			Collect(root.transform, found);
			all.AddRange(found);
			if (!prefabs.Contains(root))
				sceneComponents.AddRange(found);
		}
		foreach (Component c in all)
			if (c.GetType().Assembly == game)
				FillObject(c, c.GetType(), c.gameObject, c);
		Aliases.Clear();
	}

	static void Collect(Transform t, List<Component> into)
	{
		into.AddRange(t.GetComponents<Component>());
		for (int i = 0; i < t.childCount; i++)
			Collect(t.GetChild(i), into);
	}

	static bool Serialized(FieldInfo f)
	{
		if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.GetCustomAttribute<NonSerializedAttribute>() != null)
			return false;
		if (f.GetCustomAttribute<HideInInspector>() != null)
			return false;
		return f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
	}

	static void FillObject(object target, Type type, GameObject owner, Component component)
	{
		for (Type t = type; t != null && t.Assembly == game; t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!Serialized(f))
					continue;
				object value = f.GetValue(target);
				Type ft = f.FieldType;
				if (ft == typeof(string))
				{
					if (value == null)
						f.SetValue(target, "");
				}
				else if (ft.IsArray)
				{
					Array arr = (Array)value;
					if (arr == null || arr.Length == 0)
						f.SetValue(target, NewArray(ft.GetElementType(), f.Name, owner));
					else
						FillElements(arr, owner);
				}
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
				{
					if (value == null)
						f.SetValue(target, Activator.CreateInstance(ft));
					else
						foreach (object o in (IList)value)
							if (o != null && IsSerializableClass(o.GetType()))
								FillObject(o, o.GetType(), owner, null);
				}
				else if (IsSerializableClass(ft))
				{
					if (value == null)
					{
						value = Activator.CreateInstance(ft);
						f.SetValue(target, value);
					}
					FillObject(value, ft, owner, null);
				}
				else if (value == null || (value is UnityEngine.Object uo && uo == null))
				{
					object made = Make(ft, f.Name, owner, component);
					if (made != null)
						f.SetValue(target, made);
				}
			}
		}
	}

	static void FillElements(Array arr, GameObject owner)
	{
		for (int i = 0; i < arr.Length; i++)
		{
			object o = arr.GetValue(i);
			if (o != null && IsSerializableClass(o.GetType()))
				FillObject(o, o.GetType(), owner, null);
		}
	}

	static Array NewArray(Type element, string name, GameObject owner)
	{
		int n;
		if (!ScreenTable.ArrayLengths.TryGetValue(name, out n))
			n = IsAsset(element) ? 4 : 0;
		Array arr = Array.CreateInstance(element, n);
		for (int i = 0; i < n; i++)
			arr.SetValue(Make(element, name + i, owner, null), i);
		return arr;
	}

	static bool IsSerializableClass(Type t)
	{
		return t.IsClass && !typeof(UnityEngine.Object).IsAssignableFrom(t) && t.GetCustomAttribute<SerializableAttribute>() != null
			&& t != typeof(string) && !t.IsArray;
	}

	static bool IsAsset(Type t)
	{
		return typeof(Texture).IsAssignableFrom(t) || t == typeof(AudioClip) || t == typeof(Material) || t == typeof(PhysicMaterial);
	}

	/// <summary>The value for an empty reference field, or null to leave it empty.</summary>
	static object Make(Type ft, string name, GameObject owner, Component component)
	{
		if (typeof(Texture).IsAssignableFrom(ft))
			return new Texture2D { name = name };
		if (ft == typeof(AudioClip))
			return new AudioClip();
		if (ft == typeof(Material))
			return new Material();
		if (ft == typeof(PhysicMaterial))
			return new PhysicMaterial();
		if (ft == typeof(GUIStyle))
			return new GUIStyle();
		if (ft == typeof(Camera))
			return FindInScene(ft);
		bool gameType = ft.Assembly == game;
		if (typeof(ScreenManager).IsAssignableFrom(ft) || typeof(GUIItemsManager).IsAssignableFrom(ft))
			return null;
		if (gameType && typeof(MonoBehaviour).IsAssignableFrom(ft) && !typeof(GUIItem).IsAssignableFrom(ft))
			return FindInScene(ft);
		if (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft))
			return null;

		GameObject go = Child(owner, name, component);
		if (ft == typeof(GameObject))
		{
			Type[] extra;
			if (ExtraComponents.TryGetValue(name, out extra))
				foreach (Type x in extra)
					AddIfMissing(go, x);
			else if (name.IndexOf("Text", StringComparison.OrdinalIgnoreCase) >= 0 || name.StartsWith("AdsObject"))
				AddIfMissing(go, typeof(GUIText));
			else if (name.IndexOf("Btn", StringComparison.OrdinalIgnoreCase) >= 0 || name.IndexOf("Button", StringComparison.OrdinalIgnoreCase) >= 0)
				AddIfMissing(go, typeof(GUITexture));
			return go;
		}
		if (ft == typeof(Transform))
			return go.transform;
		if (typeof(GUIItem).IsAssignableFrom(ft) || ft == typeof(GUITexture))
			AddIfMissing(go, typeof(GUITexture));
		if (ft == typeof(GUIItemText))
			AddIfMissing(go, typeof(GUIText));
		return AddIfMissing(go, ft);
	}

	/// <summary>The descendant named after the field (or its bound item), else a new child of that name.</summary>
	static GameObject Child(GameObject owner, string name, Component component)
	{
		Dictionary<string, string> alias;
		string target = name;
		if (component != null && Aliases.TryGetValue(component, out alias) && alias.ContainsKey(name))
			target = alias[name];
		Transform found = FindDeep(owner.transform, target);
		if (found != null)
			return found.gameObject;
		GameObject go = new GameObject(name);
		go.transform.SetParent(owner.transform);
		return go;
	}

	static Transform FindDeep(Transform t, string name)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			if (c.name == name)
				return c;
			Transform d = FindDeep(c, name);
			if (d != null)
				return d;
		}
		return null;
	}

	static Component AddIfMissing(GameObject go, Type t)
	{
		Component c = go.GetComponent(t);
		if (c != null)
			return c;
		c = go.AddComponent(t);
		sceneComponents.Add(c);
		if (t.Assembly == game)
			FillObject(c, t, go, c);
		return c;
	}

	static object FindInScene(Type t)
	{
		foreach (Component c in sceneComponents)
			if (c != null && t.IsAssignableFrom(c.GetType()))
				return c;
		return null;
	}
}
