// Stands in for the Unity engine's Camera (perspective projection) and Screen.
using System;

namespace UnityEngine
{
	/// <summary>Size of the simulated phone screen in pixels (portrait).</summary>
	public static class Screen
	{
		public static int width { get; internal set; } = 640;
		public static int height { get; internal set; } = 960;
	}

	/// <summary>
	/// Perspective camera looking along its transform's forward, with a vertical field of view in degrees over the
	/// whole screen. Screen points are pixels from the bottom left; their z is the distance along forward.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;

		/// <summary>The first enabled live camera whose object is tagged MainCamera, or null.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.LiveComponents<Camera>())
					if (c.enabled && c.gameObject.tag == "MainCamera")
						return c;
				return null;
			}
		}

		float TanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float th = TanHalf;
			if (Math.Abs(p.z) < 1e-6f)
				p.z = 1e-6f;
			return new Vector3(0.5f + 0.5f * p.x / (p.z * th * Aspect), 0.5f + 0.5f * p.y / (p.z * th), p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float th = TanHalf;
			float x = (position.x / Screen.width - 0.5f) * 2f * position.z * th * Aspect;
			float y = (position.y / Screen.height - 0.5f) * 2f * position.z * th;
			return transform.position + transform.rotation * new Vector3(x, y, position.z);
		}

		/// <summary>Ray from the near plane through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(origin, origin - transform.position);
		}
	}
}
