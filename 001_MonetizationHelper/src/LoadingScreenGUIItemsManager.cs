/*
 * Runs the splash screen. Awake asks the external layer to initialise its SDK and hide banners,
 * then Update waits just over three seconds of real time before requesting Initialize and loading
 * the main menu 0.2 seconds later.
 */
using UnityEngine;

 

public class LoadingScreenGUIItemsManager : GUIItemsManager 
{	
	float startTime;
	bool isTriger;

	void Awake()
	{
		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.InitExternalSDK, string.Empty, null);
		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
	}
	
	void Start ()
	{		
		Init ();
		isTriger = true;
		startTime = Time.realtimeSinceStartup;
	}
	
	public void OnSubScreenSelectedEvent(GUIItem item)
	{
		if( meState != eGUI_ITEMS_MANAGER_STATE.Settled )
			return;
	}
	
	public override void OnSelectedEvent (GUIItem item)
	{
		if( meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null )
		{			
		}
	}
		
	public override void OnEntryAnimationCompleted()
	{
	}
	
	void Update()
	{
		// realtimeSinceStartup ignores Time.timeScale; disabling the component stops Update, so
		// Initialize and the Invoke are issued once.
		if(isTriger && (Time.realtimeSinceStartup - startTime > 3.0f))
		{
			enabled=false;
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Initialize, string.Empty, null);
			Invoke ("LoadMainMenu", 0.2f);
		}
	}
	
	void LoadMainMenu()
	{
		// Custom builds load the Android main menu variant; every other build type loads
		// MainMenu_1.
		if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
		{
			_screenManager.LoadScreen("MainMenu(ForAndroid)");
		}
		else
		{
			_screenManager.LoadScreen("MainMenu_1");
		}
		isTriger = false;
	}


}
