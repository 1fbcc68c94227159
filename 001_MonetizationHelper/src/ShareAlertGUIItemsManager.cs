/*
 * Runs the share alert over the game-over screen: Start disables the game-over buttons through
 * CheckButton(false), and after the entry animation one Escape press re-enables them and closes
 * this alert's screen manager.
 */
using UnityEngine;

public class ShareAlertGUIItemsManager : GUIItemsManager {
	MainGameManager maingamemanager; 
	GameSaveManager gamesavemanager;
	
	// Use this for initialization
	void Start ()
	{
		Init ();
		
		maingamemanager = MainGameManager.instance; 
		gamesavemanager = GameSaveManager.instance;
		
		GameOverScreenGUIItemsManager.instance.CheckButton (false); 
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
			
			
		}
	}

	public override void OnEntryAnimationCompleted()
	{
		androidBack = true;
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && androidBack)
		{
			// Re-enabling before closing leaves the game-over screen usable once the alert is
			// gone.
			GameOverScreenGUIItemsManager.instance.CheckButton (true); 
			_screenManager.closeScreenManager();
			androidBack = false;
		}
	}
}
