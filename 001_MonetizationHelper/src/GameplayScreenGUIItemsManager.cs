/*
 * Drives the in-game HUD screen, whose main job is sending the game to the pause screen. Start
 * places the pause button according to the ads-removed flag. A click on PauseBG and the Android
 * Escape key both run the same pause sequence: close any open popups sub-screen manager, destroy
 * the TimeOrLifeLeft popup, load PauseScreen and raise the pause event. Escape is honoured only
 * after the entry animation finishes, which is also when the top banner ad is requested.
 */
using UnityEngine;
 

public class GameplayScreenGUIItemsManager : GUIItemsManager 
{
	public GameObject pausebutton;
	/// <summary>
	/// Local positions for the pause button; only the y value differs, 0.85 versus 0.94.
	/// </summary>
	Vector3 pausebuttonwithAdd = new Vector3(0.94f, 0.85f, 0.1f); 
	Vector3 pausebuttonwithoutAdd = new Vector3(0.94f, 0.94f, 0.1f); 

	// Use this for initialization
	void Start () 
	{
		Init ();
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate; 
		
		// Unity appends "(Clone)" to instantiated prefabs, so the analytics screen hit is sent
		// only for the cloned gameplay screen.
		if( transform.name == "GameplayScreen(Clone)" )
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "Gameplay", null );
		}   
		SetPositionWithAdd ();
	}
	
	/// <summary>
	/// Armed in OnEntryAnimationCompleted and cleared after one Escape press, so the key pauses
	/// only once per arming.
	/// </summary>
	private bool androidBack;
		
	public void OnSubScreenSelectedEvent(GUIItem item)
	{
		if( meState != eGUI_ITEMS_MANAGER_STATE.Settled )
			return;
	}
	
	public override void OnSelectedEvent (GUIItem item)
	{
		if( meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null )
		{
			// A null item skips the click sound and analytics but still runs the full pause
			// sequence.
			if(item == null)
			{
				if( GameObject.Find("PopupsSubScreenManager(Clone)") != null)
				{
					GameObject.Find("PopupsSubScreenManager(Clone)").GetComponent<ScreenManager>().closeScreenManager();
				}
				if(GameObject.Find("TimeOrLifeLeft(Clone)") != null)
				{
					Destroy(GameObject.Find("TimeOrLifeLeft(Clone)"));
				}
				_screenManager.LoadScreen("PauseScreen");
				EventManager.OnPauseTrigger();
				return;
			}
			SoundManager.instance.ButtonClickSoundEvent();
			if(item.name == "PauseBG")
			{
				// Other modes log "Mode_<mode>_RetryGamePause"; Challenge logs the stage as
				// CheckPointIndex plus one, so index 0 sends "Challenge_PlayStart_Stage<1>".
				if(MainGameManager.instance.CurrentGameMode != "Challenge")
				{
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Mode_" + MainGameManager.instance.CurrentGameMode + "_RetryGamePause", null);
				}
				else
				{
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, MainGameManager.instance.CurrentGameMode + "_PlayStart_Stage<" + (ScoreManager.instance.CheckPointIndex + 1) + ">", null);
				}
				if( GameObject.Find("PopupsSubScreenManager(Clone)") != null)
				{
					GameObject.Find("PopupsSubScreenManager(Clone)").GetComponent<ScreenManager>().closeScreenManager();
				}
				if(GameObject.Find("TimeOrLifeLeft(Clone)") != null)
				{
					Destroy(GameObject.Find("TimeOrLifeLeft(Clone)"));
				}
				_screenManager.LoadScreen("PauseScreen");
				EventManager.OnPauseTrigger();
			}
		}
	}

	public override void OnEntryAnimationCompleted()
	{
		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);
		androidBack = true;
	}

	public override void OnExitAnimationCompleted()
	{
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && androidBack)
		{
			if(GameObject.Find("PopupsSubScreenManager(Clone)") != null)
			{
				GameObject.Find("PopupsSubScreenManager(Clone)").GetComponent<ScreenManager>().closeScreenManager();
			}
			if(GameObject.Find("TimeOrLifeLeft(Clone)") != null)
			{
				Destroy(GameObject.Find("TimeOrLifeLeft(Clone)"));
			}
			_screenManager.LoadScreen("PauseScreen");
			EventManager.OnPauseTrigger();
			androidBack = false;
		}
	}
	void SetPositionWithAdd()
	{
		if(InGameCoinManager.instance.checkRemoveAdds)
		{
			// _EndPos gets the same value so the entry animation ends where the button was placed.
			pausebutton.transform.localPosition = pausebuttonwithAdd;
			pausebutton.GetComponent<MenuItemEntryAnim>()._EndPos = pausebuttonwithAdd;
		}
		else
		{
			pausebutton.transform.localPosition = pausebuttonwithoutAdd;
			pausebutton.GetComponent<MenuItemEntryAnim>()._EndPos = pausebuttonwithoutAdd;
		}
	}

	public void OnApplicationPause(bool pause)
	{
	}
}
