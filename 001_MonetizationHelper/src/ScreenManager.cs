using UnityEngine;
using System.Collections;

/// <summary>
/// Shows one screen at a time from its screen prefabs, each named by its screen name. LoadScreen
/// lets the current screen exit and puts a copy of the named prefab ("name(Clone)") under this
/// object; a screen replaced in the frame it was loaded never starts. defaultScreen is loaded in
/// Start. closeScreenManager lets the current screen exit and then destroys this manager.
/// </summary>
public class ScreenManager : MonoBehaviour
{
	public GameObject[] _ScreenPrefabs;
	/// <summary>
	/// Read in Start, so whoever instantiates this manager can still set it (ShopScreen does). A
	/// screen loaded before Start (PauseScreen loads "Are You Sure" at once) is kept.
	/// </summary>
	public string defaultScreen;
	public GUIItemsManager _CurrentScreen;

	private bool mClosing = false;
	private int mLoadedFrame = -1;

	void Start()
	{
		if (_CurrentScreen == null && !string.IsNullOrEmpty(defaultScreen))
		{
			LoadScreen(defaultScreen);
		}
	}

	public void LoadScreen(string screenName)
	{
		GameObject prefab = null;
		if (_ScreenPrefabs != null)
		{
			foreach (GameObject screen in _ScreenPrefabs)
			{
				if (screen != null && screen.name == screenName)
					prefab = screen;
			}
		}
		if (prefab == null)
		{
			Debug.Log("ScreenManager " + name + ": error, no screen prefab named \"" + screenName + "\"");
			return;
		}
		if (_CurrentScreen != null && mLoadedFrame == Time.frameCount)
		{
			// Replaced in the frame it was loaded, the screen has not started yet: it goes at once
			// and never starts.
			Destroy(_CurrentScreen.gameObject);
		}
		else if (_CurrentScreen != null)
		{
			_CurrentScreen.Exit();
		}
		mLoadedFrame = Time.frameCount;
		GameObject screenObject = Instantiate(prefab);
		screenObject.transform.SetParent(transform);
		_CurrentScreen = screenObject.GetComponent<GUIItemsManager>();
		if (_CurrentScreen != null)
		{
			_CurrentScreen._screenManager = this;
		}
		else
		{
			Debug.Log("ScreenManager " + name + ": error, screen \"" + screenName + "\" has no GUIItemsManager");
		}
	}

	public void closeScreenManager()
	{
		if (mClosing)
			return;
		mClosing = true;
		if (_CurrentScreen != null)
		{
			_CurrentScreen.Exit();
		}
		StartCoroutine(DestroyWhenScreenGone());
	}

	/// <summary>
	/// Gives the current screen back the buttons its DisableAllButtons turned off.
	/// </summary>
	public void EnableInput()
	{
		if (_CurrentScreen != null)
		{
			_CurrentScreen.EnableAllButtons();
		}
	}

	IEnumerator DestroyWhenScreenGone()
	{
		// The screen destroys itself at the end of its exit animation.
		while (_CurrentScreen != null)
		{
			yield return null;
		}
		Destroy(gameObject);
	}
}
