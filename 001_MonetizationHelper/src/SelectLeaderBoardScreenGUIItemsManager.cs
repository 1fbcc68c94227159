/*
 * Routes the leaderboard selection menu: Back returns to MainMenu_1, each of the three mode
 * buttons loads the LeaderBoard screen and records the mode, and ClearBG wipes all stored scores
 * through ScoreHandler.
 */
using UnityEngine;
public class SelectLeaderBoardScreenGUIItemsManager : GUIItemsManager 
{
	MainGameManager maingamemanager;
	void Start ()
	{
		Init ();
		maingamemanager = MainGameManager.instance;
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
			SoundManager.instance.ButtonClickSoundEvent();
			if(item.name == "BackBG") 
			{
				_screenManager.LoadScreen("MainMenu_1");
			}
			else if(item.name == "TimeAttack")
			{
				_screenManager.LoadScreen("LeaderBoard");
				// LeaderBoardScreenGUIItemsManager.Start reads this value to choose its header and
				// table; left at Default it shows no table.
				maingamemanager.leaderboard = MainGameManager.LeaderBoard.TimeAttack;
			}
			else if(item.name == "SuddenDeath")
			{
				_screenManager.LoadScreen("LeaderBoard");
				maingamemanager.leaderboard = MainGameManager.LeaderBoard.Suddendeath;
			}
			else if(item.name == "Challenges")
			{
				_screenManager.LoadScreen("LeaderBoard");
				maingamemanager.leaderboard = MainGameManager.LeaderBoard.Challenges;
			}
			else if(item.name == "ClearBG")
			{
				MonetizationHelper.ScoreHandler.Instance.ClearAllScores();
			}
		}
	}
}
