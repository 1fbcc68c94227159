using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's part: registers and loads the scenes, runs frames of 1/30 s and carries out the
/// player's commands (click, swipe, key, wait, app pause/resume, show). Used by the start program
/// and by the tests alike.
/// </summary>
public class GameHost
{
	/// <summary>Where the host's own lines go ("[screen] ..."); the console by default.</summary>
	public Action<string> Print = Console.WriteLine;

	readonly HashSet<GameObject> seenScreens = new HashSet<GameObject>();

	/// <summary>Between app pause and app resume: a phone gives a paused app no frames.</summary>
	bool appPaused;

	public bool Quit { get { return Engine.QuitRequested; } }

	public static GameHost Start(string build, string prefsPath, int seed, string resourcesPath = null)
	{
		GameHost host = new GameHost();
		GameScene.Build = (eEXTERNAL_Build_Type)Enum.Parse(typeof(eEXTERNAL_Build_Type), build ?? "Free", true);
		Engine.Reset();
		ForgetStatics();
		Engine.PrefsPath = prefsPath;
		Engine.ResourcesPath = resourcesPath ?? FindResources();
		Engine.Seed(seed);
		GameScene.Register();
		Engine.LoadScene(0);
		return host;
	}

	/// <summary>
	/// What a new run of the player gives Unity's scripts: the game's static fields (singletons, events,
	/// lists) hold nothing from an earlier start in this process.
	/// </summary>
	static void ForgetStatics()
	{
		foreach (Type t in typeof(MainGameManager).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (f.IsLiteral || f.IsInitOnly || f.FieldType.IsValueType || t.ContainsGenericParameters)
					continue;
				IList list = f.GetValue(null) as IList;
				if (list != null && !f.FieldType.IsArray)
					list.Clear();
				else
					f.SetValue(null, null);
			}
	}

	/// <summary>The repo's 001_MonetizationHelper/Resources, found by walking up from the program's folder.</summary>
	static string FindResources()
	{
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
		{
			string p = Path.Combine(d.FullName, "001_MonetizationHelper", "Resources");
			if (Directory.Exists(p))
				return p;
		}
		throw new DirectoryNotFoundException("001_MonetizationHelper/Resources not found above " + AppContext.BaseDirectory);
	}

	/// <summary>One frame (none while the app is paused), then reports the screens that appeared.</summary>
	public void Step()
	{
		if (Quit || appPaused)
			return;
		Engine.Step();
		foreach (GameObject go in Engine.SceneObjects)
			if (go.GetComponent<GUIItemsManager>() != null && seenScreens.Add(go))
				Print("[screen] " + go.name);
	}

	public void Wait(float seconds)
	{
		int frames = Math.Max(1, (int)Math.Round(seconds / Engine.FrameStep));
		for (int i = 0; i < frames && !Quit; i++)
			Step();
	}

	/// <summary>Clicks the active GUI item named name on the newest screen that has one; false when none.</summary>
	public bool Click(string name)
	{
		GameObject item = FindItem(name);
		if (item == null)
			return false;
		Engine.Click(item);
		Step();
		return true;
	}

	public GameObject FindItem(string name)
	{
		List<GameObject> screens = Screens();
		for (int i = screens.Count - 1; i >= 0; i--)
		{
			GameObject found = FindActive(screens[i].transform, name);
			if (found != null)
				return found;
		}
		return null;
	}

	static GameObject FindActive(Transform t, string name)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			if (!c.gameObject.activeInHierarchy)
				continue;
			if (c.name == name && c.GetComponent<GUIItem>() != null)
				return c.gameObject;
			GameObject d = FindActive(c, name);
			if (d != null)
				return d;
		}
		return null;
	}

	/// <summary>Mouse down at (x1, y1) for a frame, moves to (x2, y2) over seconds, then releases.</summary>
	public void Swipe(float x1, float y1, float x2, float y2, float seconds = 0.2f)
	{
		Engine.SetMouse(new Vector3(x1, y1, 0f), true);
		Step();
		int frames = Math.Max(1, (int)Math.Round(seconds / Engine.FrameStep));
		for (int i = 1; i <= frames; i++)
		{
			float k = (float)i / frames;
			Engine.SetMouse(new Vector3(x1 + (x2 - x1) * k, y1 + (y2 - y1) * k, 0f), true);
			Step();
		}
		Engine.SetMouse(new Vector3(x2, y2, 0f), false);
		Step();
	}

	public void Key(string name)
	{
		Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), name, true));
		Step();
	}

	public void AppPause(bool paused)
	{
		Engine.SendApplicationPause(paused);
		appPaused = paused;
		Step();
	}

	/// <summary>The open screens (objects with a GUIItemsManager), oldest first.</summary>
	public List<GameObject> Screens()
	{
		List<GameObject> list = new List<GameObject>();
		foreach (GameObject go in Engine.SceneObjects)
			if (go.activeInHierarchy && go.GetComponent<GUIItemsManager>() != null)
				list.Add(go);
		return list;
	}

	/// <summary>Each open screen with its buttons and visible texts, then the texts in the court the camera sees (HUD) and where the balls are on screen.</summary>
	public List<string> Show()
	{
		List<string> lines = new List<string>();
		List<GameObject> screens = Screens();
		foreach (GameObject screen in screens)
		{
			lines.Add(screen.name);
			List<string> items = new List<string>();
			Walk(screen.transform, t =>
			{
				GUIItemButton item = t.GetComponent<GUIItemButton>();
				if (item != null && item.enabled)
					items.Add(t.name);
			});
			if (items.Count > 0)
				lines.Add("  items: " + string.Join(", ", items));
			// The picture a button shows, where the game has put a named one on it.
			List<string> textures = new List<string>();
			Walk(screen.transform, t =>
			{
				GUITexture picture = t.GetComponent<GUITexture>();
				if (picture != null && t.GetComponent<GUIItemButton>() != null && picture.texture != null && picture.texture.name != "")
					textures.Add(t.name + "=" + picture.texture.name);
			});
			if (textures.Count > 0)
				lines.Add("  textures: " + string.Join(", ", textures));
			Walk(screen.transform, t =>
			{
				GUIText text = t.GetComponent<GUIText>();
				if (text != null && !string.IsNullOrEmpty(text.text))
					lines.Add("  " + t.name + ": " + text.text);
				TextMesh mesh = t.GetComponent<TextMesh>();
				if (mesh != null && !string.IsNullOrEmpty(mesh.text))
					lines.Add("  " + t.name + ": " + mesh.text);
			});
		}
		lines.Add("HUD");
		foreach (GameObject go in Engine.SceneObjects)
		{
			TextMesh mesh = go.GetComponent<TextMesh>();
			if (mesh != null && go.activeInHierarchy && !string.IsNullOrEmpty(mesh.text) && !UnderScreen(go, screens) && InView(go))
				lines.Add("  " + go.name + ": " + mesh.text);
			// GUI texts outside the screens: the leaderboard's rows, the score popups.
			GUIText text = go.GetComponent<GUIText>();
			if (text != null && go.activeInHierarchy && !string.IsNullOrEmpty(text.text) && !UnderScreen(go, screens))
				lines.Add("  " + go.name + ": " + text.text);
		}
		// Where the player sees the balls, in the pixels a swipe takes.
		List<string> balls = new List<string>();
		foreach (GameObject go in Engine.SceneObjects)
			if (go.tag == "Ball" && InView(go))
			{
				Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
				balls.Add(Math.Round(p.x) + " " + Math.Round(p.y));
			}
		if (balls.Count > 0)
			lines.Add("  balls at: " + string.Join(", ", balls));
		// What the player hears: the sources whose clip has a name (the music player's tracks).
		foreach (GameObject go in Engine.SceneObjects)
		{
			AudioSource source = go.GetComponent<AudioSource>();
			if (source != null && source.clip != null && source.clip.name != "")
				lines.Add("  " + go.name + " clip: " + source.clip.name);
		}
		return lines;
	}

	/// <summary>In front of the main camera and inside its view.</summary>
	static bool InView(GameObject go)
	{
		if (Camera.main == null)
			return false;
		Vector3 v = Camera.main.WorldToViewportPoint(go.transform.position);
		return v.z > 0f && v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f;
	}

	static bool UnderScreen(GameObject go, List<GameObject> screens)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
			if (screens.Contains(t.gameObject))
				return true;
		return false;
	}

	/// <summary>Visits the active descendants of t, not descending into nested screens.</summary>
	static void Walk(Transform t, Action<Transform> visit)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			if (!c.gameObject.activeInHierarchy || c.GetComponent<GUIItemsManager>() != null)
				continue;
			visit(c);
			Walk(c, visit);
		}
	}
}
