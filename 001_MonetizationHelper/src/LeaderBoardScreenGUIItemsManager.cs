/*
 * Shows one leaderboard table chosen by MainGameManager.leaderboard, which the selection screen
 * sets when opening this one. Start spawns a dedicated camera and, for TimeAttack, SuddenDeath or
 * Challenges, sets the header text and spawns the table prefab with the matching leaderboard name;
 * Back tears both objects down and resets the choice.
 */
using UnityEngine;
public class LeaderBoardScreenGUIItemsManager : GUIItemsManager 
{	
	MainGameManager maingamemanager;
	public GUIText HeaderText;
	public GameObject LeaderBoardCamera;
	GameObject cameraprefab;
	public GameObject _TablePrefab;
	GameObject _TableObject;
	
	void Start ()
	{
		Init ();
		maingamemanager = MainGameManager.instance;
		cameraprefab = Instantiate(LeaderBoardCamera) as GameObject;
		// With the Default value no branch matches, so only the camera is created and no table or
		// header text is set.
		if(maingamemanager.leaderboard == MainGameManager.LeaderBoard.TimeAttack)
		{
			HeaderText.text = "TIME ATTACK"; 
			_TableObject = Instantiate(_TablePrefab) as GameObject;
			_TableObject.GetComponent<MonetizationHelper.CScoreTableViewDelegate>()._LeaderboardName = "TimeAttack";
		}
		else if(maingamemanager.leaderboard == MainGameManager.LeaderBoard.Suddendeath)
		{
			HeaderText.text = "SUDDEN DEATH"; 
			_TableObject = Instantiate(_TablePrefab) as GameObject;
			_TableObject.GetComponent<MonetizationHelper.CScoreTableViewDelegate>()._LeaderboardName = "SuddenDeath";
		}
		else if(maingamemanager.leaderboard == MainGameManager.LeaderBoard.Challenges)
		{
			HeaderText.text = "CHALLENGES"; 
			_TableObject = Instantiate(_TablePrefab) as GameObject;
			_TableObject.GetComponent<MonetizationHelper.CScoreTableViewDelegate>()._LeaderboardName = "Challenges";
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
			SoundManager.instance.ButtonClickSoundEvent();
			if(item.name == "BackBG") 
			{
				_screenManager.LoadScreen("LeaderBoardSelection");
				// Both spawned objects are destroyed and leaderboard goes back to Default, so the
				// next visit depends only on the selection screen's new choice.
				Destroy(cameraprefab);
				cameraprefab = null;
				maingamemanager.leaderboard = MainGameManager.LeaderBoard.Default;
				Destroy(_TableObject);
			}
		}
	}
}
