using UnityEngine;

/// <summary>
/// The settings popup the main menu opens from "SettingBtn" on its own popup ScreenManager, after
/// locking its toggles and buttons and setting IsMicScreen. "BackBG", or Escape once the popup has
/// settled, closes it; when it has gone the main menu gets back the toggles and buttons it took
/// (a button that was off before stays off) and IsMicScreen is cleared, so Escape quits from the menu again. Only this screen leaves: the
/// popup ScreenManager belongs to the main menu, which loads the popup on it again next time.
/// </summary>
public class MicStatusPoUp : GUIItemsManager
{
	bool androidBack;

	void Start()
	{
		Init();
	}

	public override void OnEntryAnimationCompleted()
	{
		androidBack = true;
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			SoundManager.instance.ButtonClickSoundEvent();
			if (item.name == "BackBG")
			{
				androidBack = false;
				Exit();
			}
		}
	}

	void Update()
	{
		// Escape works only after the entry animation and closes once.
		if (Input.GetKeyDown(KeyCode.Escape) && androidBack)
		{
			androidBack = false;
			Exit();
		}
	}

	/// <summary>
	/// The menu is given back only now, so the Escape that closed the popup cannot also quit the
	/// app from the menu in the same frame.
	/// </summary>
	public override void OnExitAnimationCompleted()
	{
		MainScreenGUIItemsManager mainScreen = MainScreenGUIItemsManager.instance;
		if (mainScreen != null)
		{
			mainScreen.EnableToggle();
			mainScreen.EnableAllButtons();
			mainScreen.IsMicScreen = false;
		}
	}
}
