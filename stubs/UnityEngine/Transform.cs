// Stands in for the Unity engine's Transform: the parent/child hierarchy with local and world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Position, rotation and scale of an object relative to its parent.</summary>
	public class Transform : Component
	{
		internal Vector3 m_LocalPosition;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;
		Transform m_Parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value); }
		}

		internal Transform root
		{
			get { return m_Parent == null ? this : m_Parent.root; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>The direct child with this name (active or not), or null.</summary>
		public Transform Find(string name)
		{
			foreach (Transform child in children)
				if (child.name == name)
					return child;
			return null;
		}

		/// <summary>Moves under newParent keeping the world position, rotation and scale.</summary>
		public void SetParent(Transform newParent)
		{
			if (newParent == m_Parent)
				return;
			Vector3 p = position;
			Quaternion r = rotation;
			Vector3 s = lossyScaleInternal;
			bool wasActive = gameObject.activeInHierarchy;
			Attach(newParent);
			position = p;
			rotation = r;
			m_LocalScale = m_Parent == null ? s : Divide(s, m_Parent.lossyScaleInternal);
			if (wasActive != gameObject.activeInHierarchy)
				Engine.ActiveChanged(gameObject, !wasActive);
		}

		/// <summary>Links into the hierarchy without touching the local values.</summary>
		internal void Attach(Transform newParent)
		{
			if (m_Parent != null)
				m_Parent.children.Remove(this);
			m_Parent = newParent;
			if (newParent != null)
				newParent.children.Add(this);
		}

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_Parent.rotation * Vector3.Scale(m_Parent.lossyScaleInternal, m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : Divide(Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position), m_Parent.lossyScaleInternal); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		/// <summary>World scale (rotations ignored).</summary>
		internal Vector3 lossyScaleInternal
		{
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScaleInternal, m_LocalScale); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value, Vector3.up); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		/// <summary>Turns forward toward the point, keeping the world up.</summary>
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude > 1e-6f)
				rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		/// <summary>Rotates by Euler angles in degrees about the local axes.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			m_LocalRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = position + (relativeTo == Space.World ? translation : rotation * translation);
		}

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}
	}
}
