// Stands in for the Unity engine's assets, renderers, audio, the old GUI elements and UnityEngine.UI.Slider: they hold their values, nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width
		{
			get { return 0; }
		}

		public virtual int height
		{
			get { return 0; }
		}
	}

	/// <summary>
	/// A texture; one made by WWW holds the downloaded bytes and takes its size from a PNG or JPEG
	/// header. As in Unity, bytes that are no such image make an 8 x 8 placeholder picture.
	/// </summary>
	public class Texture2D : Texture
	{
		internal byte[] bytes;

		public override int width
		{
			get { return Size()[0]; }
		}

		public override int height
		{
			get { return Size()[1]; }
		}

		int[] Size()
		{
			byte[] b = bytes ?? new byte[0];
			// PNG: the signature, then the IHDR chunk with width and height as big-endian ints.
			if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
				return new[] { Int(b, 16, 4), Int(b, 20, 4) };
			// JPEG: the markers after SOI up to a start-of-frame, which holds height then width.
			if (b.Length >= 4 && b[0] == 0xFF && b[1] == 0xD8)
			{
				for (int i = 2; i + 9 < b.Length && b[i] == 0xFF; i += 2 + Int(b, i + 2, 2))
				{
					byte marker = b[i + 1];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
						return new[] { Int(b, i + 7, 2), Int(b, i + 5, 2) };
				}
			}
			return new[] { 8, 8 };
		}

		static int Int(byte[] b, int at, int count)
		{
			int value = 0;
			for (int i = 0; i < count; i++)
				value = (value << 8) | b[at + i];
			return value;
		}
	}

	/// <summary>Holds its main texture, texture offsets and colours by property name.</summary>
	public class Material : Object
	{
		public Texture mainTexture;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			offsets = new Dictionary<string, Vector2>(source.offsets);
			colors = new Dictionary<string, Color>(source.colors);
		}

		public void SetTextureOffset(string name, Vector2 offset)
		{
			offsets[name] = offset;
		}

		/// <summary>The offset last set under this name, zero when none was set.</summary>
		public Vector2 GetTextureOffset(string name)
		{
			Vector2 offset;
			return offsets.TryGetValue(name, out offset) ? offset : new Vector2(0f, 0f);
		}

		public void SetColor(string name, Color color)
		{
			colors[name] = color;
		}

		/// <summary>The colour last set under this name, white when none was set.</summary>
		public Color GetColor(string name)
		{
			Color c;
			return colors.TryGetValue(name, out c) ? c : Color.white;
		}
	}

	/// <summary>Whether it is drawn, and with which material.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		Material m_Material;
		[NonSerialized] bool ownMaterial;

		/// <summary>This renderer's own copy of its material (made on first use, as Unity does).</summary>
		public Material material
		{
			get
			{
				if (!ownMaterial)
				{
					m_Material = m_Material != null ? new Material(m_Material) : new Material();
					ownMaterial = true;
				}
				return m_Material;
			}
			set
			{
				m_Material = value;
				ownMaterial = true;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
	}

	/// <summary>3D text.</summary>
	public class TextMesh : Component
	{
		public string text = "";
	}

	/// <summary>A sound with no samples: only its name and length; placeholders made with new have length 0.</summary>
	public class AudioClip : Object
	{
		public float length { get; internal set; }

		/// <summary>A clip of lengthSamples frames at frequency frames a second, holding silence.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.length = (float)lengthSamples / frequency;
			return clip;
		}

		public bool isReadyToPlay
		{
			get { return true; }
		}
	}

	public enum FFTWindow
	{
		Rectangular,
		Triangle,
		Hamming,
		Hanning,
		Blackman,
		BlackmanHarris
	}

	/// <summary>
	/// Plays nothing, but keeps time: Play starts the clip from its beginning, and the source plays
	/// until the clip's length has passed (unless it loops), Pause stops it or another clip is set.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool loop;
		AudioClip m_Clip;
		[NonSerialized] bool playing;
		[NonSerialized] float startTime;

		public AudioClip clip
		{
			get { return m_Clip; }
			set
			{
				m_Clip = value;
				playing = false;
			}
		}

		public bool isPlaying
		{
			get { return playing && (loop || m_Clip == null || Time.time - startTime < m_Clip.length); }
		}

		public void Play()
		{
			playing = true;
			startTime = Time.time;
		}

		public void Pause()
		{
			playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}

		/// <summary>Silence: numSamples zeros.</summary>
		public float[] GetSpectrumData(int numSamples, int channel, FFTWindow window)
		{
			return new float[numSamples];
		}
	}

	/// <summary>A screen-space element placed by its transform's x and y as fractions of the screen.</summary>
	public class GUIElement : Behaviour
	{
		/// <summary>Whether the screen point lies in the element's pixel rectangle (its viewport position plus its inset).</summary>
		public bool HitTest(Vector3 screenPosition, Camera camera)
		{
			Rect inset = PixelInset;
			Vector3 p = transform.position;
			float x = p.x * Screen.width + inset.x;
			float y = p.y * Screen.height + inset.y;
			return screenPosition.x >= x && screenPosition.x <= x + inset.width && screenPosition.y >= y && screenPosition.y <= y + inset.height;
		}

		internal virtual Rect PixelInset
		{
			get { return new Rect(0f, 0f, 0f, 0f); }
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize;
		public Color color = Color.white;
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;

		internal override Rect PixelInset
		{
			get { return pixelInset; }
		}
	}

	/// <summary>Immediate-mode GUI settings; nothing is drawn.</summary>
	public static class GUI
	{
		public static int depth;
		public static Color color = Color.white;
	}

	public sealed class GUILayoutOption
	{
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options)
		{
		}
	}

	[Serializable]
	public class GUIStyle
	{
		public int fontSize;
	}
}

namespace UnityEngine.UI
{
	/// <summary>Only referenced as a field type.</summary>
	public class Slider : MonoBehaviour
	{
	}
}
