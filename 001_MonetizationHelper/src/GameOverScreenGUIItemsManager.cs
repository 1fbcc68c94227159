/*
 * Runs the game-over screen. It fills the score panel for whichever of three modes is running,
 * adds the finished round to saved lifetime statistics once, and offers a randomly chosen locked
 * ball that can be bought with coins or unlocked by watching enough video ads. Awake picks the
 * suggested ball before Start runs. Start caches the manager singletons that later callbacks read,
 * and OnEntryAnimationCompleted then settles high scores, starts the retry-button pulse timer and
 * may open the free-ball screen. Button presses come through OnSelectedEvent, which acts only once
 * the base manager's state is Settled. The main game manager's CheckGameoverPageOneTime flag is
 * cleared after the statistics are written, so reopening the screen does not count the same round
 * twice.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class  GameOverScreenGUIItemsManager : GUIItemsManager  
{
	/// <summary>
	/// Set in Awake, so it always refers to the most recently awakened game-over screen.
	/// </summary>
	public static GameOverScreenGUIItemsManager instance;
	/// <summary>
	/// These four are cached from the singletons in Start. OnEntryAnimationCompleted,
	/// OnSelectedEvent and Update read them, so they depend on Start having run first.
	/// </summary>
	MainGameManager maingamemanager;
	ScoreManager scoremanager;
	GameSaveManager gamesavemanager;
	InGameCoinManager coinmanager;

    /// <summary>
    /// The three Checking methods fill these label and value pairs for the running mode. In
    /// Challenges mode the fourth pair is set to empty strings.
    /// </summary>
    public GUIText Area1Text;
    public GUIText Area2Text;
    public GUIText Area3Text;
    public GUIText Area4Text;

    public GUIText Area1Value;
    public GUIText Area2Value;
    public GUIText Area3Value;
    public GUIText Area4Value;

    public GUITexture Area1BG;
    public GUITexture Area2BG;
    public GUITexture Area3BG;

    /// <summary>
    /// Each Checking method clears this text. OnEntryAnimationCompleted then shows the previous
    /// best only when one exists and was not beaten.
    /// </summary>
    public GUIText HighScoreTextMiddle;
    /// <summary>
    /// Read once in Start from the localization manager and reused whenever the panel text is
    /// built.
    /// </summary>
    string HighScoreTextLocalized;
    bool isTrue;
    bool highscoreachieved = true;

    public GUIText TotalGoldTextMiddle;
    public GUITexture TotalGoldBgMiddle;
    public GUITexture TotalGoldBarMiddle;

    public GUIText GoldGainedText;
    string GoldGainedLocalized;
    string TotlaScoreLocalized;


	public GameObject HeaderBG;
	public GameObject HeaderText;
	public GameObject RetryBUtton;
	public GUIItemButton MenuButton;
	public GUIText StoreText;
	public GUIText MenuText;
	public GUIText RetryText;

	Vector3 challengegoldgainedposition = new Vector3 (0.195f,0.45f,0.4f);
	Vector3 challengegoldtotalposition = new Vector3 (0.22f,0.35f,0.4f);
	/// <summary>
	/// SetPositionWithAdd picks one of these two header pairs from
	/// InGameCoinManager.checkRemoveAdds. The "with" pair sits lower on screen, at y 0.86 against
	/// 0.94.
	/// </summary>
	Vector3 headerbgpositionwithAdd = new Vector3 (0.5f,0.86f,0.1f);
	Vector3 headertextpositionwithAdd = new Vector3 (0.5f,0.865f,0.3f);
	Vector3 headerbgpositionwithoutAdd = new Vector3 (0.5f,0.94f,0.1f);
	Vector3 headertextpositionwithoutAdd = new Vector3 (0.5f,0.945f,0.3f);
	/// <summary>
	/// With Infinity here, Time.time minus startTime in Update stays at negative infinity, so the
	/// retry pulse cannot start until OnEntryAnimationCompleted stores the real time.
	/// </summary>
	float startTime = Mathf.Infinity;
	/// <summary>
	/// Direction of the retry-button pulse: false grows toward endScale and true shrinks back
	/// toward startScale.
	/// </summary>
	bool isChange;
	bool isTrigger;
	public GUIItemButton PlayVideoButton;
	Vector3 startscaling;
	Vector3 endscaling;
	bool isChange2;
	bool isTrigger2;
	bool startRecord;
	/// <summary>
	/// Gates the Escape-key handling in Update. It becomes true after the entry animation and false
	/// after a back press or after CheckButton(false).
	/// </summary>
	bool androidBack;
	/// <summary>
	/// Snapshot of CheckGameoverPageOneTime, taken in Start before the Checking methods clear that
	/// flag. It lets OnEntryAnimationCompleted know whether this display is the first one for the
	/// round.
	/// </summary>
	bool roundFinished;
	
	
	[SerializeField]
	GUIText FreeText;
	[SerializeField]
	GUIText BallControlText;
	[SerializeField]
	GUIText BallWeightText;
	
	/// <summary>
	/// These are the bounds of the retry-button pulse, which Update walks between at 0.005 per
	/// frame.
	/// </summary>
	Vector3 startScale = new Vector3 (0.6355685f,0.09008746f,1f);
	Vector3 endScale = new Vector3 (0.7f, 0.1f, 1f);
	
	[SerializeField]
	List<BallHandling> mPaidBalls;
	[SerializeField]
	GUITexture BallTexture;
	[SerializeField]
	GUITexture ControllTexture;
	[SerializeField]
	GUITexture OrBG;
	[SerializeField]
	GUITexture GoldBG;
	[SerializeField]
	GUIText BallPrice;
	[SerializeField]
	GUIText BallVideoCount;
	[SerializeField]
	GUIText TryThisBallText;
	[SerializeField]
	GUIText OrText;
	[SerializeField]
	GUIText ReqVideoText;
	[SerializeField]
	GUIText WatchNowText;
	[SerializeField]
	GUIText BuyForText;
	[SerializeField]
	GUIText BuyFORText;
	[SerializeField]
	BallHandling SuggestedBall;
	[SerializeField]
	GameObject watchVideoBtn;
	[SerializeField]
	GameObject BuyNowBtn;
	[SerializeField]
	GameObject ControlText;
	[SerializeField]
	GameObject WeightText;
	[SerializeField]
	GUIText GoUnlockedText;
	[SerializeField]
	GUIText SucessText;
	
	/// <summary>
	/// Holds the name of the last item handled by OnSelectedEvent.
	/// </summary>
	string BtnName = string.Empty;
	[SerializeField]
	GUIText MoreText;
	
	[SerializeField]
	GameObject VideoIcon;
	
	/// <summary>
	/// Fixed sizes applied only when the language is Persian. Start calls this before any panel
	/// text is filled.
	/// </summary>
	void ChangeFontSize()
	{
		HeaderText.GetComponent<GUIText>().fontSize = 130;
		Area1Text.fontSize =60;
		Area2Text.fontSize = 60;
		Area3Text.fontSize = 60;
		Area4Text.fontSize = 80;
		GoldGainedText.fontSize = 60;
		MenuText.fontSize = 120;
		StoreText.fontSize = 90;
		RetryText.fontSize = 90;
		TryThisBallText.fontSize = 60;
		BuyFORText.fontSize = 50;
		FreeText.fontSize = 50;
		BallWeightText.fontSize = 50;
		BallControlText.fontSize = 50;
		OrText.fontSize = 60;
	}

	/// <summary>
	/// Asks for a top banner and a full-screen ad, publishes the instance and chooses the suggested
	/// ball. All of this runs before Start, so BallSuggestion reads the singletons directly rather
	/// than the cached fields.
	/// </summary>
	void Awake()
	{
		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);
		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "3",null);
		instance = this;
		BallSuggestion ();
	}

	/// <summary>
	/// Passing true hides every element of the ball offer, including the watch and buy buttons.
	/// Passing false changes nothing.
	/// </summary>
	void AdsVisible(bool pValue)
	{
		if (pValue) 
		{
			BallTexture.gameObject.SetActive (false);
			ControllTexture.gameObject.SetActive (false);
			BallPrice.gameObject.SetActive (false);
			BallVideoCount.gameObject.SetActive (false);
			TryThisBallText.gameObject.SetActive (false);
			OrText.gameObject.SetActive (false);
			OrBG.gameObject.SetActive (false);
			ReqVideoText.gameObject.SetActive (false);
			GoldBG.gameObject.SetActive (false);
			WatchNowText.gameObject.SetActive (false);
			BuyForText.gameObject.SetActive (false);
			watchVideoBtn.SetActive (false);
			BuyNowBtn.SetActive (false);
			BuyFORText.gameObject.SetActive (false);
			ControlText.SetActive (false);
			WeightText.SetActive (false);
			// MoreText, like GoUnlockedText and SucessText elsewhere, may be left unassigned. The
			// other offer elements are dereferenced without a check.
			if (MoreText != null) {
				MoreText.gameObject.SetActive (false);
			}
			VideoIcon.SetActive (false);
		} 
		else
		{

		}
	}

	void BallSuggestion()
	{
		// PageNo is 1-based in TotalBallsinGame order, and later code subtracts 1 to index
		// BallTotalCountValue and UnlockBallFromShop. For example, the third ball gets PageNo 3
		// and index 2.
		int i = 1;
		foreach (BallHandling ball in BallandEnvironmentManager.instance.TotalBallsinGame) 
		{
			ball.PageNo = i;
			if(!ball.isAvailable)
			{
				mPaidBalls.Add (ball);
			}
			i++;
		}
		
		// Random.Range with int arguments excludes the upper bound, so with 4 locked balls the
		// index is 0 to 3.
		if(mPaidBalls.Count > 0)
		{
			SuggestedBall = mPaidBalls[UnityEngine.Random.Range(0, mPaidBalls.Count)];
			AddBallDate();
		}
		else
		{
			// When no locked ball remains, the offer is hidden and the all-unlocked and
			// keep-playing messages are shown instead.
			AdsVisible (true);
			print ("Sucess Text : "+SmartLocalization.LanguageManager.Instance.GetTextValue("All_Ball_Unlocked"));
			if(GoUnlockedText!=null)
			{
				GoUnlockedText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Keep_Play");
			}
			if(SucessText!=null)
			{
				SucessText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("All_Ball_Unlocked");
			}
		}
	}
	
	/// <summary>
	/// Fills the offer panel from SuggestedBall: its two textures, its coin price, and how many
	/// more videos unlock it.
	/// </summary>
	void AddBallDate()
	{
		int videocount = 0;
		BallTexture.texture = SuggestedBall.SelectedBallTexture;
		ControllTexture.texture = SuggestedBall.BallDetailTexture;
		
		videocount = GameSaveManager.instance.GetVideoCount (SuggestedBall.PageNo,"BallSelectionScreen");
		
		BallVideoCount.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Free_Text") + "!!!";
		// Remaining videos equal the ball's required count minus those already watched. If 5 are
		// required and 2 were watched, the text ends in " 3".
		ReqVideoText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Req_Video_Count_Text")  + " " + (MainGameManager.instance.BallTotalCountValue[SuggestedBall.PageNo - 1] - GameSaveManager.instance.GetVideoCount(SuggestedBall.PageNo, "BallSelectionScreen"));
		
		if(MoreText!=null)
		{
			MoreText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("More_Text");
		}
		BallPrice.text = SuggestedBall.BallValue.ToString ();
	}

	/// <summary>
	/// Sets up the screen once it exists. The order matters: roundFinished must be read before the
	/// Checking methods clear CheckGameoverPageOneTime.
	/// </summary>
	void Start() 
	{
		Init();
		
		// Frees assets that nothing references anymore and forces a garbage collection as the
		// screen opens.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		// Analytics are sent only for the instantiated prefab named "GameOverScreen(Clone)". The
		// Challenge event reports stage CheckPointIndex+1, so index 0 is sent as stage 1.
		if (transform.name == "GameOverScreen(Clone)") 
		{
			if(MainGameManager.instance.CurrentGameMode!="Challenge")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Mode_"+MainGameManager.instance.CurrentGameMode+"_RetryGameOver",null);		
			}
			else
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, MainGameManager.instance.CurrentGameMode+"_PlayStart_Stage<"+(ScoreManager.instance.CheckPointIndex+1)+">",null);	
			}

		}
		if(MainGameManager.instance.eLanguage == LanGuage.Persian)
		{
			ChangeFontSize();
		}

		HighScoreTextLocalized = SmartLocalization.LanguageManager.Instance.GetTextValue ("HighScore_GameOver");
		GoldGainedLocalized = SmartLocalization.LanguageManager.Instance.GetTextValue ("GoldGained_GameOver");
		TotlaScoreLocalized= SmartLocalization.LanguageManager.Instance.GetTextValue ("TotalScore_GameOver");

		maingamemanager = MainGameManager.instance;
		scoremanager = ScoreManager.instance;
		gamesavemanager = GameSaveManager.instance;
		coinmanager = InGameCoinManager.instance;

		SetPositionWithAdd ();

		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.RateApplication, string.Empty, null);
		startscaling = new Vector3(PlayVideoButton.transform.localScale.x,PlayVideoButton.transform.localScale.y,0.2f);
		endscaling = new Vector3(PlayVideoButton.transform.localScale.x + 0.04f,PlayVideoButton.transform.localScale.y + 0.035f,0.2f);


		// Must come before the Checking calls below, because the one matching the running mode
		// sets CheckGameoverPageOneTime to false.
		roundFinished = maingamemanager.CheckGameoverPageOneTime;
		// Each of these returns at once unless RunningMode is its own mode, so only one fills the
		// panel.
		CheckingArcadeMode ();
		CheckingSuddenDeathMode ();
		CheckingChallengeMode ();
		// Puts the basket ring back at BasketHandling's start x, keeping its y and z, and stops
		// its movement.
		scoremanager.BasketRing.transform.localPosition = new Vector3 (BasketHandling.instance.startposition, scoremanager.BasketRing.transform.localPosition.y, scoremanager.BasketRing.transform.localPosition.z);
		BasketHandling.instance.currentspeed = 0;
		// These flags stay true while this screen is up. Retry, Menu and the back key set them to
		// false as they leave.
		maingamemanager.CheckPlayfromGamoverStore = true;
		maingamemanager.checkStorefromDifferentPage = true;

		TotalGoldTextMiddle.text = coinmanager.TotalCoinsInGame.ToString ();
		// The video button is shown disabled, and its disabled-state texture is cleared first.
		PlayVideoButton._texDisabledState = null;
		PlayVideoButton.setDisabled (true);
	}

	public void OnSubScreenSelectedEvent(GUIItem item)
	{
		if (meState != eGUI_ITEMS_MANAGER_STATE.Settled) { return; }
	}
	/// <summary>
	/// Runs when the entry animation ends. It starts the 2-second pulse timer, records any new high
	/// score for Arcade or SuddenDeath, and may open the free-ball screen. Challenges has no
	/// high-score branch here.
	/// </summary>
	public override void OnEntryAnimationCompleted() 
	{
		startTime = Time.time;
		if (maingamemanager.RunningMode == GameMode.Arcade)
		{
			// A beaten best is saved and the middle text stays empty. Otherwise the previous best
			// is shown only if it is above 0. With a score of 120 against 90, 120 is saved; with
			// 50 against 90, the text reads the localized label plus " : 90".
			if (maingamemanager.TimeAttackScore > maingamemanager.TimeAttackHighScore)
			{
				maingamemanager.TimeAttackHighScore = maingamemanager.TimeAttackScore;
				gamesavemanager.UpdateIntDataInDevice ("TimeAttackHighScore", maingamemanager.TimeAttackHighScore,false);
				HighScoreTextMiddle.text = string.Empty;
			}
			else if(maingamemanager.TimeAttackHighScore > 0)
			{
				HighScoreTextMiddle.text = HighScoreTextLocalized + " : " + maingamemanager.TimeAttackHighScore.ToString () ;
			}
		}
		else if (maingamemanager.RunningMode == GameMode.SuddenDeath)
		{
			if (maingamemanager.SuddenDeathScore > maingamemanager.SuddenDeathHighScore)
			{
				maingamemanager.SuddenDeathHighScore = maingamemanager.SuddenDeathScore;
				gamesavemanager.UpdateIntDataInDevice ("SuddenDeathHighScore", maingamemanager.SuddenDeathHighScore,false);
				HighScoreTextMiddle.text = string.Empty;
			}
			else if(maingamemanager.SuddenDeathHighScore > 0)
			{
				HighScoreTextMiddle.text = HighScoreTextLocalized + " : " + maingamemanager.SuddenDeathHighScore.ToString () ;
			}
		}

		androidBack = true;

		if (!maingamemanager.IsCashPlay && roundFinished)
		{
			// The counter is written to the device right after each increment, so it carries
			// across game-over screens.
			if(gamesavemanager.UpdateIntDataInDevice ("InappHappend", 0, true) != 1)
			{
				maingamemanager.CurrentGameplayIndex++;
				gamesavemanager.UpdateIntDataInDevice("CurrentGamePlayIndex",maingamemanager.CurrentGameplayIndex,false);
				
				// Only a finished round of non-cash play with the in-app check not returning 1
				// advances the counter. When it reaches MaxGamePlayIndex, the free-ball screen opens
				// and the counter restarts at 0. With a max of 5, every fifth such round shows it.
				if(maingamemanager.CurrentGameplayIndex >= maingamemanager.MaxGamePlayIndex)
				{
					// The free-ball screen comes from a new copy of the prefab held by
					// FreeCoinsAwardManager, whose own ScreenManager loads "GetFreeBall".
					GameObject newManagerObj = (GameObject)Instantiate (FreeCoinsAwardManager.Instance.GetFreeBallScreenManager);
					newManagerObj.GetComponent<ScreenManager>().LoadScreen("GetFreeBall");
					
					maingamemanager.CurrentGameplayIndex = 0;
					gamesavemanager.UpdateIntDataInDevice("CurrentGamePlayIndex",maingamemanager.CurrentGameplayIndex,false);
				}
			}
		}
	}

    /// <summary>
    /// Ignores presses until the state is Settled or while there is no screen manager, then plays
    /// the click sound and dispatches on the item's GameObject name. Button names in the scene must
    /// match these strings exactly.
    /// </summary>
    public override void OnSelectedEvent(GUIItem item) 
    {
		if (meState != eGUI_ITEMS_MANAGER_STATE.Settled) { return; }
		if (null == _screenManager) { return; }

		SoundManager.instance.ButtonClickSoundEvent ();
		BtnName = item.name;
		if(item.name == "RetryButtonBG")
		{
			// Retry always loads CountDown3 first and resets game-over state. In Challenges mode a
			// second screen may be loaded after it. Each mode's played count is increased and
			// saved.
			_screenManager.LoadScreen("CountDown3");
			maingamemanager.isFromStarting = true;
			EventManager.OnGameOverTrigger();
			ChangeEnvironmentColor.instance.SetNormal();
			maingamemanager.totalgamestarttime = Time.time;
			switch(maingamemanager.RunningMode)
			{
			case GameMode.Arcade:
				maingamemanager.TimeAttackTotalTimesPlayed++;
				gamesavemanager.UpdateIntDataInDevice ("TimeAttackTotalTimesPlayed", maingamemanager.TimeAttackTotalTimesPlayed,false);
				break;
			case GameMode.SuddenDeath:
				maingamemanager.SuddenDeathTotalTimesPlayed++;
				gamesavemanager.UpdateIntDataInDevice ("SuddenDeathTotalTimesPlayed", maingamemanager.SuddenDeathTotalTimesPlayed,false);
				break;
			case GameMode.Challenges:
				// Clearing both sink counters here means the next challenge round's total in
				// CheckingChallengeMode starts from zero.
				maingamemanager.BasketSinked = 0;
				maingamemanager.tempBasketSinked = 0;
				maingamemanager.ChallengesTotalTimesPlayed++;
				gamesavemanager.UpdateIntDataInDevice ("ChallengesTotalTimesPlayed", maingamemanager.ChallengesTotalTimesPlayed,false);
				// A CheckPointIndex below 4 leads to the challenge details screen with challenge
				// values reset. At 4 or more it leads to the checkpoint screen. For example, index
				// 2 goes to details and index 4 to checkpoint.
				if(scoremanager.CheckPointIndex<4)
				{
					_screenManager.LoadScreen("ChallengeModeDetails");
					scoremanager.ResetChallengeModeValues();
				}
				else
				{
					_screenManager.LoadScreen("CheckPointScreen");
				}
				break;
			}
			maingamemanager.CheckPlayfromGamoverStore = false;
			maingamemanager.checkStorefromDifferentPage = false;

			startRecord = true;

		}
		else if(item.name == "MenuButtonBG")
		{
			// Custom builds use different main-menu and shop screen names from other builds.
			if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
			{
				_screenManager.LoadScreen("MainMenu(ForAndroid)");
			}
			else
			{
				_screenManager.LoadScreen("MainMenu_1");
			}
			EventManager.OnGameOverTrigger();
			maingamemanager.SetEnvironmentPosition (false);
			maingamemanager.CheckPlayfromGamoverStore = false;
			maingamemanager.checkStorefromDifferentPage = false;
		}
		else if(item.name == "StoreBG")
		{
			// The name stored in Screenbeforestore depends on which shop screen is opened. The
			// non-Custom path also hides the banner before loading. Both paths then send the same
			// two analytics events.
			if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
			{
				_screenManager.LoadScreen ("ShopScreen");
				maingamemanager.Screenbeforestore = "GameOverScreen2";
			}
			else
			{
				ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
				_screenManager.LoadScreen ("ShopScreen_1");
				maingamemanager.Screenbeforestore = "GameOverScreen";
			}
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Send_Flurry,"ResultStore",null);
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Store_ResultStore",null);
		}
		else if(item.name == "WatchVideoBtn")
		{
			// The result arrives later in BallFreeWatchVideoCallBack, not in this call.
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_Video_Ads, string.Empty, BallFreeWatchVideoCallBack);
		}
		else if(item.name == "BuyBtn")
		{
			// Equal funds are enough to buy: a price of 500 with 500 coins goes through. The gold
			// text is refreshed from coinmanager after the unlock.
			if(SuggestedBall.BallValue <= InGameCoinManager.instance.TotalCoinsInGame)
			{
				MainGameManager.instance.ballandenvironmentmanager.UnlockBallFromShop(SuggestedBall.PageNo - 1,null,null,null,null,null,false);
				TotalGoldTextMiddle.text = coinmanager.TotalCoinsInGame.ToString ();
				StartCoroutine ("ShowSucessText");
				AdsVisible (true);
			}
			else
			{
				// Without enough coins, the return screen is remembered and a coin purchase screen
				// is loaded through the object named "ScreenManager", not through _screenManager.
				maingamemanager.Screenbeforcoin = "GameOverScreen";
				if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
				{
					GameObject.Find ("ScreenManager").GetComponent<ScreenManager>().LoadScreen("CoinPurchaseforSystem");
				}
				else
				{
					GameObject.Find ("ScreenManager").GetComponent<ScreenManager>().LoadScreen("CoinPurchase");
				}
			}
		}
    }

	/// <summary>
	/// Only a status of exactly "true" counts as a watched video. Any other status leaves the count
	/// and the panel unchanged.
	/// </summary>
	void BallFreeWatchVideoCallBack(eEXTERNAL_REQ_TYPE reqType, string requestedId,string receivedStatus)
	{
		if(receivedStatus.Equals("true"))
		{
			SaveData();
			UpdateCounter();
		}		
	}
	
	/// <summary>
	/// Records the video under the suggested ball's PageNo and the "BallSelectionScreen" key, which
	/// AddBallDate and UpdateCounter also read.
	/// </summary>
	void SaveData()
	{
		GameSaveManager.instance.SetVideoCount(1, SuggestedBall.PageNo,"BallSelectionScreen");
	}

	/// <summary>
	/// Unlocks the ball once the saved count reaches its required total and hides the offer.
	/// Otherwise it refreshes the remaining count. With 3 required, the third watched video unlocks
	/// it.
	/// </summary>
	void UpdateCounter()
	{
		
		if(GameSaveManager.instance.GetVideoCount(SuggestedBall.PageNo, "BallSelectionScreen") >= MainGameManager.instance.BallTotalCountValue[SuggestedBall.PageNo - 1])
		{
			MainGameManager.instance.ballandenvironmentmanager.UnlockBallFromShop(SuggestedBall.PageNo - 1,null,null,null,null,null,true);
			
			StartCoroutine ("ShowSucessText");
			AdsVisible (true);
		}
		else
		{
			ReqVideoText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Req_Video_Count_Text") + " " + (MainGameManager.instance.BallTotalCountValue[SuggestedBall.PageNo - 1] - GameSaveManager.instance.GetVideoCount(SuggestedBall.PageNo, "BallSelectionScreen"));
			
			if(MoreText!=null)
			{
				MoreText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("More_Text");
			}
			BallVideoCount.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Free_Text") + "!!!";
		}
	}

	/// <summary>
	/// Hides the banner when the screen finishes leaving.
	/// </summary>
	public override void OnExitAnimationCompleted() 
	{
		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Hide_Banner_Ads,string.Empty,null);
	}

	/// <summary>
	/// Drives the retry-button pulse, which starts 2 seconds after the entry animation, and handles
	/// the Escape key.
	/// </summary>
	void Update()
	{
		// isTrigger is never cleared in this class, so this start happens once per screen.
		if (Time.time - startTime > 2 && !isTrigger) {
			isTrigger = true;
			isTrigger2 = true;
			isChange2 = true;
		}

		if (isTrigger) 
		{
			if(!isChange)
			{
				Vector3 previousScale = RetryBUtton.transform.localScale;
				// MoveTowards moves the whole vector at most 0.005 per frame and returns the exact
				// target once within that step. That lets Equals, an exact comparison, end each
				// leg. The distance between the two scales is about 0.065, so each leg takes 14
				// frames.
				previousScale = Vector3.MoveTowards(previousScale,endScale,0.005f);
				RetryBUtton.transform.localScale = previousScale;

				if(previousScale.Equals(endScale))
				{
					isChange = true;
				}
			}
			else 
			{
				Vector3 previousScale = RetryBUtton.transform.localScale;
				previousScale = Vector3.MoveTowards(previousScale,startScale,0.005f);
				RetryBUtton.transform.localScale = previousScale;
				
				if(previousScale.Equals(startScale))
				{
					isChange = false;
				}
			}
		}

		if (maingamemanager.isInappPurchaseRequired)
		{
		}

		// Escape repeats the Menu button's path and also hides the banner. Setting androidBack to
		// false stops a second press from loading the menu again.
		if (Input.GetKeyDown (KeyCode.Escape) && androidBack) 
		{
			if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
			{
				_screenManager.LoadScreen("MainMenu(ForAndroid)");
			}
			else
			{
				_screenManager.LoadScreen("MainMenu_1");
			}
			EventManager.OnGameOverTrigger();
			maingamemanager.SetEnvironmentPosition (false);
			maingamemanager.CheckPlayfromGamoverStore = false;
			maingamemanager.checkStorefromDifferentPage = false;
			androidBack = false;
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
		}
	}


	/// <summary>
	/// Arcade panel: the labels are fixed English strings except the total. Lifetime statistics are
	/// updated only on the round's first display, and the gold line is rebuilt every time.
	/// </summary>
	void CheckingArcadeMode()
	{
		if (maingamemanager.RunningMode == GameMode.Arcade)
		{
			Area1Text.text = "BALL SINKED :";
			Area2Text.text = "HIGHEST COMBOS :";
			Area3Text.text = "SCORE MULTIPLIER :";
			Area4Text.text = "" + TotlaScoreLocalized;
			Area1Value.text = maingamemanager.BasketSinked.ToString ();
			Area2Value.text = (maingamemanager.HighestCombos + "X").ToString ();
			Area3Value.text = ("X" + maingamemanager.MultiplierValue).ToString ();
			Area4Value.text = maingamemanager.TimeAttackScore.ToString ();
			HighScoreTextMiddle.text = string.Empty;

			if(maingamemanager.CheckGameoverPageOneTime)
			{
				// New total is this round's sinks plus the old total minus tempBasketSinked. With
				// a total of 100, temp 10 and 25 sunk, the total becomes 115.
				maingamemanager.TimeAttackTotalBallSinked = maingamemanager.BasketSinked + (maingamemanager.TimeAttackTotalBallSinked - maingamemanager.tempBasketSinked);
				gamesavemanager.UpdateIntDataInDevice("TimeAttackTotalBallSinked",maingamemanager.TimeAttackTotalBallSinked,false);
				if(maingamemanager.MultiplierValue > maingamemanager.TimeAttackHigestMultiplier)
				{
					maingamemanager.TimeAttackHigestMultiplier = maingamemanager.MultiplierValue;
					gamesavemanager.UpdateIntDataInDevice("TimeAttackHigestMultiplier",maingamemanager.TimeAttackHigestMultiplier,false);
				}
				if(maingamemanager.HighestCombos > maingamemanager.TimeAttackHigestCombos)
				{
					maingamemanager.TimeAttackHigestCombos = maingamemanager.HighestCombos;
					gamesavemanager.UpdateIntDataInDevice("TimeAttackHigestCombos",maingamemanager.TimeAttackHigestCombos,false);
				}
				// Session length is measured from gamestarttime, while the running total below
				// uses totalgamestarttime, which Retry resets.
				if(Time.time - maingamemanager.gamestarttime > maingamemanager.TimeAttackLongestSession)
				{
					maingamemanager.TimeAttackLongestSession = (Time.time - maingamemanager.gamestarttime);
					gamesavemanager.UpdateFloatDataInDevice("TimeAttackLongestSession",
					                                        maingamemanager.TimeAttackLongestSession,
					                                        false);
				}
				// The gold for the round is worked out from the final score and kept in
				// coinmanager, so later displays of this screen show the same value.
				coinmanager.coingained = maingamemanager.CalculateFinalGoldAwarded(maingamemanager.TimeAttackScore);
				maingamemanager.TimeAttackTotalSession = maingamemanager.TimeAttackTotalSession + (Time.time - maingamemanager.totalgamestarttime);
				gamesavemanager.UpdateFloatDataInDevice("TimeAttackTotalSession",maingamemanager.TimeAttackTotalSession,false);
				
				// The score is sent with a mode prefix: "1_" here, "2_" for SuddenDeath and "3_"
				// for Challenges.
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Score,"1_"+maingamemanager.TimeAttackScore + "",null);
				scoremanager.numberofSession++;
				scoremanager.UpdateAchievementList(1);
				maingamemanager.CheckGameoverPageOneTime = false;
			}
			GoldGainedText.text = GoldGainedLocalized+" : " + coinmanager.coingained.ToString ();
		}
	}

	/// <summary>
	/// SuddenDeath panel: the same steps as CheckingArcadeMode, using the SuddenDeath statistics
	/// and the "2_" score prefix.
	/// </summary>
	void CheckingSuddenDeathMode()
	{
		if (maingamemanager.RunningMode == GameMode.SuddenDeath)
		{
			Area1Text.text = "BALL SINKED :";
			Area2Text.text = "HIGHEST COMBOS :";
			Area3Text.text = "SCORE MULTIPLIER :";
			Area4Text.text = "" + TotlaScoreLocalized;
			Area1Value.text = maingamemanager.BasketSinked.ToString ();
			Area2Value.text = (maingamemanager.HighestCombos + "X").ToString ();
			Area3Value.text = ("X" + maingamemanager.MultiplierValue).ToString ();
			Area4Value.text = maingamemanager.SuddenDeathScore.ToString ();
			HighScoreTextMiddle.text = string.Empty;

			if(maingamemanager.CheckGameoverPageOneTime)
			{
				maingamemanager.SuddenDeathTotalBallSinked = maingamemanager.BasketSinked + (maingamemanager.SuddenDeathTotalBallSinked - maingamemanager.tempBasketSinked);
				gamesavemanager.UpdateIntDataInDevice("SuddenDeathTotalBallSinked",maingamemanager.SuddenDeathTotalBallSinked,false);
				if(maingamemanager.MultiplierValue > maingamemanager.SuddenDeathHigestMultiplier)
				{
					maingamemanager.SuddenDeathHigestMultiplier = maingamemanager.MultiplierValue;
					gamesavemanager.UpdateIntDataInDevice("SuddenDeathHigestMultiplier",maingamemanager.SuddenDeathHigestMultiplier,false);
				}
				if(maingamemanager.HighestCombos > maingamemanager.SuddenDeathHigestCombos)
				{
					maingamemanager.SuddenDeathHigestCombos = maingamemanager.HighestCombos;
					gamesavemanager.UpdateIntDataInDevice("SuddenDeathHigestCombos",maingamemanager.SuddenDeathHigestCombos,false);
				}
				if(Time.time - maingamemanager.gamestarttime > maingamemanager.SuddenDeathLongestSession)
				{
					maingamemanager.SuddenDeathLongestSession = (Time.time - maingamemanager.gamestarttime);
					gamesavemanager.UpdateFloatDataInDevice("SuddenDeathLongestSession",
					                                        maingamemanager.SuddenDeathLongestSession,
					                                        false);
				}
				coinmanager.coingained = maingamemanager.CalculateFinalGoldAwarded(maingamemanager.SuddenDeathScore);
				maingamemanager.SuddenDeathTotalSession = maingamemanager.SuddenDeathTotalSession + (Time.time - maingamemanager.totalgamestarttime);
				gamesavemanager.UpdateFloatDataInDevice("SuddenDeathTotalSession",maingamemanager.SuddenDeathTotalSession,false);
				
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Score,"2_"+maingamemanager.SuddenDeathScore + "",null);
				scoremanager.numberofSession++;
				scoremanager.UpdateAchievementList(1);
				maingamemanager.CheckGameoverPageOneTime = false;
			}
			GoldGainedText.text = GoldGainedLocalized+" : " + coinmanager.coingained.ToString ();
		}
	}

	/// <summary>
	/// Challenges panel: shows sinks, CheckPointIndex as stages cleared and the challenge score. On
	/// the first display it saves sinks, the longest session and the highest checkpoint reached,
	/// but no multiplier or combo records.
	/// </summary>
	void CheckingChallengeMode()
	{
		if (maingamemanager.RunningMode == GameMode.Challenges)
		{
			Area1Text.text = "BALL SINKED :";
			Area2Text.text = "STAGE CLEARED :";
			Area3Text.text = "  TOTAL SCORE : ";
			Area4Text.text = "";
			Area1Value.text = maingamemanager.BasketSinked.ToString ();
			Area2Value.text = (scoremanager.CheckPointIndex).ToString ();
			Area3Value.text = maingamemanager.ChallengeModeScore.ToString ();
			Area4Value.text = "";
			highscoreachieved = false;
			HighScoreTextMiddle.text = string.Empty;

			if(maingamemanager.CheckGameoverPageOneTime)
			{
				maingamemanager.ChallengesTotalBallSinked = maingamemanager.BasketSinked + (maingamemanager.ChallengesTotalBallSinked - maingamemanager.tempBasketSinked);
				gamesavemanager.UpdateIntDataInDevice("ChallengesTotalBallSinked",maingamemanager.ChallengesTotalBallSinked,false);

				if(Time.time - maingamemanager.gamestarttime > maingamemanager.ChallengesLongestSession)
				{
					maingamemanager.ChallengesLongestSession = (Time.time - maingamemanager.gamestarttime);
					gamesavemanager.UpdateFloatDataInDevice("ChallengesLongestSession",
					                                        maingamemanager.ChallengesLongestSession,
					                                        false);
				}
				if(scoremanager.CheckPointIndex > maingamemanager.HighestCheckPoint)
				{
					maingamemanager.HighestCheckPoint = scoremanager.CheckPointIndex;
					gamesavemanager.UpdateIntDataInDevice("HighestCheckPoint",maingamemanager.HighestCheckPoint,false);
				}

				coinmanager.coingained = maingamemanager.CalculateFinalGoldAwarded(maingamemanager.ChallengeModeScore);
				maingamemanager.ChallengesTotalSession = maingamemanager.ChallengesTotalSession + (Time.time - maingamemanager.totalgamestarttime);
				gamesavemanager.UpdateFloatDataInDevice("ChallengesTotalSession",maingamemanager.ChallengesTotalSession,false);
				
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Score,"3_"+maingamemanager.ChallengeModeScore,null);
				scoremanager.numberofSession++;
				scoremanager.UpdateAchievementList(1);
				maingamemanager.CheckGameoverPageOneTime = false;
			}
			GoldGainedText.text = GoldGainedLocalized+" : " + coinmanager.coingained.ToString ();
		}
	}

	/// <summary>
	/// Writes both the current position and the entry animation's end position. Without the second,
	/// the animation would move the header back to its old end point.
	/// </summary>
	void SetPositionWithAdd()
	{
		if (InGameCoinManager.instance.checkRemoveAdds) 
		{
			HeaderBG.transform.localPosition = headerbgpositionwithAdd;
			HeaderText.transform.localPosition = headertextpositionwithAdd;
			
			HeaderBG.GetComponent<MenuItemEntryAnim>()._EndPos = headerbgpositionwithAdd;
			HeaderText.GetComponent<MenuItemEntryAnim>()._EndPos = headertextpositionwithAdd;
		} 
		else 
		{
			HeaderBG.transform.localPosition = headerbgpositionwithoutAdd;
			HeaderText.transform.localPosition = headertextpositionwithoutAdd;
			HeaderBG.GetComponent<MenuItemEntryAnim>()._EndPos = headerbgpositionwithoutAdd;
			HeaderText.GetComponent<MenuItemEntryAnim>()._EndPos = headertextpositionwithoutAdd;
		}
	}

	/// <summary>
	/// Turns every child button on or off and sets androidBack to match. With no child buttons the
	/// loop body never runs, so androidBack is left unchanged.
	/// </summary>
	public void CheckButton(bool status)
	{
		GUIItemButton[] itemButton = transform.GetComponentsInChildren<GUIItemButton>();
		
		foreach(GUIItemButton button in itemButton)
		{
			if(status)
			{
				button.enabled = true;
				androidBack = true;
			}
			else
			{
				button.enabled = false;
				androidBack = false;
			}
		}
	}

	/// <summary>
	/// Shows the unlocked message at once, then the keep-playing message one second later.
	/// </summary>
	IEnumerator ShowSucessText()
	{
		if (SucessText != null) 
		{
			SucessText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Unlocked_Sucess");
		}
		yield return new WaitForSeconds (1f);
		if(GoUnlockedText!=null)
		{
			GoUnlockedText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Keep_Play");
		}
		StopCoroutine ("ShowSucessText");
	}

	public void OnApplicationPause(bool pause)
	{

	}

}
