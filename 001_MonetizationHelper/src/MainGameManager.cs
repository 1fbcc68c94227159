/*
 * Runs the game round as a singleton in three modes (Arcade, SuddenDeath, Challenges). It reacts
 * to EventManager start, game-over, pause and resume events. While gamestart is set, each frame
 * writes timer, score and multiplier into the HUD and moves the basket. Start caches the other
 * managers' singletons and replaces stats and upgrade levels with saved values through
 * GameSaveManager. When the countdown runs out, the time-or-life screen opens once per arming.
 * Upgrade spends coins, saves the new level and sends analytics, or opens a coin purchase screen
 * when the player is short of coins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SmartLocalization;
using System;

/// <summary>
/// This is the Main script that controls the whole GamePlay and its main back bone of all the scripts.
/// </summary>
public class MainGameManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the most recently awakened instance is the one other scripts reach;
	/// ParticleManager reads RunningMode through it.
	/// </summary>
	public static MainGameManager instance;
	/// <summary>
	/// Backing field for RunningMode; both are public, so the mode can come from the Inspector or
	/// from code, and TranslatedText and Update switch on it every time they run.
	/// </summary>
	public GameMode runningMode;
	public GameMode RunningMode
	{
		get{return runningMode;}
		set{runningMode = value;}
	}

	public ScreenManager _PopupScreenManager;
	public ScreenManager _MainScreenManager;
	public int[] BallTotalCountValue;
	public bool Loading = true;
	public bool NEEDMusicPlayer;
	
	/// <summary>
	/// Lives left in SuddenDeath; OnGameStart sets 5, and Update shows it on the timer label and
	/// raises any value below zero back to 0.
	/// </summary>
	public int Life;
	/// <summary>
	/// Gate for all per-frame HUD and basket work in Update; set by OnGameStart, OnResume and
	/// GiveDelay, cleared by OnPause and OnGameOver.
	/// </summary>
	public bool gamestart;
	public float gamestarttime;
	public float totalgamestarttime;
	
	public GameObject TimeManager;
	public GameObject EqualizerObject;
	public MeshRenderer PopupBoard;
	public GameObject ArcadeEnvironment;
	
	public GameObject ScoreTimerText;
	 public Transform ScorePosition;
	
	/// <summary>
	/// Shown on the HUD as "X" followed by the value, so 3 reads "X3"; this class only reads it.
	/// </summary>
	public int MultiplierValue = 1;
	
	public string timeorlifeleft;
	public string Screenbeforestore;
	public string Screenbeforcoin;
	public string ScreenbeforFreeInternetAwards;
	public string Screenbeforesettings;
	public string currentselectionIteminStore;
	
	public Texture2D NormalStateTexture;
	public Texture2D SelectedStateTexture;
	public Color selectedStateColor;
	
	/// <summary>
	/// Balls of the current round; every entry needs a FlickItemHandler component, because the
	/// time-up check in Update fetches it without a null test. OnGameOver empties the list but does
	/// not destroy the objects.
	/// </summary>
	public List<GameObject> GeneratedBalls = new List<GameObject>();
	public List<GameObject> CurrentBallsInGamePlay = new List<GameObject>();
	/// <summary>
	/// Every entry needs a FlickItemProvider; GenerateBasketBalls asks each one for a ball.
	/// </summary>
	public List<GameObject> ArcadeFlickProvider = new List<GameObject>();
	
	public bool CheckHelpScreenOneTime;

	/// <summary>
	///HUD manager .
	/// </summary>
	public HUDManager hudmanager;
	
	
	
	/// <summary>
	///Ball and environment manager .
	/// </summary>
	public BallandEnvironmentManager ballandenvironmentmanager;
	/// <summary>
	///Coin manager .
	/// </summary>
	InGameCoinManager coinmanager;
	/// <summary>
	///Score manager .
	/// </summary>
	ScoreManager scoremanager;
	/// <summary>
	///Save manager .
	/// </summary>
	GameSaveManager gamesavemanager; 
	/// <summary>
	///Screen manager .
	/// </summary>
	public ScreenManager screenmanager;
	
	
	/// <summary>
	/// Where SetEquiliserObjectPosition(true) puts EqualizerObject; ChangePosition is the spot both
	/// position setters use to move objects away.
	/// </summary>
	Vector3 NormalPosition = new Vector3(0.01281226f,-0.02132344f,3.273234f);
	Vector3 ChangePosition = new Vector3(100,100,100);

	///Upgrade related public variable
	public string charactername;
	public UpgradesManager CoinUpgrades;
	public UpgradesManager TimeUpgrades;
	public UpgradesManager LifeUpgrades;
	
	/// <summary>
	/// Reset to 100 and 250 when an Arcade round starts and doubled together by
	/// CalculateGetMoreCoinValue.
	/// </summary>
	public int getmoretimevalue1;
	public int getmoretimevalue2;
	
	/// <summary>
	/// Reset to 100 and 250 when a SuddenDeath round starts and doubled alongside the time pair.
	/// </summary>
	public int getmorelifevalue1;
	public int getmorelifevalue2;
	
	/// <summary>
	/// Not changed in this class; CalculateGetMoreCoinValue doubles the values only when it equals
	/// getmorecoinvalueindex, then advances the index, so each counter value triggers at most one
	/// doubling.
	/// </summary>
	public int getmorecoinvaluecounter;
	public int getmorecoinvalueindex;
	
	//score
	public int FinalCoinAwarded;
	/// <summary>
	/// Running scores shown by Update: TimeAttackScore for Arcade, SuddenDeathScore for SuddenDeath
	/// and ChallengeModeScore for Challenges; OnGameStart zeroes the first two but leaves
	/// ChallengeModeScore as it was.
	/// </summary>
	public int TimeAttackScore;
	public int ChallengeModeScore;
	/// <summary>
	///Sudden death score .
	/// </summary>
	public int SuddenDeathScore;
	
	/// <summary>
	///All the main save values .
	/// </summary>
	public int TimeAttackHighScore;
	public int SuddenDeathHighScore;
	public int BasketSinked;
	public int tempBasketSinked;
	public int HighestCombos;
	
	public int TimeAttackTotalTimesPlayed;
	public int SuddenDeathTotalTimesPlayed;
	public int ChallengesTotalTimesPlayed;
	
	public int TimeAttackTotalBallSinked;
	public int SuddenDeathTotalBallSinked;
	public int ChallengesTotalBallSinked;
	
	public int TimeAttackHigestMultiplier;
	public int SuddenDeathHigestMultiplier;
	
	public int TimeAttackHigestCombos;
	public int SuddenDeathHigestCombos;
	
	public float TimeAttackLongestSession;
	public float SuddenDeathLongestSession;
	public float ChallengesLongestSession;
	
	public float TimeAttackTotalSession;
	public float SuddenDeathTotalSession;
	public float ChallengesTotalSession;
	
	/// <summary>
	///Challenge mode variables .
	/// </summary>
	public int HighestCheckPoint;
	/// <summary>
	/// Compared with Time.time in Update: the time-up screen opens only once more than one second
	/// has passed since this value. This class never assigns it.
	/// </summary>
	public float startTime;
	
	/// <summary>
	/// Arms the one-shot time-up check in Update; the check clears it after loading the screen, and
	/// this class never sets it back to true.
	/// </summary>
	public bool isTriger;
	
	/// <summary>
	///Awake this instance.
	/// </summary>
	void Awake ()
	{
		instance = this;
		// Labels are set once at wake-up for the mode already chosen; Update keeps reapplying them
		// afterwards.
		TranslatedText();
		instance.enabled = true;
		
		// A plain string kept apart from RunningMode; it starts as "Home" on every wake-up.
		CurrentGameMode = "Home";
	}
	
	void OnDestroy ()
	{
		// Removes all four handlers; removing one that was never added, such as OnPause when no
		// game started, has no effect.
		EventManager.OnGameStart -= OnGameStart;
		EventManager.OnGameOver -= OnGameOver;
		EventManager.OnPause -= OnPause;
		EventManager.OnResume -= OnResume;
	}
	
	/// <summary>
	/// Starts this instance and find all the class classes of other managers 
	/// </summary>
    void Start()
	{
		// Only start and game-over are subscribed here; pause and resume are added in OnGameStart,
		// so pause events before the first game leave gamestart alone.
		EventManager.OnGameStart += OnGameStart;
		EventManager.OnGameOver += OnGameOver;	
		
		// GetSavedStatsValue below dereferences gamesavemanager, so these singletons have to exist
		// by the time Start runs.
		ballandenvironmentmanager = BallandEnvironmentManager.instance;
		coinmanager = InGameCoinManager.instance;
		gamesavemanager = GameSaveManager.instance;
		// Found by GameObject name, so the scene needs an object named exactly "ScreenManager"
		// carrying that component.
		screenmanager = GameObject.Find("ScreenManager").GetComponent<ScreenManager>() ;
   		
		scoremanager = ScoreManager.instance;
		
		GetSavedStatsValue();
		
		// Each session begins with ScoreTimerText moved out to ChangePosition until
		// SetEnvironmentPosition(true) brings it back.
		SetEnvironmentPosition(false);
	}
	
	/// <summary>
	///Sets to environment position.
	/// </summary>
	public void SetEnvironmentPosition(bool isCheck)
	{
		// true places ScoreTimerText at the world origin, false at ChangePosition (100,100,100).
		if(isCheck)
		{
		ScoreTimerText.transform.position = Vector3.zero;
		}
		else
		{
		ScoreTimerText.transform.position = ChangePosition;
		}
	}
	
	/// <summary>
	///Sets to Equilizer Object position.
	/// </summary>
	public void SetEquiliserObjectPosition(bool isCheck)
	{
		// The object moves and PopupBoard's renderer is toggled together, so the board is drawn
		// only while the equalizer sits at NormalPosition.
		if(isCheck)
		{
		EqualizerObject.transform.position = NormalPosition;
		PopupBoard.enabled = true;
		}
		else
		{
		EqualizerObject.transform.position = ChangePosition;
		PopupBoard.enabled = false;
		}
	}
	
	/// <summary>
	///Translate Text.
	/// </summary>
	private void TranslatedText()
	{
		// Sets mode-specific labels from LanguageManager keys; a mode not listed changes nothing,
		// and only Challenges sets CenterTopText and the HUD centre text.
		switch (RunningMode)
		{
			case GameMode.Arcade:
					TimeLeftText.text = LanguageManager.Instance.GetTextValue("Time_Left_Text_Gameplay");
					CountText.text = LanguageManager.Instance.GetTextValue("ScoreText3DMesh");
					Multiplier.text = LanguageManager.Instance.GetTextValue("MultiPlayerText_GamePlay");
				break;
			
			case GameMode.SuddenDeath:
					TimeLeftText.text = LanguageManager.Instance.GetTextValue("Life_Left_GamePlay3D_Text");
					CountText.text = LanguageManager.Instance.GetTextValue("ScoreText3DMesh");
					Multiplier.text = LanguageManager.Instance.GetTextValue("MultiPlayerText_GamePlay");
				break;
					
			case GameMode.Challenges:
					CountText.text = LanguageManager.Instance.GetTextValue("ScoreText3DMesh");
					TimeLeftText.text = LanguageManager.Instance.GetTextValue("Time_Left_Text_Gameplay");
					CenterTopText.text = LanguageManager.Instance.GetTextValue("Central_Text_GamePlay_Top");
					Multiplier.text = LanguageManager.Instance.GetTextValue("MultiPlierText_Challenge_3D_Text");
					
					// CheckPointIndex counts from zero, so index 0 shows the label followed by "
					// 1".
					hudmanager.CenterText1.text = LanguageManager.Instance.GetTextValue("Central_Text_GamePlay_Top")+ " " + (scoremanager.CheckPointIndex+1).ToString();
				break;
		}
	}
	
	/// <summary>
	/// Waits 0.6 seconds and then reapplies the translated labels, so a language or mode change
	/// shows up about 0.6 seconds later.
	/// </summary>
	IEnumerator TextUpdate()
	{
		yield return new WaitForSeconds(0.6f);
		TranslatedText();
	}
	
	public TextMesh TimeLeftText;
	public TextMesh CountText;
	public TextMesh Multiplier;
	public TextMesh CenterTopText;
	
	public bool isFromStarting = true;
	void Update ()
	{
		// A new TextUpdate starts on every frame, before the gamestart check, so labels keep
		// refreshing even while paused.
		StartCoroutine("TextUpdate");
		switch (RunningMode)
		{
			case GameMode.Arcade:
					if(gamestart)
					{
						// "f0" rounds to a whole number, so a countdown of 12.6 shows "13".
						hudmanager.TimerCount.text = TimeManaging.instance.countdown.ToString("f0");
						hudmanager.ScoreCount.text = TimeAttackScore.ToString();
						hudmanager.CenterValue.text = "X"+MultiplierValue;
						
						BasketHandling.instance.MoveBasket(BasketHandling.instance.currentspeed);
						
						// Needs the countdown below zero and isTriger set; the inner test then
						// waits until more than a second has passed since startTime.
						if(TimeManaging.instance.countdown<0&&isTriger)
						{
							if(Time.time - startTime > 1.0f)
							{
								// Looked up by name again here rather than through the cached
								// screenmanager.
								GameObject.Find("ScreenManager").GetComponent<ScreenManager>().LoadScreen("TimeorLifeUpScreen");
								
								// Each ball whose handler has checklife set gets CheckScore turned
								// off once time is up.
								foreach(GameObject items in GeneratedBalls)
								{
									if(items.GetComponent<FlickItemHandler>().checklife)
										items.GetComponent<FlickItemHandler>().CheckScore = false;
								}
								// Cleared so the screen loads once per arming instead of every
								// frame.
								isTriger = false;
							}
						}
					}
				break;
			
			case GameMode.SuddenDeath:
					if(gamestart)
					{
						// Zero and above are shown; a negative Life is raised to 0 and reads "0"
						// from the next frame on.
						if(Life>-1)
						{
							hudmanager.TimerCount.text = Life.ToString();
						}
						else
						{
							Life = 0;
						}
						
						// Only SuddenDeath blinks the side bar, between bluevalue and white, on
						// every frame while running.
						ChangeEnvironmentColor.instance.BLinkSideBarColor(ChangeEnvironmentColor.instance.bluevalue,Color.white);
						hudmanager.ScoreCount.text = SuddenDeathScore.ToString();
						hudmanager.CenterValue.text = "X"+MultiplierValue;
						BasketHandling.instance.MoveBasket(BasketHandling.instance.currentspeed);
					}
				break;
					
			case GameMode.Challenges:
					if(gamestart)
					{
						hudmanager.TimerCount.text = TimeManaging.instance.countdown.ToString("f0");
						hudmanager.ScoreCount.text = ChallengeModeScore.ToString();
						// In Challenges the centre label shows the target score instead of the
						// multiplier.
						hudmanager.CenterValue.text = scoremanager.TargetScore.ToString();
						BasketHandling.instance.MoveBasket(BasketHandling.instance.currentspeed);
						// Same one-shot time-up check as in Arcade.
						if(TimeManaging.instance.countdown<0&&isTriger)
						{
							if(Time.time - startTime > 1.0f)
							{
							GameObject.Find("ScreenManager").GetComponent<ScreenManager>().LoadScreen("TimeorLifeUpScreen");
								
								foreach(GameObject items in GeneratedBalls)
								{
									if(items.GetComponent<FlickItemHandler>().checklife)
										items.GetComponent<FlickItemHandler>().CheckScore = false;
								}
								isTriger = false;
							}
						}
					}
				break;
		}
	}
	
	/// <summary>
	///Raises the GameStart event to all the scripts that register to this event
	/// </summary>
    void OnGameStart()
	{
		EventManager.OnPause += OnPause;
		EventManager.OnResume += OnResume;
		switch(RunningMode)
		{
			case GameMode.Arcade:
				// Each Arcade or Challenges round spawns a fresh TimeManager prefab; SuddenDeath
				// spawns none and runs on Life instead.
				Instantiate(TimeManager);
				TimeAttackScore = 0;
				BasketSinked = 0;
				tempBasketSinked = 0;
				HighestCombos = 0;
				
				// Base values for this round; CalculateGetMoreCoinValue may double them later.
				getmoretimevalue1 = 100;
                getmoretimevalue2 = 250;
				break;
			
			case GameMode.SuddenDeath:
				Life = 5;
				SuddenDeathScore = 0;
				BasketSinked = 0;
				tempBasketSinked = 0;
				HighestCombos = 0;
				
				getmorelifevalue1 = 100;
                getmorelifevalue2 = 250;
				break;
				
			case GameMode.Challenges:
				// Challenges resets no score or counters here, only the timer.
				Instantiate(TimeManager);
				break;
		}
	
		// Set last, after the mode's setup, so Update starts drawing the HUD from the next frame.
		gamestart = true;
	}
	
	/// <summary>
	///Raises the pause event.
	/// </summary>
	void OnPause()
	{
		// Freezes HUD updates and basket movement in Update until OnResume.
		gamestart = false;
	}
	
	/// <summary>
	///Raises the resume event.
	/// </summary>
	void OnResume()
	{
		gamestart = true;
	}
	
	/// <summary>
	///Raises the Game Over event when called or a basket has Hit
	/// </summary>
    void OnGameOver()
	{
		// Ends Update's per-round work, forgets the round's balls without destroying them and
		// restores the environment colours.
		gamestart = false;
		GeneratedBalls.Clear();
		ChangeEnvironmentColor.instance.SetNormal();
	}
	
	/// <summary>
	///This function will generate a ball in Normal Mode when called
	/// </summary>
	public void GenerateBasketBalls()
	{
		// Each provider generates one ball for the current RunningMode.
		foreach(GameObject items in ArcadeFlickProvider)
		{
			items.GetComponent<FlickItemProvider>().GenerateBall(RunningMode);
		}
	}
	
	/// <summary>
	/// After the given number of seconds, spawns a TimeManager and restarts Update's per-frame
	/// work.
	/// </summary>
	IEnumerator GiveDelay(float time)
	{
		yield return new WaitForSeconds(time);
		Instantiate(TimeManager);
		gamestart = true;
	}
	
	
	/// <summary>
	///To reset the GUI Text
	/// </summary>
	public void ResetTextValue()
	{
		hudmanager.SetObjectValues();
	}
	
	
	/// <summary>
	/// Pool of messages for GiveMsg, filled in the Inspector.
	/// </summary>
	[SerializeField] string[] Msg;
	
	/// <summary>
	///To give the Congradulations msg in Time Up Screen
	/// </summary>
	public string GiveMsg()
	{
		// Integer Random.Range excludes its upper bound, so index runs from 0 to Msg.Length-1; Msg
		// must not be empty, since Range(0,0) returns 0 and Msg[0] then throws.
		int index = UnityEngine.Random.Range(0,Msg.Length);
		return Msg[index];
	}
	
	/// <summary>
	///To Upgrade the Gold,Life and Time
	/// </summary>
	public bool Upgrade(int id,bool pbool=false)
	{
		// id 1 is coins, 2 time, 3 life; any other id returns false with no side effects. pbool
		// grants the next level without charging, and the result is true only when a level was
		// granted.
		bool upgradebool = false;
		switch (id)
		{
			case 1:
				// The current level's cost is read before pbool is tested, so currentUpgrade must
				// still index an entry of totalUpgrade even for a free grant. Example: 250 coins,
				// level 0 costing 200 leaves 50 coins and level 1.
				if(coinmanager.TotalCoinsInGame >= ( CoinUpgrades.totalUpgrade[CoinUpgrades.currentUpgrade].UpgradeCost)||pbool)
				{
					if(!pbool)
					coinmanager.UpdateTotalCoinValue(-CoinUpgrades.totalUpgrade[CoinUpgrades.currentUpgrade].UpgradeCost);
					// The level rises after the cost is taken, so the analytics below read
					// currentUpgrade-1 to report the level just bought.
					CoinUpgrades.currentUpgrade +=1;
					// Written with false under the same key that GetSavedStatsValue reads with
					// true.
					gamesavemanager.UpdateIntDataInDevice("CoinUpgrades", CoinUpgrades.currentUpgrade, false);
					
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,(CoinUpgrades.totalUpgrade[CoinUpgrades.currentUpgrade-1].UpgradePercentage+"%CoinDiscount").ToString(),null);
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Upgrades_BonusCoins_Coin"+(CoinUpgrades.totalUpgrade[CoinUpgrades.currentUpgrade-1].UpgradePercentage+"X").ToString(),null);
					
					upgradebool = true;
				}
				else
				{
					// When short of coins with purchases enabled, records the shop screens to go
					// back to, closes the shop sub-screen manager and opens a coin purchase
					// screen, a separate one for Custom builds; with purchases off nothing
					// happens.
					if(isInappPurchaseRequired)
					{
						Screenbeforcoin = "ShopScreen_1";
						currentselectionIteminStore = "AddupsSelectionScreen";
						
						ShopScreenGUIItemsManager.instance.tempsubscreenmanager.GetComponent<ScreenManager>().closeScreenManager();
						
						if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
						{
							GameObject.Find("ScreenManager").GetComponent<ScreenManager>().LoadScreen("CoinPurchaseforSystem");
						}
						else
						{
							screenmanager.LoadScreen("CoinPurchase");
							Debug.Log("Coins Button Clicked");
						}
					}
				}
				break;
			
			case 2:
				// Same flow as the coin case, applied to TimeUpgrades.
				if(coinmanager.TotalCoinsInGame >= (TimeUpgrades.totalUpgrade[TimeUpgrades.currentUpgrade].UpgradeCost)||pbool)
				{
					if(!pbool)
					coinmanager.UpdateTotalCoinValue(-TimeUpgrades.totalUpgrade[TimeUpgrades.currentUpgrade].UpgradeCost);
					TimeUpgrades.currentUpgrade +=1;
					gamesavemanager.UpdateIntDataInDevice("TimeUpgrades", TimeUpgrades.currentUpgrade, false);
					
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,(TimeUpgrades.totalUpgrade[TimeUpgrades.currentUpgrade-1].UpgradePercentage+"%TimeDiscount").ToString(),null);
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Upgrades_BonusTime_Time"+(TimeUpgrades.totalUpgrade[TimeUpgrades.currentUpgrade-1].UpgradePercentage+"X").ToString(),null);
					
					upgradebool = true;
				}
				else
				{
					if(isInappPurchaseRequired)
					{
						Screenbeforcoin = "ShopScreen_1";
						currentselectionIteminStore = "AddupsSelectionScreen";
						
						ShopScreenGUIItemsManager.instance.tempsubscreenmanager.GetComponent<ScreenManager>().closeScreenManager();
						
						if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
						{
					GameObject.Find("ScreenManager").GetComponent<ScreenManager>().LoadScreen("CoinPurchaseforSystem");
						}
						else
						{
							screenmanager.LoadScreen("CoinPurchase");
						}
					}
				}
				break;
			
			case 3:
				// Same flow again, applied to LifeUpgrades.
				if(coinmanager.TotalCoinsInGame >= (LifeUpgrades.totalUpgrade[LifeUpgrades.currentUpgrade].UpgradeCost)||pbool)
				{
					if(!pbool)
					coinmanager.UpdateTotalCoinValue(-LifeUpgrades.totalUpgrade[LifeUpgrades.currentUpgrade].UpgradeCost);
					LifeUpgrades.currentUpgrade +=1;
					gamesavemanager.UpdateIntDataInDevice("LifeUpgrades", LifeUpgrades.currentUpgrade, false);
					
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,(LifeUpgrades.totalUpgrade[LifeUpgrades.currentUpgrade-1].UpgradePercentage+"%LifeDiscount").ToString(),null);
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Upgrades_BonusLife_Life"+(LifeUpgrades.totalUpgrade[LifeUpgrades.currentUpgrade-1].UpgradePercentage+"X").ToString(),null);
					
					upgradebool = true;
				}
				else
				{
					if(isInappPurchaseRequired)
					{
						Screenbeforcoin = "ShopScreen_1";
						currentselectionIteminStore = "AddupsSelectionScreen";
						
						ShopScreenGUIItemsManager.instance.tempsubscreenmanager.GetComponent<ScreenManager>().closeScreenManager();
						
						if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
						{
							GameObject.Find("ScreenManager").GetComponent<ScreenManager>().LoadScreen("CoinPurchaseforSystem");
						}
						else
						{
							screenmanager.LoadScreen("CoinPurchase");
						}
					}
				}
				break;
		}
		return upgradebool;
	}
	
	/// <summary>
	///Get the All save values when app is loaded
	/// </summary>
	public void GetSavedStatsValue()
	{
		// Each call passes a save key, the field's current value and true, and the returned value
		// replaces the field; the three upgrade keys match the ones Upgrade writes with false.
		TimeAttackHighScore = gamesavemanager.UpdateIntDataInDevice("TimeAttackHighScore",TimeAttackHighScore,true);
		SuddenDeathHighScore = gamesavemanager.UpdateIntDataInDevice("SuddenDeathHighScore",SuddenDeathHighScore,true);
		
		
		CoinUpgrades.currentUpgrade = gamesavemanager.UpdateIntDataInDevice("CoinUpgrades",CoinUpgrades.currentUpgrade,true);
		TimeUpgrades.currentUpgrade = gamesavemanager.UpdateIntDataInDevice("TimeUpgrades",TimeUpgrades.currentUpgrade,true);
		LifeUpgrades.currentUpgrade = gamesavemanager.UpdateIntDataInDevice("LifeUpgrades",LifeUpgrades.currentUpgrade,true);
		
		TimeAttackTotalTimesPlayed = gamesavemanager.UpdateIntDataInDevice("TimeAttackTotalTimesPlayed",TimeAttackTotalTimesPlayed,true);
		SuddenDeathTotalTimesPlayed = gamesavemanager.UpdateIntDataInDevice("SuddenDeathTotalTimesPlayed",SuddenDeathTotalTimesPlayed,true);
		ChallengesTotalTimesPlayed = gamesavemanager.UpdateIntDataInDevice("ChallengesTotalTimesPlayed",ChallengesTotalTimesPlayed,true);
		
		TimeAttackTotalBallSinked = gamesavemanager.UpdateIntDataInDevice("TimeAttackTotalBallSinked",TimeAttackTotalBallSinked,true);
		SuddenDeathTotalBallSinked = gamesavemanager.UpdateIntDataInDevice("SuddenDeathTotalBallSinked",SuddenDeathTotalBallSinked,true);
		ChallengesTotalBallSinked = gamesavemanager.UpdateIntDataInDevice("ChallengesTotalBallSinked",ChallengesTotalBallSinked,true);
		
		TimeAttackHigestMultiplier = gamesavemanager.UpdateIntDataInDevice("TimeAttackHigestMultiplier",TimeAttackHigestMultiplier,true);
		SuddenDeathHigestMultiplier = gamesavemanager.UpdateIntDataInDevice("SuddenDeathHigestMultiplier",SuddenDeathHigestMultiplier,true);
		
		TimeAttackHigestCombos = gamesavemanager.UpdateIntDataInDevice("TimeAttackHigestCombos",TimeAttackHigestCombos,true);
		SuddenDeathHigestCombos = gamesavemanager.UpdateIntDataInDevice("SuddenDeathHigestCombos",SuddenDeathHigestCombos,true);
		
		// Session times go through the float variant with the same pattern.
		TimeAttackLongestSession = gamesavemanager.UpdateFloatDataInDevice("TimeAttackLongestSession",TimeAttackLongestSession,true);
		SuddenDeathLongestSession = gamesavemanager.UpdateFloatDataInDevice("SuddenDeathLongestSession",SuddenDeathLongestSession,true);
		ChallengesLongestSession = gamesavemanager.UpdateFloatDataInDevice("ChallengesLongestSession",ChallengesLongestSession,true);
		
		TimeAttackTotalSession = gamesavemanager.UpdateFloatDataInDevice("TimeAttackTotalSession",TimeAttackTotalSession,true);
		SuddenDeathTotalSession = gamesavemanager.UpdateFloatDataInDevice("SuddenDeathTotalSession",SuddenDeathTotalSession,true);
		ChallengesTotalSession = gamesavemanager.UpdateFloatDataInDevice("ChallengesTotalSession",ChallengesTotalSession,true);
		
		
		HighestCheckPoint = gamesavemanager.UpdateIntDataInDevice("HighestCheckPoint",HighestCheckPoint,true);
		
		
		// The key is "CurrentGamePlayIndex" with a capital P, which any other read or write of
		// this value has to match.
		CurrentGameplayIndex = gamesavemanager.UpdateIntDataInDevice("CurrentGamePlayIndex", CurrentGameplayIndex, true);
	}
	
	/// <summary>
	///Calculates the final gold awarded  and update the total coin values.
	/// </summary>
	public int CalculateFinalGoldAwarded(int currentscore)
	{
		// Coins are 25% of the score with integer division, plus the flat CoinUpgrade of the
		// highest level bought. Example: score 150 gives 3750/100 = 37; at level 2 with
		// totalUpgrade[1].CoinUpgrade of 10 it gives 47. The amount is added to the coin total and
		// also returned.
		if(CoinUpgrades.currentUpgrade>0)
		{
			// The multiplication runs first, so scores above about 85.9 million overflow int.
			int CalCoinValue = currentscore*25/100 + CoinUpgrades.totalUpgrade[CoinUpgrades.currentUpgrade-1].CoinUpgrade;
			InGameCoinManager.instance.UpdateTotalCoinValue(CalCoinValue);

			return CalCoinValue;
		}
		else
		{	
			int DiscountedCoinvalue = currentscore*25/100;
			InGameCoinManager.instance.UpdateTotalCoinValue(DiscountedCoinvalue);

			return DiscountedCoinvalue;
		}
	}
	
	public void CalculateGetMoreCoinValue()
	{
		// Example: an Arcade round sets 100 and 250; one match doubles them to 200 and 500 and
		// doubles the life pair too, whatever the mode.
		if(getmorecoinvaluecounter == getmorecoinvalueindex)
		{
			getmoretimevalue1 = getmoretimevalue1*2;
			getmoretimevalue2 = getmoretimevalue2*2;
			
			getmorelifevalue1 = getmorelifevalue1*2;
			getmorelifevalue2 = getmorelifevalue2*2;
			getmorecoinvalueindex++;
		}
	}
	
	public bool isInGameMusic = true;
	public bool CheckGameoverPageOneTime;
	public bool CheckPlayfromSelectionStore;
	public bool CheckPlayfromGamoverStore;
	public bool checkStorefromDifferentPage;
	public bool CheckFullScreenAddOneTime;
	
	public void OnApplicationPause(bool pause)
	{
		// Unity passes false when the app resumes. The code then clears isPlaying and, if the
		// music selection or pause screen exists (found by the "(Clone)" name Unity gives
		// instantiated objects), sets every state of its play/pause button to the play texture and
		// turns off the spritesheet; only the first screen found is handled.
		if(!pause)
		{
			isPlaying = false;
			if(GameObject.Find("MusicSelectionOption(Clone)")!=null)
			{
				SongSelectionScreenGUIItemsManager tmpSongSelectionScreenGUIItemsManager = GameObject.Find("MusicSelectionOption(Clone)").GetComponent<SongSelectionScreenGUIItemsManager>();
				
				tmpSongSelectionScreenGUIItemsManager.PlayPauseButton.gameObject.GetComponent<GUITexture>().texture = tmpSongSelectionScreenGUIItemsManager.PlayTexture;
				tmpSongSelectionScreenGUIItemsManager.PlayPauseButton._texNormalState = tmpSongSelectionScreenGUIItemsManager.PlayTexture;
				tmpSongSelectionScreenGUIItemsManager.PlayPauseButton._texDisabledState = tmpSongSelectionScreenGUIItemsManager.PlayTexture;
				tmpSongSelectionScreenGUIItemsManager.PlayPauseButton._texSelectedState = tmpSongSelectionScreenGUIItemsManager.PlayTexture;
				tmpSongSelectionScreenGUIItemsManager.PlayPauseButton._texHoverState = tmpSongSelectionScreenGUIItemsManager.PlayTexture;
				GameSaveManager.instance.spritesheet.enabled = false;
			}
			else if(GameObject.Find("PauseScreen(Clone)")!=null)
			{
				PauseScreenGUIItemsManager tmpPauseScreenGUIItemsManager = GameObject.Find("PauseScreen(Clone)").GetComponent<PauseScreenGUIItemsManager>();
				tmpPauseScreenGUIItemsManager.PlayPauseButton.gameObject.GetComponent<GUITexture>().texture = tmpPauseScreenGUIItemsManager.PlayTexture;
				tmpPauseScreenGUIItemsManager.PlayPauseButton._texNormalState = tmpPauseScreenGUIItemsManager.PlayTexture;
				tmpPauseScreenGUIItemsManager.PlayPauseButton._texDisabledState = tmpPauseScreenGUIItemsManager.PlayTexture;
				tmpPauseScreenGUIItemsManager.PlayPauseButton._texSelectedState = tmpPauseScreenGUIItemsManager.PlayTexture;
				tmpPauseScreenGUIItemsManager.PlayPauseButton._texHoverState = tmpPauseScreenGUIItemsManager.PlayTexture;
				GameSaveManager.instance.spritesheet.enabled = false;
			}
		}
	}
	public LanGuage eLanguage;
	

	public bool IsCashPlay = true;
	public int CashPlayIndex;
	public int CashPlayMaxIndex;
	
	public int CurrentGameplayIndex;
    public int MaxGamePlayIndex;
	
	/// <summary>
	/// Default is the first member, so leaderboard holds Default until something sets it.
	/// </summary>
	public enum LeaderBoard
	{
		Default,
		TimeAttack,
		Suddendeath,
		Challenges
	}
	
	/// <summary>
	/// Hidden from the Inspector; Awake sets it to "Home".
	/// </summary>
	[HideInInspector]
	public string CurrentGameMode;
	
	public LeaderBoard leaderboard;
	
	/// <summary>
	/// When false, Upgrade only returns false for a player short of coins and opens no purchase
	/// screen.
	/// </summary>
	public bool isInappPurchaseRequired;
	public bool FirstTime = true;
	
	public bool isRepeatOne;
	public bool isShuffle;
	public bool isPlaying;
	public int itemCounts;
	public int index1;
	public int index2;

}
