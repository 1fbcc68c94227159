// Stands in for the Unity engine's object model: Object, Component, Behaviour, GameObject and the attributes scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Marks a private field that Unity serialises (and Instantiate copies).</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	/// <summary>Hides a field from the inspector; no effect here.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	/// <summary>AddComponent first adds the named components when the object lacks them.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2)
		{
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
		{
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
			m_Type2 = requiredComponent3;
		}
	}

	/// <summary>
	/// Base of everything the engine owns. A destroyed object compares equal to null and converts to false.
	/// </summary>
	public class Object
	{
		string m_Name = "";
		internal bool destroyed;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName()
		{
			return m_Name;
		}

		internal virtual void SetName(string value)
		{
			m_Name = value;
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
				return false;
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		/// <summary>Copies original (a GameObject or a component with its whole object) at its own place; the copy's root is "name(Clone)".</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, true, position, rotation);
		}

		/// <summary>Destroyed at the end of the frame (a GameObject with its children).</summary>
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			Engine.QueueDestroy(obj, t);
		}

		/// <summary>The object's root survives SceneManager.LoadScene.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component)
				go = ((Component)target).gameObject;
			if (go != null)
				go.transform.root.gameObject.keepOnLoad = true;
		}
	}

	/// <summary>Something attached to a GameObject.</summary>
	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool awoken;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.transform; }
		}

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		internal override string GetName()
		{
			return m_GameObject.name;
		}

		internal override void SetName(string value)
		{
			m_GameObject.name = value;
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return m_GameObject.GetComponents<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_GameObject.GetComponentsInChildren<T>();
		}
	}

	/// <summary>A component that can be switched on and off; OnEnable/OnDisable follow the switch.</summary>
	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		internal bool enableCalled;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	/// <summary>An object in the scene: a Transform plus components.</summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool prefabMark;
		internal bool keepOnLoad;
		readonly Transform m_Transform;

		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			components.Add(m_Transform);
			Engine.Register(this);
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get { return m_ActiveSelf && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Neither destroyed nor part of a prefab.</summary>
		internal bool IsLive
		{
			get
			{
				if (destroyed)
					return false;
				for (Transform t = m_Transform; t != null; t = t.parent)
					if (t.gameObject.prefabMark)
						return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
				return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			if (was != activeInHierarchy)
				Engine.ActiveChanged(this, !was);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T)
					found.Add((T)(object)c);
			return found.ToArray();
		}

		/// <summary>Components of this object and its descendants, skipping inactive objects.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components)
				if (c is T)
					found.Add((T)(object)c);
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, found);
		}

		/// <summary>Adds the component (and those its [RequireComponent] names); on a live active object Awake runs at once.</summary>
		public T AddComponent<T>() where T : Component
		{
			return (T)Engine.AddComponent(this, typeof(T), true);
		}

		public Component AddComponent(Type componentType)
		{
			return Engine.AddComponent(this, componentType, true);
		}

		/// <summary>
		/// The newest live, active object with this name, or null: while one screen leaves and the next
		/// comes in, a name both use finds the screen just loaded.
		/// </summary>
		public static GameObject Find(string name)
		{
			GameObject found = null;
			foreach (GameObject go in Engine.SceneObjects)
				if (go.name == name && go.activeInHierarchy)
					found = go;
			return found;
		}
	}
}
