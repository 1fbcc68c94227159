/*
 * Turns each scored shot into points and tracks combos, challenge-mode progress and achievements.
 * Callers pass a ScoreMode to CalculateMultiplierWithScore in normal play, or to
 * CalculateChallengeScore in challenge mode. Both leave the result in GeneratedScore, and for
 * Direct shots both grow Comboscounter and call CalculateCombos. Challenge progress lives in
 * TargetScore, Scorecounter, Timeindex and the checkpoint fields; GetChallengeValues loads them
 * from PlayerPrefs and ResetChallengeModeValues resets them. OnGameStart restores the multipliers
 * and base scores, and the pause, resume and game-over events toggle the component's enabled flag.
 */
using UnityEngine;
using System.Collections;

public class ScoreManager : MonoBehaviour {
	
	/// <summary>
	/// Each entry pairs a ScoreMode with its NormalScore, Multiplier and BonusScore; OnGameStart
	/// indexes entries 0 to 2, so at least three are needed.
	/// </summary>
	public ScoringType[] ScoreType;
	/// <summary>
	/// Combo thresholds: when the Direct-shot streak equals an entry's combosindex, that entry's
	/// bonus score, score boost and basket speed apply.
	/// </summary>
	public CombosType[] combosType;
	public ScoreMode scoreMode = ScoreMode.Normal;
		
	public int GeneratedScore, Generatedcount;
	
	public int Comboscounter;
	public int Scorecounter;
	/// <summary>
	/// Achievement 1 is sent only when this equals exactly 5, after which it is reset to 0.
	/// </summary>
	public int numberofSession;
	public int TargetScore;
	public int CheckPointIndex;
	public int checkpointvalue;
	public int combosindex = 3;
	
	public int Timecounter;
	public int Timeindex;
	/// <summary>
	/// Reused by CalculateTargetScore to set the ring scale without building a new vector on each
	/// call.
	/// </summary>
	private Vector3 tempscale = new Vector3(0,0,0);
	
	public GameObject popupsubscreen;
	public GameObject BasketRing;
	
	private MainGameManager maingamemanager;

	public BasketHandling baskethandling;
	public ParticleManager particlemanager;
	public GameSaveManager gamesavemanager;
	
	private Vector3 defaultBasketScale = new Vector3 (1.5f, 1.5f, 1.3f);
	/// <summary>
	/// Current ring scale for challenge targets; it starts at 1.55, shrinks by 0.05 per target and
	/// is clamped at 1.3.
	/// </summary>
	private float mfRingScale = 1.55f;
	
	// Set singleton reference
	public static ScoreManager instance = null;
		
	void  Awake (){
		instance = this;
		EventManager.OnGameStart += OnGameStart;
		EventManager.OnGameOver += OnGameOver;
	}
	
	/// <summary>
	/// Removing the pause and resume handlers does nothing harmful even if OnGameStart never added
	/// them, since removing an absent delegate is a no-op.
	/// </summary>
	void OnDestroy(){
		EventManager.OnGameStart -= OnGameStart;
		EventManager.OnGameOver -= OnGameOver;
		EventManager.OnPause -= OnPause;
		EventManager.OnResume -= OnResume;
	}
		
	void  Start (){
		maingamemanager	= MainGameManager.instance;
	}
	
	// Calculates Score depending on the mode , normal , direct , or wallside mode
	public void CalculateMultiplierWithScore(ScoreMode SM)	{
		
		// Every ScoringType whose scoremode matches SM recomputes GeneratedScore as NormalScore *
		// Multiplier + BonusScore, so with several matches the last one wins; for example 3 * 2 +
		// 1 gives 7. Normal and WallSide shots break the combo streak. Direct shots extend it and
		// check combo thresholds after the base score is set, so a combo bonus adds to it. They
		// also schedule IncreaseMultipler, which raises every multiplier 0.8 seconds later.
		foreach(ScoringType st in ScoreType )
		{
			if(st.scoremode == SM)
			{
				switch(SM)
				{
				case ScoreMode.Normal:
					GeneratedScore = st.NormalScore * st.Multiplier + st.BonusScore;
					Comboscounter = 0;
					
					SoundManager.instance.BallGoalSoundEvent( 1 );
				break;
				case ScoreMode.Direct:
					GeneratedScore = st.NormalScore * st.Multiplier + st.BonusScore;
					
					Comboscounter++;
					CalculateCombos();
					
					SoundManager.instance.BallGoalSoundEvent( 0 );
					StartCoroutine(IncreaseMultipler(0.8f));
				break;
				case ScoreMode.WallSide:
					GeneratedScore = st.NormalScore * st.Multiplier + st.BonusScore;
					Comboscounter = 0;
					
					SoundManager.instance.BallGoalSoundEvent( 1 );
				break;
				}
			}
		}
	}

	// Calculates the fixed Score for Challenge mode depending on the mode
	public void CalculateChallengeScore(ScoreMode SM)	{
		
		// Challenge mode ignores ScoreType and uses fixed points: 2 for Normal and WallSide, 3 for
		// Direct. Only Direct extends the streak, and no multiplier increase is scheduled.
		switch(SM)
		{
		case ScoreMode.Normal:
			GeneratedScore = 2;
			Comboscounter = 0;
			
			SoundManager.instance.BallGoalSoundEvent( 1 );
		break;
		case ScoreMode.Direct:
			GeneratedScore = 3;
			
			Comboscounter++;
			CalculateCombos();
			
			SoundManager.instance.BallGoalSoundEvent( 0 );
		break;
		case ScoreMode.WallSide:
			GeneratedScore = 2;
			Comboscounter = 0;
			
			SoundManager.instance.BallGoalSoundEvent( 1 );
		break;
		}
	}

	// Special Combo Powers are activated
	public void CalculateCombos()	{
		
		// Applies each CombosType whose combosindex equals the current streak. In Arcade and
		// SuddenDeath it records HighestCombos, adds bonusscore to GeneratedScore and adds
		// bonusmultipier to every NormalScore; the NormalScore gain lasts until OnGameStart resets
		// the base scores. In all three listed modes it also sets the basket speed and
		// instantiates the popup.
		foreach(CombosType ct in combosType)
		{
			if(Comboscounter == ct.combosindex)
			{
				switch(maingamemanager.runningMode)
				{
				case GameMode.Arcade:
					maingamemanager.HighestCombos = ct.combosindex ;
					GeneratedScore = GeneratedScore + ct.bonusscore;
				
					foreach(ScoringType scoretype in ScoreType)
					{
						scoretype.NormalScore = scoretype.NormalScore + ct.bonusmultipier;
					}
				
					baskethandling.currentspeed = ct.basketspeed;
					Instantiate(popupsubscreen);
				break;
				case GameMode.SuddenDeath:
					maingamemanager.HighestCombos = ct.combosindex ;
					GeneratedScore = GeneratedScore + ct.bonusscore;
				
					foreach(ScoringType scoretype in ScoreType)
					{
						scoretype.NormalScore = scoretype.NormalScore + ct.bonusmultipier;
					}
				
					baskethandling.currentspeed = ct.basketspeed;
					Instantiate(popupsubscreen);
				break;
				case GameMode.Challenges:
					baskethandling.currentspeed = ct.basketspeed;
					Instantiate(popupsubscreen);
				break;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Raises the challenge target whenever Scorecounter is at most TargetScore. The target grows
	/// by Scorecounter + 20, Scorecounter grows by 5, and the ring shrinks by 0.05, clamped at 1.3.
	/// From a reset (both 0, scale 1.55), one call gives target 20, counter 5 and scale 1.5; the
	/// next gives 45, 10 and 1.45. If Scorecounter exceeds TargetScore, a call changes nothing.
	/// </summary>
	public void CalculateTargetScore()
	{	// Target Score For Challenge Mode is Calculated in this fn()
		bool tempbool = false;
		if(Scorecounter <= TargetScore && !tempbool) 
		{
			TargetScore = TargetScore + Scorecounter+20;
			Scorecounter = Scorecounter+5;
			mfRingScale -= 0.05f;
			
			Debug.Log (mfRingScale);
			if (mfRingScale < 1.3f) {
				mfRingScale = 1.3f;
			}
			
			tempscale.Set(mfRingScale, mfRingScale, 1.3f);
			BasketRing.transform.localScale = tempscale;
			
			tempbool = true; 
		}
	}
	
	// Calculate the Checkpoint index
	public void CheckPoint()
	{
		// A checkpoint is passed when CheckPointIndex reaches checkpointvalue. The next checkpoint
		// is then set 4 further on, the challenge data is saved, and achievement 3 is checked,
		// which is sent only at index 16. After a reset checkpointvalue is 4, so matches come at
		// 4, 8, 12 and 16.
		if(CheckPointIndex == checkpointvalue)
		{
			checkpointvalue = checkpointvalue + 4;
			gamesavemanager.SetChallengeModeData();
			UpdateAchievementList(3);
		}
	}
	
	// Calcualtes the extended time in Challenge mode
	public void CalculateTime()
	{
		bool tempbool = false;
		// Each call while Timeindex is above 20 subtracts Timecounter. From the reset values 40
		// and 5 it goes 35, 30, 25, 20 and then stays at 20.
		if(Timeindex > 20 && !tempbool)
		{
			Timeindex = Timeindex - Timecounter;
			tempbool = true;
		}
	}
	
	// Call this fn.() to Reset the Challenge Mode Values
	public void ResetChallengeModeValues()
	{
		// Fields are cleared before CalculateTargetScore runs, so it takes the 0/0 branch and
		// leaves target 20, counter 5 and ring scale 1.5. SetChallengeModeData is called only
		// after that, and the ring transform is then set directly to 1.5, 1.5, 1.3.
		TargetScore = 0;
		Scorecounter = 0;
		maingamemanager.ChallengeModeScore = 0;
		
		Timecounter = 5;
		Timeindex = 40;
		
		CheckPointIndex = 0;
		checkpointvalue = 4;
		mfRingScale = 1.55f;
		
		CalculateTargetScore();
		gamesavemanager.SetChallengeModeData();
		BasketRing.transform.localScale = new Vector3(1.5f, 1.5f, 1.3f);
	}
	
	// Call this fn.() to Get the Challenge Mode Values from PlayerPrefs
	public void GetChallengeValues()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so with no saved data every field here
		// becomes 0, including checkpointvalue. The ring scale is not touched here.
		TargetScore = PlayerPrefs.GetInt ("TargetScore");
		maingamemanager.ChallengeModeScore = PlayerPrefs.GetInt("ChallengeScore");		
		Scorecounter = PlayerPrefs.GetInt("ScoreCounter");
		
		Timecounter = PlayerPrefs.GetInt("TimeCounter");
		Timeindex = PlayerPrefs.GetInt("ChallengeTime");
				
		CheckPointIndex = PlayerPrefs.GetInt("CheckIndex");
		checkpointvalue = PlayerPrefs.GetInt("CheckValue");
	}
	
	// Increasing the Direct mode Multiplier by delay time 
	IEnumerator IncreaseMultipler(float time)
	{
		// Runs as a coroutine after the given delay. Every ScoringType's Multiplier rises by 1,
		// and MultiplierValue ends up holding the last entry's value.
		yield return new WaitForSeconds(time);
		
		foreach(ScoringType st in ScoreType )
		{
			st.Multiplier++;
			maingamemanager.MultiplierValue = st.Multiplier;
		}
	}
	
	void OnGameStart()
	{
		enabled = true;	
		EventManager.OnPause += OnPause;
		EventManager.OnResume += OnResume;
		
		// The streak and multipliers restart at 1 for each game. The fixed base scores 1, 3 and 2
		// also undo any bonusmultipier added by combos.
		Comboscounter = 0;
		
		foreach(ScoringType st in ScoreType )
		{
			st.Multiplier = 1;
			maingamemanager.MultiplierValue = st.Multiplier;
		}
		
		ScoreType[ 0 ].NormalScore = 1;
		ScoreType[ 1 ].NormalScore = 3;
		ScoreType[ 2 ].NormalScore = 2;
	}
	
	// Event triggered when game is paused
	void OnPause()
	{	
		enabled = false;
	}
	
	// Event triggered when game is resumed
	void OnResume()
	{
		enabled = true;
	}

	// Event triggered when game is OVER
	void OnGameOver()
	{	
		enabled = false;
	}	
	
	public void UpdateAchievementList(int ach_id)
	{
		// Sends achievement ach_id through ExternalInterfaceHandler when its condition holds. Ids
		// 1, 2, 3, 8 and 9 are skipped in cash play, ids 4, 5 and 7 are sent unconditionally, and
		// any other id does nothing.
		switch (ach_id)
		{
		case 1:
			if (!maingamemanager.IsCashPlay)
			{
				if (numberofSession == 5)
				{
					Debug.Log("Case 1 Executed");
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "1", null);
				    numberofSession = 0;
				}	
			}
			break;
		case 2:
			if (!maingamemanager.IsCashPlay)
			{
				if(maingamemanager.SuddenDeathScore > 300)
				{
					Debug.Log("Case 2 Executed");
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "2", null);
				}	
			}
			break;
		case 3:
			if (!maingamemanager.IsCashPlay)
			{
				if(CheckPointIndex == 16)
				{
					Debug.Log("Case 3 Executed");
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "3", null);
				}	
			}
			break;
		case 4:
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "4", null);
			break;
		case 5:
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "5", null);
			break;
		case 6:
			BallandEnvironmentManager _ObjBallandEnvironmentManager = BallandEnvironmentManager.instance;
			// Sent only when ballcount and environemntcount equal the lengths of TotalBallsinGame
			// and TotalEnvironments.
			if (_ObjBallandEnvironmentManager.ballcount == _ObjBallandEnvironmentManager.TotalBallsinGame.Length && 
			    _ObjBallandEnvironmentManager.environemntcount == _ObjBallandEnvironmentManager.TotalEnvironments.Length)
			{
				Debug.Log("Case 6 Executed");
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "6", null);
			}
			break;
		case 7:
			Debug.Log("Case 7 Executed");
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "7", null);
			break;
		case 8:
			Debug.Log("Case 8 Executed");
			if (!maingamemanager.IsCashPlay)
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "8", null);
			}
			break;
		case 9:
			if (!maingamemanager.IsCashPlay)
			{
				if(maingamemanager.TimeAttackScore > 2000)
				{
					Debug.Log("Case 9 Executed");
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "9", null);
				}	
			}
			break;
		}
	}
}
