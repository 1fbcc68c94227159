/*
 * Handles the exit confirmation popup. Once the manager is settled, "No" removes the popup and
 * restores main-screen input, and "Yes" quits the application. Escape loads the main menu screen
 * and restores input.
 */
using UnityEngine;

public class ExitPopupUIManager : GUIItemsManager 
{
	void Start () {		
		Init();
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
		
			if (item.name == "No")
			{
				Destroy(this.gameObject);
				MainGameManager.instance._MainScreenManager.EnableInput();
			}
			else if (item.name == "Yes")
			{
				Application.Quit();
			}
		}
	}

	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
			{		
				_screenManager.LoadScreen("MainMenu(ForAndroid)");
				MainGameManager.instance._MainScreenManager.EnableInput();
			}
	}
}
