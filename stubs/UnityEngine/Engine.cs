// Stands in for the Unity engine's player loop: scenes, the frame (Start, Update, Invoke, coroutines, physics, destroy), Instantiate and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives the stand-in engine: the start registers and loads scenes, steps frames and feeds input.
	/// </summary>
	public static class Engine
	{
		public static float FrameStep = 1f / 30f;
		public static bool QuitRequested;
		public static string PrefsPath;
		public static string ResourcesPath;

		struct Timed
		{
			public Object target;
			public string method;
			public double due;
		}

		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> pending = new List<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Timed> invokes = new List<Timed>();
		static readonly List<Timed> destroys = new List<Timed>();
		static readonly List<GameObject> clicks = new List<GameObject>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool building;
		static bool inFrame;
		static int pendingScene = -1;
		internal static int frame;
		internal static double time;
		const double Epsilon = 1e-5;

		public static void RegisterScene(int index, Action build)
		{
			scenes[index] = build;
		}

		/// <summary>Destroys every object not kept with DontDestroyOnLoad and builds the scene; inside a frame this happens at its end.</summary>
		public static void LoadScene(int index)
		{
			if (inFrame)
				pendingScene = index;
			else
				LoadSceneNow(index);
		}

		static void LoadSceneNow(int index)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
					DestroyNow(go);
			PlayerPrefs.Forget();
			building = true;
			pending.Clear();
			try
			{
				scenes[index]();
			}
			finally
			{
				building = false;
			}
			List<Component> added = new List<Component>(pending);
			pending.Clear();
			foreach (Component c in added)
				Wake(c);
		}

		/// <summary>Destroys every object, kept ones and prefabs too, and drops what was scheduled, so a new start begins clean.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null)
					DestroyNow(go);
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			clicks.Clear();
			pendingScene = -1;
			QuitRequested = false;
		}

		public static void MarkPrefab(GameObject go)
		{
			go.prefabMark = true;
		}

		/// <summary>Live objects (not prefab, not destroyed) in creation order.</summary>
		public static IEnumerable<GameObject> SceneObjects
		{
			get
			{
				List<GameObject> live = new List<GameObject>();
				foreach (GameObject go in objects)
					if (go.IsLive)
						live.Add(go);
				return live;
			}
		}

		public static void Seed(int seed)
		{
			Random.InitState(seed);
		}

		public static void SetMouse(Vector3 screenPos, bool down)
		{
			Input.SetMouse(screenPos, down);
		}

		public static void PressKey(KeyCode key)
		{
			Input.PressKey(key);
		}

		/// <summary>
		/// A click on an object: in the next frame, after Start and before Update (where Unity handles
		/// input events), its scripts get OnMouseDown, OnMouseUp and OnMouseUpAsButton if it is still
		/// active and live.
		/// </summary>
		public static void Click(GameObject go)
		{
			clicks.Add(go);
		}

		static void RunClicks()
		{
			foreach (GameObject go in clicks.ToArray())
			{
				if (go == null || !go.IsLive || !go.activeInHierarchy)
					continue;
				SendMessageTo(go, "OnMouseDown", null);
				SendMessageTo(go, "OnMouseUp", null);
				SendMessageTo(go, "OnMouseUpAsButton", null);
			}
			clicks.Clear();
		}

		public static void SendApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in LiveComponents<MonoBehaviour>())
				Message(mb, "OnApplicationPause", paused);
		}

		/// <summary>One frame: time, Start, clicks, Update, Invoke, coroutines, physics, destroy queue, a pending scene load.</summary>
		public static void Step()
		{
			frame++;
			time += FrameStep;
			Time.deltaTime = FrameStep;
			Input.BeginFrame();
			inFrame = true;
			try
			{
				List<MonoBehaviour> scripts = new List<MonoBehaviour>(LiveComponents<MonoBehaviour>());
				foreach (MonoBehaviour mb in scripts)
				{
					if (!mb.started && Runs(mb))
					{
						mb.started = true;
						IEnumerator routine = Message(mb, "Start", null) as IEnumerator;
						if (routine != null)
							StartCoroutine(mb, routine, null);
					}
				}
				RunClicks();
				foreach (MonoBehaviour mb in scripts)
					if (mb.started && Runs(mb))
						Message(mb, "Update", null);
				RunInvokes();
				RunCoroutines();
				Physics.Simulate(Time.deltaTime);
				RunDestroys();
			}
			finally
			{
				inFrame = false;
				Input.EndFrame();
			}
			if (pendingScene >= 0)
			{
				int index = pendingScene;
				pendingScene = -1;
				LoadSceneNow(index);
			}
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		// ---- objects and components ----

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		/// <summary>Components of live, active objects, in creation order.</summary>
		internal static IEnumerable<T> LiveComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in objects)
			{
				if (!go.IsLive || !go.activeInHierarchy)
					continue;
				foreach (Component c in go.components)
					if (c is T && !c.destroyed)
						found.Add((T)c);
			}
			return found;
		}

		internal static Component AddComponent(GameObject go, Type type, bool wake)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (t != null && go.GetComponent(t) == null)
						AddComponent(go, t, wake);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.components.Add(c);
			if (wake)
				Woken(c);
			return c;
		}

		/// <summary>A new component: while a scene builds it waits for the end of the build, otherwise it wakes now.</summary>
		static void Woken(Component c)
		{
			if (building)
				pending.Add(c);
			else
				Wake(c);
		}

		/// <summary>Awake (once) and OnEnable for a component on a live, active object.</summary>
		static void Wake(Component c)
		{
			if (c.destroyed || !c.gameObject.IsLive || !c.gameObject.activeInHierarchy)
				return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (!c.awoken)
			{
				c.awoken = true;
				if (mb != null)
					Message(mb, "Awake", null);
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.enabled && !b.enableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				b.enableCalled = true;
				if (mb != null)
					Message(mb, "OnEnable", null);
			}
		}

		static void Disable(Behaviour b)
		{
			if (!b.enableCalled)
				return;
			b.enableCalled = false;
			if (b is MonoBehaviour)
				Message((MonoBehaviour)b, "OnDisable", null);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (building || !b.awoken || !b.gameObject.IsLive || !b.gameObject.activeInHierarchy)
				return;
			if (b.enabled)
				Wake(b);
			else
				Disable(b);
		}

		/// <summary>The object became active or inactive in the hierarchy: wake or disable its subtree, stop coroutines when it goes off.</summary>
		internal static void ActiveChanged(GameObject go, bool active)
		{
			if (building || !go.IsLive)
				return;
			List<Component> affected = new List<Component>();
			CollectActive(go, affected);
			foreach (Component c in affected)
			{
				if (active)
				{
					Wake(c);
				}
				else if (c is Behaviour)
				{
					Disable((Behaviour)c);
					foreach (Coroutine co in coroutines)
						if (co.owner == c)
							co.done = true;
				}
			}
		}

		/// <summary>Components of go and of its descendants whose own active flags are on.</summary>
		static void CollectActive(GameObject go, List<Component> into)
		{
			into.AddRange(go.components);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					CollectActive(child.gameObject, into);
		}

		static void Subtree(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.transform.children)
				Subtree(child.gameObject, into);
		}

		// ---- Instantiate ----

		/// <summary>Copies the hierarchy of original; fields are copied the way Unity serialises them.</summary>
		internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (srcRoot == null)
				throw new NotSupportedException("The stand-in copies GameObjects and components only.");
			List<GameObject> sources = new List<GameObject>();
			Subtree(srcRoot, sources);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> created = new List<Component>();
			foreach (GameObject src in sources)
			{
				GameObject copy = new GameObject(src.name);
				copy.tag = src.tag;
				copy.layer = src.layer;
				copy.m_ActiveSelf = src.m_ActiveSelf;
				map[src] = copy;
				map[src.transform] = copy.transform;
				Transform t = copy.transform;
				t.m_LocalPosition = src.transform.m_LocalPosition;
				t.m_LocalRotation = src.transform.m_LocalRotation;
				t.m_LocalScale = src.transform.m_LocalScale;
				if (src != srcRoot)
					t.Attach((Transform)map[src.transform.parent]);
				created.Add(t);
				foreach (Component c in src.components)
				{
					if (c is Transform || c.destroyed)
						continue;
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.m_GameObject = copy;
					copy.components.Add(n);
					map[c] = n;
					created.Add(n);
				}
			}
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			GameObject root = (GameObject)map[srcRoot];
			root.name = srcRoot.name + "(Clone)";
			root.transform.position = place ? position : srcRoot.transform.position;
			root.transform.rotation = place ? rotation : srcRoot.transform.rotation;
			foreach (Component c in created)
				Woken(c);
			return map[original];
		}

		/// <summary>
		/// Game scripts: public and [SerializeField] fields (not [NonSerialized]). The stand-in's own components: every field
		/// except [NonSerialized]. The engine's bookkeeping in Component/Behaviour/MonoBehaviour is not copied; enabled is.
		/// </summary>
		static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour)
				((Behaviour)dst).m_Enabled = ((Behaviour)src).m_Enabled;
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool standIn = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (standIn ? f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly : !Serialized(f))
						continue;
					object value;
					if (TryCopy(f.GetValue(src), map, 0, out value))
						f.SetValue(dst, value);
				}
			}
		}

		static bool Serialized(FieldInfo f)
		{
			return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		/// <summary>References into the copied hierarchy point at the copies; arrays, lists and [Serializable] classes are copied; false for what Unity does not serialise.</summary>
		static bool TryCopy(object value, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = value;
			if (value == null)
				return true;
			Type t = value.GetType();
			if (value is Object)
			{
				Object mapped;
				if (map.TryGetValue((Object)value, out mapped))
					result = mapped;
				return true;
			}
			if (t.IsValueType || value is string)
				return true;
			if (depth > 10)
				return false;
			if (value is Array)
			{
				Array a = (Array)value;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					if (!TryCopy(a.GetValue(i), map, depth + 1, out e))
						return false;
					copy.SetValue(e, i);
				}
				result = copy;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
				{
					object e;
					if (!TryCopy(item, map, depth + 1, out e))
						return false;
					copy.Add(e);
				}
				result = copy;
				return true;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t))
			{
				object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true)
					: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
				{
					foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!Serialized(f))
							continue;
						object v;
						if (TryCopy(f.GetValue(value), map, depth + 1, out v))
							f.SetValue(copy, v);
					}
				}
				result = copy;
				return true;
			}
			return false;
		}

		// ---- destroy ----

		internal static void QueueDestroy(Object obj, float delay)
		{
			destroys.Add(new Timed { target = obj, due = time + delay });
		}

		static void RunDestroys()
		{
			foreach (Timed d in destroys.ToArray())
			{
				if (d.due > time + Epsilon)
					continue;
				destroys.Remove(d);
				DestroyNow(d.target);
			}
		}

		/// <summary>OnDisable and OnDestroy (for woken scripts), then the object and its children are gone.</summary>
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			List<Component> comps = new List<Component>();
			List<GameObject> gos = new List<GameObject>();
			if (obj is GameObject)
			{
				Subtree((GameObject)obj, gos);
				foreach (GameObject go in gos)
					comps.AddRange(go.components);
			}
			else if (obj is Component && !(obj is Transform))
			{
				comps.Add((Component)obj);
			}
			else
			{
				obj.destroyed = true;
				return;
			}
			foreach (Component c in comps)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (c is Behaviour)
					Disable((Behaviour)c);
				if (mb != null && mb.awoken)
					Message(mb, "OnDestroy", null);
			}
			foreach (Component c in comps)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			foreach (GameObject go in gos)
			{
				go.destroyed = true;
				objects.Remove(go);
			}
			if (obj is GameObject)
				((GameObject)obj).transform.Attach(null);
		}

		// ---- Invoke ----

		internal static void Invoke(MonoBehaviour mb, string method, float delay)
		{
			if (FindMethod(mb.GetType(), method, 0) == null)
			{
				Console.WriteLine("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
				return;
			}
			invokes.Add(new Timed { target = mb, method = method, due = time + delay });
		}

		static void RunInvokes()
		{
			foreach (Timed inv in invokes.ToArray())
			{
				if (inv.due > time + Epsilon)
					continue;
				invokes.Remove(inv);
				MonoBehaviour mb = (MonoBehaviour)inv.target;
				if (!mb.destroyed)
					Message(mb, inv.method, null);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (!mb.gameObject.activeInHierarchy)
			{
				Console.WriteLine("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = mb, methodName = name };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb, string name)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == mb && co.methodName == name)
					co.done = true;
		}

		/// <summary>Runs the coroutine to its next yield and notes what it waits for.</summary>
		static void Advance(Coroutine co)
		{
			co.waitFor = null;
			co.resumeTime = 0;
			co.resumeFrame = frame + 1;
			while (!co.done)
			{
				if (co.stack.Count == 0)
				{
					co.done = true;
					return;
				}
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Console.WriteLine(e.ToString());
					co.done = true;
					return;
				}
				if (!more)
				{
					co.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					co.stack.Push((IEnumerator)y);
					continue;
				}
				if (y is Coroutine)
				{
					if (((Coroutine)y).done)
						continue;
					co.waitFor = (Coroutine)y;
				}
				else if (y is WaitForSeconds)
				{
					co.resumeTime = time + ((WaitForSeconds)y).seconds;
				}
				return;
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed)
				{
					co.done = true;
					coroutines.Remove(co);
					continue;
				}
				if (co.resumeFrame > frame || co.resumeTime > time + Epsilon || (co.waitFor != null && !co.waitFor.done))
					continue;
				Advance(co);
				if (co.done)
					coroutines.Remove(co);
			}
		}

		// ---- messages ----

		/// <summary>Calls the method on every script of go that has it, enabled or not.</summary>
		internal static void SendMessageTo(GameObject go, string method, object arg)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					Message((MonoBehaviour)c, method, arg);
		}

		/// <summary>Calls the named method (any access, any class of the script's hierarchy) with no argument or with arg; returns its result.</summary>
		static object Message(MonoBehaviour mb, string method, object arg)
		{
			MethodInfo m = FindMethod(mb.GetType(), method, arg == null ? 0 : 1);
			if (m == null)
				return null;
			return Call(mb, m, m.GetParameters().Length == 0 ? null : new object[] { arg });
		}

		/// <summary>The most derived method of that name taking no argument or (when args is 1) one argument.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			(Type, string, int) key = (type, name, args);
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name == name && !m.IsGenericMethodDefinition && (n == 0 || n == args))
					{
						found = m;
						if (n == args)
							break;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Invokes a script method; an exception is printed in full and the frame goes on.</summary>
		internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException.ToString());
			}
			catch (ArgumentException e)
			{
				Console.WriteLine(e.ToString());
			}
			return null;
		}
	}
}
