// Stands in for the SmartLocalization plugin's LanguageManager: cultures and texts come from Resources (Languages.txt, Language.<code>.txt).
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
	/// <summary>
	/// Raised after a language has been loaded.
	/// </summary>
	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguage);

	/// <summary>
	/// Singleton that creates itself on first access and loads en-US. Languages.txt lists the cultures,
	/// one "code=English name" a line; Language.&lt;code&gt;.txt holds "key=value" lines, where "\n" in a
	/// value stands for a newline.
	/// </summary>
	public class LanguageManager : MonoBehaviour
	{
		const string DefaultLanguage = "en-US";

		static LanguageManager instance;

		public ChangeLanguageEventHandler OnChangeLanguage;

		Dictionary<string, string> texts = new Dictionary<string, string>();

		public static LanguageManager Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject go = new GameObject("LanguageManager");
					instance = go.AddComponent<LanguageManager>();
					DontDestroyOnLoad(go);
					instance.Load(DefaultLanguage);
				}
				return instance;
			}
		}

		public static bool HasInstance
		{
			get { return instance != null; }
		}

		/// <summary>
		/// Code of the loaded culture, e.g. "fa-IR".
		/// </summary>
		public string LoadedLanguage { get; private set; }

		/// <summary>
		/// The text for key in the loaded language, or null when the language has no such key.
		/// </summary>
		public string GetTextValue(string key)
		{
			string value;
			return texts.TryGetValue(key, out value) ? value : null;
		}

		public List<SmartCultureInfo> GetSupportedLanguages()
		{
			List<SmartCultureInfo> cultures = new List<SmartCultureInfo>();
			foreach (KeyValuePair<string, string> line in ReadPairs("Languages"))
			{
				cultures.Add(new SmartCultureInfo(line.Key, line.Value));
			}
			return cultures;
		}

		public void ChangeLanguage(SmartCultureInfo cultureInfo)
		{
			Load(cultureInfo.languageCode);
			if (OnChangeLanguage != null)
			{
				OnChangeLanguage(this);
			}
		}

		void Load(string languageCode)
		{
			Dictionary<string, string> loaded = new Dictionary<string, string>();
			foreach (KeyValuePair<string, string> line in ReadPairs("Language." + languageCode))
			{
				loaded[line.Key] = line.Value.Replace("\\n", "\n");
			}
			texts = loaded;
			LoadedLanguage = languageCode;
		}

		static List<KeyValuePair<string, string>> ReadPairs(string resourceName)
		{
			List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
			TextAsset asset = (TextAsset)Resources.Load(resourceName, typeof(TextAsset));
			if (asset == null)
			{
				Debug.Log("SmartLocalization: missing resource " + resourceName);
				return pairs;
			}
			foreach (string rawLine in asset.text.Split('\n'))
			{
				string line = rawLine.TrimEnd('\r');
				int split = line.IndexOf('=');
				if (split > 0)
				{
					pairs.Add(new KeyValuePair<string, string>(line.Substring(0, split), line.Substring(split + 1)));
				}
			}
			return pairs;
		}
	}
}
