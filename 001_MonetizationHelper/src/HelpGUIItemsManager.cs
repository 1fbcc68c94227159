/*
 * Handles the help screen: TapToSkip loads CountDown3, and once the entry animation has finished
 * one Escape press returns to SelectionScreen.
 */
using UnityEngine;
 

public class HelpGUIItemsManager : GUIItemsManager 
{
	// Use this for initialization
	void Start () 
	{
		Init ();
	}
	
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
			SoundManager.instance.ButtonClickSoundEvent();
			if(item.name == "TapToSkip")
			{
				_screenManager.LoadScreen("CountDown3");
			}

		}
	}

	public override void OnEntryAnimationCompleted()
	{
		androidBack = true;
	}

	void Update()
	{
		// Clearing androidBack makes later Escape presses do nothing until the entry animation
		// completes again.
		if(Input.GetKeyDown(KeyCode.Escape) && androidBack)
		{
			_screenManager.LoadScreen("SelectionScreen");
			androidBack = false;
		}
	}

}
