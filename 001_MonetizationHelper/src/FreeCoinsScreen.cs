using UnityEngine;

/// <summary>
/// Free coins screen, opened from the coin shop or the store when IsInternetConnectionRequired is
/// set. "FreeCoins" runs the free coin award in the "ProcessingScreen" popup, which fills in
/// GainedCoinValue and shows the "AddCoin" popup; "BackBG" returns to
/// MainGameManager.ScreenbeforFreeInternetAwards.
/// </summary>
public class FreeCoinsScreen : GUIItemsManager
{
	/// <summary>
	/// Null while the screen is not open.
	/// </summary>
	public static FreeCoinsScreen instance;

	/// <summary>
	/// Coins just gained, shown by the "AddCoin" popup.
	/// </summary>
	public int GainedCoinValue;

	public GUIText TotalCoinText;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		Init();
		TotalCoinText.text = InGameCoinManager.instance.TotalCoinsInGame.ToString();
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState != eGUI_ITEMS_MANAGER_STATE.Settled || _screenManager == null)
		{
			return;
		}
		SoundManager.instance.ButtonClickSoundEvent();
		if (item.name == "FreeCoins")
		{
			GameObject aPopup = Instantiate(FreeCoinsAwardManager.Instance.PopupScreenManager) as GameObject;
			aPopup.GetComponent<ScreenManager>().LoadScreen("ProcessingScreen");
		}
		else if (item.name == "BackBG")
		{
			_screenManager.LoadScreen(MainGameManager.instance.ScreenbeforFreeInternetAwards);
		}
	}

	/// <summary>
	/// Turns the buttons off while a popup is up and back on after it.
	/// </summary>
	public void CheckButton(bool status)
	{
		GUIItemButton[] aButtons = GetComponentsInChildren<GUIItemButton>();
		foreach (GUIItemButton aButton in aButtons)
		{
			aButton.enabled = status;
		}
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
}
