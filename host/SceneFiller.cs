/*
 * Fill gathers every component under the given roots and keeps the non-prefab ones apart as the
 * pool that FindInScene searches. It then walks the serialised fields of each game-assembly
 * component and fills the empty ones by type. Make picks a placeholder, a scene lookup or a named
 * child for each such field, and AddIfMissing fills any game component it adds in turn, so filling
 * can recurse through new objects. Read scans the IL of the whole game assembly once and caches
 * the field tokens it finds loaded. Aliases must be set before Fill, which clears them when it
 * finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

/// <summary>
/// Does what Unity's serialisation does for fields the scene leaves empty: strings become "", arrays
/// and lists empty, [Serializable] class fields get an instance. Reference fields of the game's
/// components (public or [SerializeField]) that are still null get a child object named after the
/// field carrying that component (or the item the screen table binds to the field, or the scene's
/// single instance of a game manager); textures (named after the field), clips and materials get
/// blank placeholders. A field that no line of the game reads, or that the screen table leaves
/// empty on a screen, stays unassigned.
/// </summary>
public static class SceneFiller
{
	/// <summary>Per screen component: field name to the item object that field refers to.</summary>
	public static readonly Dictionary<Component, Dictionary<string, string>> Aliases = new Dictionary<Component, Dictionary<string, string>>();

	/// <summary>
	/// GameObject fields with these names get exactly these components, and the "Text"/"Btn" name
	/// rules in Make are skipped for them.
	/// </summary>
	static readonly Dictionary<string, Type[]> ExtraComponents = new Dictionary<string, Type[]>
	{
		{ "PlayText", new[] { typeof(GUIText), typeof(SmartLocalization.LocalizedGUIText) } },
		{ "HeaderBG", new[] { typeof(GUITexture), typeof(MenuItemEntryAnim) } },
		{ "HeaderText", new[] { typeof(GUIText), typeof(MenuItemEntryAnim) } },
		{ "_SkipBtn", new[] { typeof(GUIText) } },
	};

	/// <summary>
	/// Only types from this assembly have their fields filled; base classes outside it, such as
	/// MonoBehaviour, stop the walk.
	/// </summary>
	static Assembly game = typeof(MainGameManager).Assembly;
	/// <summary>
	/// This holds components from non-prefab roots plus every component AddIfMissing adds, so
	/// FindInScene never returns a prefab's component.
	/// </summary>
	static List<Component> sceneComponents;
	/// <summary>
	/// This stays null until the first Read call and then holds the metadata tokens of every game
	/// field that some IL loads.
	/// </summary>
	static HashSet<int> readFields;

	public static void Fill(List<GameObject> roots, List<GameObject> prefabs)
	{
		sceneComponents = new List<Component>();
		List<Component> all = new List<Component>();
		foreach (GameObject root in roots)
		{
			List<Component> found = new List<Component>();
			Collect(root.transform, found);
			all.AddRange(found);
			// Prefab roots still have their components filled but are kept out of the scene lookup
			// pool.
			if (!prefabs.Contains(root))
				sceneComponents.AddRange(found);
		}
		foreach (Component c in all)
			if (c.GetType().Assembly == game)
				FillObject(c, c.GetType(), c.gameObject, c);
		// Bindings apply to a single Fill call only.
		Aliases.Clear();
	}

	static void Collect(Transform t, List<Component> into)
	{
		into.AddRange(t.GetComponents<Component>());
		for (int i = 0; i < t.childCount; i++)
			Collect(t.GetChild(i), into);
	}

	/// <summary>
	/// A field counts as serialised unless it is static, readonly, const, [NonSerialized] or
	/// [HideInInspector]; it must also be public or carry [SerializeField].
	/// </summary>
	static bool Serialized(FieldInfo f)
	{
		if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.GetCustomAttribute<NonSerializedAttribute>() != null)
			return false;
		if (f.GetCustomAttribute<HideInInspector>() != null)
			return false;
		return f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
	}

	/// <summary>Whether some method of the game loads the field's value (ldfld or ldflda in its IL).</summary>
	static bool Read(FieldInfo f)
	{
		if (readFields == null)
		{
			readFields = new HashSet<int>();
			// This maps each opcode's Value to its OpCode so that raw IL bytes can be decoded.
			Dictionary<short, OpCode> codes = new Dictionary<short, OpCode>();
			foreach (FieldInfo c in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				OpCode op = (OpCode)c.GetValue(null);
				codes[op.Value] = op;
			}
			BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			foreach (Type t in game.GetTypes())
			{
				List<MethodBase> methods = new List<MethodBase>(t.GetMethods(all));
				methods.AddRange(t.GetConstructors(all));
				foreach (MethodBase m in methods)
				{
					// Methods without a body, such as abstract or extern ones, give an empty byte
					// array and are skipped.
					byte[] il = m.GetMethodBody() == null ? new byte[0] : m.GetMethodBody().GetILAsByteArray();
					for (int i = 0; i < il.Length;)
					{
						// Two-byte opcodes start with 0xFE; the second byte is combined into a
						// negative short such as 0xFE00|0x06, which matches OpCode.Value.
						OpCode op = codes[il[i] == 0xFE ? unchecked((short)(0xFE00 | il[i + 1])) : il[i]];
						// Size covers only the opcode bytes (1 or 2); the operand is skipped by
						// the switch below.
						i += op.Size;
						if (op == OpCodes.Ldfld || op == OpCodes.Ldflda)
						{
							// The operand is a 4-byte field token at i; the declaring type's
							// generic arguments let tokens inside generic types resolve.
							FieldInfo loaded = m.Module.ResolveField(BitConverter.ToInt32(il, i), t.IsGenericType ? t.GetGenericArguments() : null, null);
							// Only fields in the game's own module are recorded, because metadata
							// tokens are unique only within one module.
							if (loaded.Module == game.ManifestModule)
								readFields.Add(loaded.MetadataToken);
						}
						switch (op.OperandType)
						{
							case OperandType.InlineNone: break;
							case OperandType.ShortInlineBrTarget: case OperandType.ShortInlineI: case OperandType.ShortInlineVar: i += 1; break;
							case OperandType.InlineVar: i += 2; break;
							case OperandType.InlineI8: case OperandType.InlineR: i += 8; break;
							// A switch operand is a 4-byte count followed by 4 bytes per target,
							// so 3 targets skip 16 bytes.
							case OperandType.InlineSwitch: i += 4 + 4 * BitConverter.ToInt32(il, i); break;
							// The remaining operand kinds (tokens, InlineI, InlineBrTarget,
							// ShortInlineR) are all 4 bytes.
							default: i += 4; break;
						}
					}
				}
			}
		}
		return readFields.Contains(f.MetadataToken);
	}

	static void FillObject(object target, Type type, GameObject owner, Component component)
	{
		// DeclaredOnly plus the BaseType walk visits each inherited game field exactly once, on
		// the type that declares it.
		for (Type t = type; t != null && t.Assembly == game; t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				// An alias of "" means the screen table leaves this field empty on this screen.
				// Nested objects pass a null component, so aliases never apply to them.
				if (!Serialized(f) || !Read(f) || Alias(component, f.Name) == "")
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
					// A null or empty array is replaced with a new one; a non-empty array keeps
					// its elements and only has its nested serialisable elements filled.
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
					// A missing serialisable instance is created first and then filled
					// recursively, with no component, so aliases are not used.
					if (value == null)
					{
						value = Activator.CreateInstance(ft);
						f.SetValue(target, value);
					}
					FillObject(value, ft, owner, null);
				}
				else if (value == null || (value is UnityEngine.Object uo && uo == null))
				{
					// Make may return null, for example for screen managers or a missing scene
					// object, and the field then stays unassigned.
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
		// The length comes from the table by field name, else 4 for asset element types, else 0.
		// For example, "BallValue" gives four elements, made as BallValue0 to BallValue3.
		if (!ScreenTable.ArrayLengths.TryGetValue(name, out n))
			n = IsAsset(element) ? 4 : 0;
		Array arr = Array.CreateInstance(element, n);
		for (int i = 0; i < n; i++)
			arr.SetValue(Make(element, name + i, owner, null), i);
		return arr;
	}

	static bool IsSerializableClass(Type t)
	{
		// Only plain [Serializable] classes are recursed into; Unity objects, strings and arrays
		// are handled by the other branches.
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
		// Asset placeholders are checked first. Camera and game MonoBehaviours other than GUIItems
		// are looked up in the scene pool rather than created, and may be null.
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
		// Screen and item managers are never created here.
		if (typeof(ScreenManager).IsAssignableFrom(ft) || typeof(GUIItemsManager).IsAssignableFrom(ft))
			return null;
		if (gameType && typeof(MonoBehaviour).IsAssignableFrom(ft) && !typeof(GUIItem).IsAssignableFrom(ft))
			return FindInScene(ft);
		if (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft))
			return null;

		// Only GameObject and Component types reach this point; they get a child found by name or
		// newly made.
		GameObject go = Child(owner, name, component);
		if (ft == typeof(GameObject))
		{
			Type[] extra;
			// The rules match case-insensitively: a field named "HelpBtn" gets a GUITexture, and a
			// name containing "Text" gets a GUIText, which takes precedence.
			if (ExtraComponents.TryGetValue(name, out extra))
				foreach (Type x in extra)
					AddIfMissing(go, x);
			else if (name.IndexOf("Text", StringComparison.OrdinalIgnoreCase) >= 0)
				AddIfMissing(go, typeof(GUIText));
			else if (name.IndexOf("Btn", StringComparison.OrdinalIgnoreCase) >= 0 || name.IndexOf("Button", StringComparison.OrdinalIgnoreCase) >= 0)
				AddIfMissing(go, typeof(GUITexture));
			return go;
		}
		if (ft == typeof(Transform))
			return go.transform;
		// GUIItem components and GUIItemText also get the GUITexture or GUIText they are added
		// alongside.
		if (typeof(GUIItem).IsAssignableFrom(ft) || ft == typeof(GUITexture))
			AddIfMissing(go, typeof(GUITexture));
		if (ft == typeof(GUIItemText))
			AddIfMissing(go, typeof(GUIText));
		// If the child already had this component, the existing one is returned unchanged.
		return AddIfMissing(go, ft);
	}

	/// <summary>The item the screen table binds to a field of the screen component, "" for a field it leaves empty, else null.</summary>
	static string Alias(Component component, string field)
	{
		Dictionary<string, string> alias;
		// This returns null for a null component or an unbound field, and "" when the table names
		// the field with no item.
		if (component != null && Aliases.TryGetValue(component, out alias) && alias.ContainsKey(field))
			return alias[field];
		return null;
	}

	/// <summary>The descendant named after the field (or its bound item), else a new child of that name.</summary>
	static GameObject Child(GameObject owner, string name, Component component)
	{
		// A new child is named after the field, even when the search used a bound item name.
		string target = Alias(component, name) ?? name;
		Transform found = FindDeep(owner.transform, target);
		if (found != null)
			return found.gameObject;
		GameObject go = new GameObject(name);
		go.transform.SetParent(owner.transform);
		return go;
	}

	static Transform FindDeep(Transform t, string name)
	{
		// The search is depth-first and returns the first match; the owner itself is not a
		// candidate.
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
		// A new component joins the scene pool at once so that later lookups can find it. Game
		// components are filled straight away, which may add further children.
		sceneComponents.Add(c);
		if (t.Assembly == game)
			FillObject(c, t, go, c);
		return c;
	}

	static object FindInScene(Type t)
	{
		// This returns the first component of a matching type in collection order, skipping
		// destroyed ones, or null if there is none.
		foreach (Component c in sceneComponents)
			if (c != null && t.IsAssignableFrom(c.GetType()))
				return c;
		return null;
	}
}
