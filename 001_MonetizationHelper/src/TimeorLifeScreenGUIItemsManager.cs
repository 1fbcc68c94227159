/*
 * Shows the time-or-life-over popup and decides where play goes next. Start plays its sound and
 * picks the texture; one second after the entry animation, Update routes by game mode: Arcade
 * outside cash play and SuddenDeath go to a get-more screen, Challenges to details or game over.
 */
using UnityEngine;

public class TimeorLifeScreenGUIItemsManager : GUIItemsManager 
{
	public Texture2D[] PopupsTexture;
	public GUITexture PopupTextureObj; 
	float startTime;
	bool isTriger;
	bool pauseRecord;
	
	MainGameManager maingamemanager; 
	// Use this for initialization
	void Start () 
	{
		Init ();
		maingamemanager = MainGameManager.instance; 
		SoundManager.instance.TimeorLifeOverSoundEvent();
		// PopupsTexture needs at least two entries: index 1 for SuddenDeath, index 0 for every
		// other mode.
		if(maingamemanager.RunningMode == GameMode.SuddenDeath)
		{
			PopupTextureObj.texture = PopupsTexture[1];
		}
		else
		{
			PopupTextureObj.texture = PopupsTexture[0];
		}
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
		if(isTriger && (Time.time - startTime > 1))
		{
			switch (maingamemanager.RunningMode) {
				case GameMode.Arcade:
					if(!maingamemanager.IsCashPlay)
					{
						// Persian loads GetMoreScreen; any other language loads
						// GetMoreTimesScreen.
						if (MainGameManager.instance.eLanguage == LanGuage.Persian) {
							_screenManager.LoadScreen ("GetMoreScreen");
						} else {
							_screenManager.LoadScreen ("GetMoreTimesScreen");
						}
						pauseRecord = true;
					}
					// Cash play in Arcade loads nothing, but the trigger is still cleared so
					// routing runs once.
					isTriger = false;
					break;
				case GameMode.SuddenDeath:
				if (MainGameManager.instance.eLanguage == LanGuage.Persian) {
					_screenManager.LoadScreen ("GetMoreScreen");
				} else {
					_screenManager.LoadScreen ("GetMoreTimesScreen");
				}
					pauseRecord = true;
					isTriger = false;
					break;
				case GameMode.Challenges:
					// Reaching the target counts as cleared: a score of 100 against a target of
					// 100 opens ChallengeModeDetails, 99 opens GameOverScreen.
					if(maingamemanager.ChallengeModeScore >= ScoreManager.instance.TargetScore)
					{
						_screenManager.LoadScreen("ChallengeModeDetails");
						isTriger = false;
					}
					else
					{
						_screenManager.LoadScreen("GameOverScreen");
						maingamemanager.CheckGameoverPageOneTime = true;
						isTriger = false;
					}
					break;
				// Other modes leave isTriger set, so this check repeats every frame without
				// changing screen.
				default:
					break;
			}
		}
	}
	
	public override void OnExitAnimationCompleted()
	{

	}
}
