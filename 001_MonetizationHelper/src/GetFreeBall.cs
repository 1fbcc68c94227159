using UnityEngine;

/// <summary>
/// Popup offered after a number of rounds: the first ball not yet owned, free for a reward video.
/// FreeButton runs the video through the "ProcessingScreen" popup; on success
/// BallandEnvironmentManager.FreeBallSuceeded disables it, clears the video picture and enables
/// SelectButton, which selects the ball and closes the popup. "BackBG" closes it. While it is open
/// the game over screen under it takes no clicks and no back key; it gets them back when the popup
/// has gone.
/// </summary>
public class GetFreeBall : GUIItemsManager
{
	public static GetFreeBall instance;

	public GUIItemButton FreeButton;
	public GUITexture WatchVideo;
	public GUIItemButton SelectButton;

	/// <summary>
	/// Index in TotalBallsinGame of the ball offered, -1 when every ball is owned.
	/// </summary>
	private int mFreeBallIndex = -1;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		Init();
		BallHandling[] aBalls = BallandEnvironmentManager.instance.TotalBallsinGame;
		for (int i = 0; i < aBalls.Length; i++)
		{
			if (!aBalls[i].isAvailable)
			{
				mFreeBallIndex = i;
				break;
			}
		}
		SelectButton.setDisabled(true);
		if (mFreeBallIndex < 0)
		{
			FreeButton.setDisabled(true);
		}
		if (GameOverScreenGUIItemsManager.instance != null)
		{
			GameOverScreenGUIItemsManager.instance.CheckButton(false);
		}
	}

	public override void OnExitAnimationCompleted()
	{
		if (GameOverScreenGUIItemsManager.instance != null)
		{
			GameOverScreenGUIItemsManager.instance.CheckButton(true);
		}
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState != eGUI_ITEMS_MANAGER_STATE.Settled || _screenManager == null)
		{
			return;
		}
		SoundManager.instance.ButtonClickSoundEvent();
		if (item == FreeButton)
		{
			GameObject aPopup = Instantiate(FreeCoinsAwardManager.Instance.PopupScreenManager) as GameObject;
			aPopup.GetComponent<ScreenManager>().LoadScreen("ProcessingScreen");
		}
		else if (item == SelectButton)
		{
			// The ball is owned now, so this takes the re-select branch: it is selected, applied
			// and saved, and the other balls are deselected.
			BallandEnvironmentManager.instance.UnlockBallFromShop(mFreeBallIndex, null, null, null, null, null, false);
			_screenManager.closeScreenManager();
		}
		else if (item.name == "BackBG")
		{
			_screenManager.closeScreenManager();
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
