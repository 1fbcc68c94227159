/*
 * Shows a short popup: Start plays the popup sound, and about half a second after the entry
 * animation completes, Update closes this popup's own screen manager once.
 */
using UnityEngine;
 

public class PopupsScreenGUIItemsManager : GUIItemsManager 
{
	public Texture2D[] PopupsTexture;
	float startTime;
	bool isTriger;
	// Use this for initialization
	void Start () 
	{
		Init ();
		SoundManager.instance.PopUpSoundEvent();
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
		isTriger = true;
		startTime = Time.time;
	}
	
	void Update()
	{
		// Time.time is scaled, so while timeScale is zero the popup stays open.
		if(isTriger && (Time.time - startTime > .5f))
		{
			_screenManager.closeScreenManager();
			isTriger = false;
		}
	}
}
