/*
 * Runs the offer screen that sells extra seconds (arcade) or extra lives (sudden death) for coins,
 * a rewarded video or a free share award, while a countdown (11 seconds by default) runs toward
 * the game-over screen. Start fills the labels and coin prices from MainGameManager's upgrade
 * state. Update runs the visible countdown. OnSelectedEvent sends each button press to a purchase,
 * the coin store, a processing popup or the game-over screen. Each successful grant adds to
 * TimeManaging.count or MainGameManager.Life, stores the amount in TimeOrLifeValue, increments
 * getmorecoinvaluecounter and opens the AddLifeOrTIme popup. OnPause and OnResume shift the timer
 * origin so paused time is not counted, and WatchVideoCallBack runs when the video-ad request
 * answers.
 */
using UnityEngine;
using System;
using SmartLocalization;



/// <summary>
/// Extends GUIItemsManager and uses its meState, _screenManager and Init; button presses arrive
/// through the OnSelectedEvent override.
/// </summary>
public class GetMoreTimeGUIItemsManager : GUIItemsManager 
{
	/// <summary>
	/// Offer rows are matched to pressed buttons by ItemName. Start reads and writes elements 0 and
	/// 1, so the array needs at least two entries, and their TimeCoinValue and LifeCoinValue are
	/// overwritten there with MainGameManager prices.
	/// </summary>
	public GetMoreTimeValue[] getmoretimevalue;
	public GUIText Extra1Text;
	public GUIText Extra3TexT;
	public GUIText Extra2Text;
	public GUIText Extra4TexT;
	public GUIText SecorLife1,SecondLife3;
	public GUIText SecorLife2,SecondLife4;
	public GUITexture ExtraFreeInternetEvents;
	public GUIText Extra3Text,SecorLife3;
	public GUIItemButton ExtraFreeButton;

	public GUIText CoinValue1;
	public GUIText CoinValue2;

	public GUIText TimerText;
	public GUIText TotalCoinText;
	public GUIText GetNowText1;
	public GUIText GetNowText2;
	public GUIText HeadingText;
	public GUIText PageDetails;
	public GUIText GetMoreText;
	private MainGameManager maingamemanager;
	private InGameCoinManager coinmanager;
	private TimeManaging timemanaging;
	public float timer;
	/// <summary>
	/// countdown is the number of seconds left on screen and count is its starting amount; Update
	/// recomputes countdown as count minus the seconds since timer.
	/// </summary>
	public float countdown=11f,count=11f;
	public float countdowntime;
	private bool isStop=true;
    [SerializeField]
    private GameObject VideoBtn;
    [SerializeField]
    private GameObject WatchVideoText;
    [SerializeField]
    private GameObject VideoBtnText;
    [SerializeField]
    private GameObject CoinBtnText;
    [SerializeField]
    private GameObject CoinBtn;
    [SerializeField]
    private GameObject CoinValueText;
    [SerializeField]
    private GameObject GoldBG;

    public GUIItemButton AddCoin;
    private bool resumeRecording;
    /// <summary>
    /// Amount granted by the last purchase, video or free award, in seconds or lives depending on
    /// the mode; it is set just before the AddLifeOrTIme popup opens.
    /// </summary>
    public int TimeOrLifeValue;
      
    /// <summary>
    /// Set in Awake, before any Start runs, so other components can reach the current screen; a
    /// later instance overwrites it.
    /// </summary>
    public static GetMoreTimeGUIItemsManager instance = null;
    public GameObject _ShareBg, _ShareText,_ShareFife,_SharePlus;
    public GameObject _AddCoinBtn;
    public GameObject _SkipBtn;
    /// <summary>
    /// While false, Update leaves countdown frozen at its last value; OnPause clears it and
    /// OnResume sets it again.
    /// </summary>
    public bool IsTimeRun=true;
    [SerializeField]
    int TimeOnWV=10;
    [SerializeField]
    int LifeOnWV=3;

    void Awake()
    {
        instance = this;
    }

    void Start()
	{
		// The top banner requested here is hidden again by OnExitAnimationCompleted and by the
		// SkipBG button.
		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);

		Init ();

		// Custom builds swap the share, add-coin and video controls for the coin button set; other
		// builds hide the coin button set and keep the video controls.
		if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom) 
		{
			_ShareBg.SetActive (false);
			_ShareFife.SetActive (false);
			_SharePlus.SetActive (false);
			_ShareText.SetActive (false);
			_AddCoinBtn.SetActive (false);
            VideoBtn.SetActive(false);
            WatchVideoText.SetActive(false);
            VideoBtnText.SetActive(false);
            CoinBtnText.SetActive(true);
            CoinBtn.SetActive(true);
            CoinValueText.SetActive(true);
		}
        else
        {
            CoinBtnText.SetActive(false);
            CoinBtn.SetActive(false);
            CoinValueText.SetActive(false);

        }

        if (MainGameManager.instance.eLanguage == LanGuage.Persian)
        {
            if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
            {
                if (GoldBG != null)
                {
                    GoldBG.SetActive(true);
                }
            }
        }
		// The share widgets are hidden here for every build type, so they stay off even outside
		// the Custom branch above.
		_ShareBg.SetActive (false);
		_ShareFife.SetActive (false);
		_SharePlus.SetActive (false);
		_ShareText.SetActive (false);

		// These singletons are cached only here, so the handlers and callbacks below depend on
		// Start having run; the code above reads MainGameManager.instance directly because the
		// cache is still empty at that point.
		maingamemanager = MainGameManager.instance;
		coinmanager = InGameCoinManager.instance;
		timemanaging = TimeManaging.instance;
		IsTimeRun = true;
		// When in-app purchase is not required, the add-coin button is disabled and its texture is
		// removed, and the low-coin path in OnSelectedEvent opens no store.
		if(!maingamemanager.isInappPurchaseRequired)
		{
			AddCoin.setDisabled(true);	
			AddCoin.gameObject.GetComponent<GUITexture>().texture=null;	
		}
		maingamemanager.CalculateGetMoreCoinValue ();
		_SkipBtn.GetComponent<GUIText>().fontSize=40;
		TotalCoinText.text = coinmanager.TotalCoinsInGame.ToString();

		// timer marks the origin of the countdown; Update measures from it, and OnResume pushes it
		// forward by the paused time.
		timer = Time.time;
		TimerText.text = ((int)(countdown)).ToString();
		if (maingamemanager.RunningMode == GameMode.Arcade) {
			HeadingText.text=LanguageManager.Instance.GetTextValue("NotEnoughTime_TimeAttack");
			PageDetails.text=LanguageManager.Instance.GetTextValue("TimeOver_Details_TimeAttack");

			// Persian fills a second set of labels (SecondLife3/4 and Extra3TexT/Extra4TexT),
			// while other languages fill SecorLife1/2 and Extra1Text/Extra2Text.
			if(LanguageManager.Instance.LoadedLanguage.Equals("fa-IR"))
			{
				SecondLife3.text=LanguageManager.Instance.GetTextValue("SecText_Result_TimeAttack");
				SecondLife4.text=LanguageManager.Instance.GetTextValue("SecText_Result_TimeAttack");
				Extra3TexT.text="+" + getmoretimevalue[0].AddTimeValue.ToString ();
				Extra4TexT.text="+" + getmoretimevalue[1].AddTimeValue.ToString ();
			}
			else
			{
				SecorLife1.text=LanguageManager.Instance.GetTextValue("SecText_Result_TimeAttack");
				SecorLife2.text=LanguageManager.Instance.GetTextValue("SecText_Result_TimeAttack");
				Extra1Text.text="+" + getmoretimevalue[0].AddTimeValue.ToString ();
				Extra2Text.text="+" + getmoretimevalue[1].AddTimeValue.ToString ();
			}
			// Each bought upgrade lowers both prices by the CoinUpgrade of the newest upgrade
			// reached, at index currentUpgrade - 1. For example, a base price of 50 with
			// CoinUpgrade 10 costs 40. The results are stored into the rows, so OnSelectedEvent
			// checks coins against the same numbers shown.
			if (maingamemanager.TimeUpgrades.currentUpgrade > 0) {
				getmoretimevalue[0].TimeCoinValue=maingamemanager.getmoretimevalue1 - maingamemanager.TimeUpgrades.totalUpgrade[maingamemanager.TimeUpgrades.currentUpgrade - 1].CoinUpgrade;
				getmoretimevalue[1].TimeCoinValue=maingamemanager.getmoretimevalue2 - maingamemanager.TimeUpgrades.totalUpgrade[maingamemanager.TimeUpgrades.currentUpgrade - 1].CoinUpgrade;
				CoinValue1.text=getmoretimevalue[0].TimeCoinValue.ToString();
				CoinValue2.text=getmoretimevalue[1].TimeCoinValue.ToString();
			}
			else
			{
                getmoretimevalue[0].TimeCoinValue = maingamemanager.getmoretimevalue1;
                getmoretimevalue[1].TimeCoinValue = maingamemanager.getmoretimevalue2;
				CoinValue1.text=maingamemanager.getmoretimevalue1.ToString();
				CoinValue2.text=maingamemanager.getmoretimevalue2.ToString();
			}

			// The free award row shows the amount from element 0, which FreeTimeOrLifeSucceeded
			// later grants.
			FreeCoinsAwardManager.Instance.SelectRandomFreeInternetEvents (ExtraFreeInternetEvents, Extra3Text, "+" + getmoretimevalue [0].AddTimeValue.ToString (), SecorLife3, "SEC",ExtraFreeButton,false);

		} else {
			// Sudden death follows the arcade branch, but with lives, LifeUpgrades and the
			// getmorelife prices.
			HeadingText.text=LanguageManager.Instance.GetTextValue("NotEnoughLife_SuddenDeath");
			PageDetails.text=LanguageManager.Instance.GetTextValue("GameOver_Info_SuddenDeath");
			if(LanguageManager.Instance.LoadedLanguage.Equals("fa-IR"))
			{
				SecondLife3.text=LanguageManager.Instance.GetTextValue("LifeText_Result_Sudden");
				SecondLife4.text=LanguageManager.Instance.GetTextValue("LifeText_Result_Sudden");

				Extra3TexT.text="+" + getmoretimevalue[0].AddLifeValue.ToString ();
				Extra4TexT.text="+" + getmoretimevalue[1].AddLifeValue.ToString ();
			}
			else
			{
				SecorLife1.text=LanguageManager.Instance.GetTextValue("LifeText_Result_Sudden");
				SecorLife2.text=LanguageManager.Instance.GetTextValue("LifeText_Result_Sudden");
				Extra1Text.text="+" + getmoretimevalue[0].AddLifeValue.ToString ();
				Extra2Text.text="+" + getmoretimevalue[1].AddLifeValue.ToString ();
			}
			if (maingamemanager.LifeUpgrades.currentUpgrade > 0) {
				getmoretimevalue[0].LifeCoinValue=maingamemanager.getmorelifevalue1 - maingamemanager.LifeUpgrades.totalUpgrade[maingamemanager.LifeUpgrades.currentUpgrade - 1].CoinUpgrade;
				getmoretimevalue[1].LifeCoinValue=maingamemanager.getmorelifevalue2 - maingamemanager.LifeUpgrades.totalUpgrade[maingamemanager.LifeUpgrades.currentUpgrade - 1].CoinUpgrade;
				CoinValue1.text=getmoretimevalue[0].LifeCoinValue.ToString();
				CoinValue2.text=getmoretimevalue[1].LifeCoinValue.ToString();
			}
			else
			{
                getmoretimevalue[0].LifeCoinValue = maingamemanager.getmorelifevalue1;
                getmoretimevalue[1].LifeCoinValue = maingamemanager.getmorelifevalue2;
				CoinValue1.text=maingamemanager.getmorelifevalue1.ToString();
				CoinValue2.text=maingamemanager.getmorelifevalue2.ToString();
			}
			FreeCoinsAwardManager.Instance.SelectRandomFreeInternetEvents (ExtraFreeInternetEvents, Extra3Text, "+" + getmoretimevalue [0].AddLifeValue.ToString (), SecorLife3, "LIFE",ExtraFreeButton,false);
		}
    }
	public void OnSubScreenSelectedEvent(GUIItem item)
	{
		if(meState != eGUI_ITEMS_MANAGER_STATE.Settled)
			return;
		
		
	}

    /// <summary>
    /// Callback for the rewarded video request; only the status string "true" grants anything. It
    /// charges no coins, sends no analytics and leaves gamestart, isFromStarting and
    /// resumeRecording unchanged, but it still advances index1.
    /// </summary>
    void WatchVideoCallBack(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
    {
        if (receivedStatus.Equals("true"))
        {
            if (maingamemanager.RunningMode == GameMode.Arcade)
            {
                // TimerCount shows the amount just added, not the new total.
                timemanaging.count = timemanaging.count + TimeOnWV;
                TimeOrLifeValue = TimeOnWV;
                maingamemanager.hudmanager.TimerCount.text = TimeOnWV.ToString();
                maingamemanager.getmorecoinvaluecounter++;
                GameObject screenObject = Instantiate(FreeCoinsAwardManager.Instance.PopupScreenManager) as GameObject;
                ScreenManager sManager = screenObject.GetComponent<ScreenManager>();
                sManager.LoadScreen("AddLifeOrTIme");
                maingamemanager.index1 += 1;
            }
            else
            {
                maingamemanager.Life = maingamemanager.Life + LifeOnWV;
                TimeOrLifeValue = LifeOnWV;
                maingamemanager.hudmanager.TimerCount.text = LifeOnWV.ToString();
                maingamemanager.getmorecoinvaluecounter++;
                GameObject screenObject = Instantiate(FreeCoinsAwardManager.Instance.PopupScreenManager) as GameObject;
                ScreenManager sManager = screenObject.GetComponent<ScreenManager>();
                sManager.LoadScreen("AddLifeOrTIme");
                maingamemanager.index1 += 1;
            }
        }

    }
	/// <summary>
	/// Handles a press only after the screen has settled and a screen manager is set. The press is
	/// first matched against the offer rows, then separately against the AddCoins, GetNow3 and
	/// SkipBG names.
	/// </summary>
	public override void OnSelectedEvent (GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
            SoundManager.instance.ButtonClickSoundEvent();
            
			foreach(GetMoreTimeValue getmoretime in getmoretimevalue)
			{
				
				if(item.name == getmoretime.ItemName)
				{
					// Balls move to the NonSelectedBall layer on any matching offer press,
					// including one that fails for lack of coins.
					foreach(GameObject g in maingamemanager.GeneratedBalls)
					{
						g.layer=LayerMask.NameToLayer ("NonSelectedBall");
					}
                    // The video request is reached only if an offer row has the ItemName
                    // "WatchVideo"; its result arrives later in WatchVideoCallBack.
                    if (((GUIItem)item).name == "WatchVideo")
                    {
                        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, string.Empty, WatchVideoCallBack);
                    }
					else if(maingamemanager.RunningMode == GameMode.Arcade)
					{
						// Coins must cover the full price; with 40 coins and a price of 40 the
						// purchase goes through and leaves 0.
						if(coinmanager.TotalCoinsInGame >= getmoretime.TimeCoinValue)
						{
							timemanaging.count = timemanaging.count + getmoretime.AddTimeValue;
							TimeOrLifeValue=getmoretime.AddTimeValue;
							coinmanager.UpdateTotalCoinValue(-getmoretime.TimeCoinValue);

							maingamemanager.hudmanager.TimerCount.text = getmoretime.AddTimeValue.ToString();

							TotalCoinText.text = coinmanager.TotalCoinsInGame.ToString();
							
							maingamemanager.getmorecoinvaluecounter++;
							GameObject screenObject = Instantiate(FreeCoinsAwardManager.Instance.PopupScreenManager) as GameObject;
							ScreenManager sManager = screenObject.GetComponent<ScreenManager>();
							sManager.LoadScreen("AddLifeOrTIme");
							resumeRecording=true;
							// GetNow1 events include and advance index1, and every other row uses
							// index2; both counters return to zero when the round ends through
							// SkipBG or Update.
							if(getmoretime.ItemName=="GetNow1")
							{
								ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,("MoreTime10 "+maingamemanager.index1).ToString(),null);
								ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,("GetMore_Time_MoreTime10_"+maingamemanager.index1).ToString() ,null);
								maingamemanager.index1+=1;
							}
							else
							{
								ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,("MoreTime20 "+maingamemanager.index2).ToString(),null);
								ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,("GetMore_Time_MoreTime20_"+maingamemanager.index2).ToString() ,null);
								maingamemanager.index2+=1;
							}
						}
						else
						{
							// Without enough coins, the player goes to the store only if in-app
							// purchase is required, and Screenbeforcoin names the page to return
							// to; otherwise no grant and no screen change happens.
							if(maingamemanager.isInappPurchaseRequired)
							{
								if (MainGameManager.instance.eLanguage == LanGuage.Persian)
								{
									MainGameManager.instance.Screenbeforcoin = "GetMoreScreen";
								}
								else
								{
									MainGameManager.instance.Screenbeforcoin = "GetMoreTimesScreen";
								}
								if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
								{
									// Custom builds find the scene object named ScreenManager
									// instead of using this screen's _screenManager.
									GameObject.Find("ScreenManager").GetComponent<ScreenManager>().LoadScreen("CoinPurchaseforSystem");
								}
								else
								{
									_screenManager.LoadScreen("CoinPurchase");
								}
							}
						}
					}
					else if(maingamemanager.RunningMode == GameMode.SuddenDeath)
					{
						foreach(GameObject g in maingamemanager.GeneratedBalls)
						{
							g.layer=LayerMask.NameToLayer ("NonSelectedBall");
						}
						
						if(coinmanager.TotalCoinsInGame >= getmoretime.LifeCoinValue)
						{
							// Lives are added to MainGameManager.Life rather than to
							// TimeManaging.count.
							maingamemanager.Life = maingamemanager.Life + getmoretime.AddLifeValue;
							TimeOrLifeValue=getmoretime.AddLifeValue;
							coinmanager.UpdateTotalCoinValue(-getmoretime.LifeCoinValue);
							
							maingamemanager.hudmanager.TimerCount.text = getmoretime.AddLifeValue.ToString();
							
							TotalCoinText.text = coinmanager.TotalCoinsInGame.ToString();
							
							maingamemanager.getmorecoinvaluecounter++;
							GameObject screenObject = Instantiate(FreeCoinsAwardManager.Instance.PopupScreenManager) as GameObject;
							ScreenManager sManager = screenObject.GetComponent<ScreenManager>();
							sManager.LoadScreen("AddLifeOrTIme");
							resumeRecording=true;
							if(getmoretime.ItemName=="GetNow1")
							{
								ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,("MoreLife2 "+maingamemanager.index1).ToString(),null);
								ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,("GetMore_Life_MoreLife2_"+maingamemanager.index1).ToString() ,null);
								maingamemanager.index1+=1;
							}
							else
							{
								ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,("MoreLife5 "+maingamemanager.index2).ToString(),null);
								ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,("GetMore_Life_MoreLife5_"+maingamemanager.index2).ToString() ,null);
								maingamemanager.index2+=1;
							}
						}
						else
						{
							if(maingamemanager.isInappPurchaseRequired)
							{
								if (MainGameManager.instance.eLanguage == LanGuage.Persian)
								{
									MainGameManager.instance.Screenbeforcoin = "GetMoreScreen";
								}
								else
								{
									MainGameManager.instance.Screenbeforcoin = "GetMoreTimesScreen";
								}
								if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
								{
									GameObject.Find("ScreenManager").GetComponent<ScreenManager>().LoadScreen("CoinPurchaseforSystem");
								}
								else
								{
									_screenManager.LoadScreen("CoinPurchase");
								}
							}
						}
					}
					// These flags are cleared after every matching offer press, whether it
					// granted, opened the store or changed nothing.
					maingamemanager.gamestart = false;	
					maingamemanager.isFromStarting=false;
				}
			}
			

			// AddCoins opens the store and logs the visit whatever the coin balance or the in-app
			// purchase setting.
			if (((GUIItem)item).name == "AddCoins") {
				if (MainGameManager.instance.eLanguage == LanGuage.Persian)
				{
					MainGameManager.instance.Screenbeforcoin = "GetMoreScreen";
				}
				else
				{
					MainGameManager.instance.Screenbeforcoin = "GetMoreTimesScreen";
				}
				if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
				{
					GameObject.Find("ScreenManager").GetComponent<ScreenManager>().LoadScreen("CoinPurchaseforSystem");
				}
				else
				{
					_screenManager.LoadScreen("CoinPurchase");
				}
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "CoinsfromGetMore", null);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, ("InApp_GetMoreCoins_CoinsfromGetMore"), null);
			}		
            else if (((GUIItem)item).name == "GetNow3")
			{
				// GetNow3 logs a screen view chosen by CurrentGameMode and opens ProcessingScreen
				// in a new popup; a mode string other than the two checked logs nothing but still
				// opens the popup.
				if (MainGameManager.instance.CurrentGameMode == "TimeAttack")
				{
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "Time", null);
				}
				if (MainGameManager.instance.CurrentGameMode == "SuddenDeath")
				{
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "Life", null);
				}
			    foreach (GameObject g in maingamemanager.GeneratedBalls)
			    {
			        g.layer = LayerMask.NameToLayer("NonSelectedBall");
			    }
			    GameObject screenObject = Instantiate(FreeCoinsAwardManager.Instance.PopupScreenManager) as GameObject;
			    ScreenManager sManager = screenObject.GetComponent<ScreenManager>();
			    sManager.LoadScreen("ProcessingScreen");
			}
			else if (((GUIItem)item).name == "SkipBG")
			{
				// Skipping ends the offer the same way as the countdown running out: offer
				// counters reset, the game-over page is flagged, basket speed goes back to its
				// first step and both indexes go to zero. Only this path also hides the banner.
				maingamemanager.getmorecoinvaluecounter=0;
				maingamemanager.getmorecoinvalueindex=1;
				maingamemanager.CheckGameoverPageOneTime=true;
				
				if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
				{
					_screenManager.LoadScreen("GameOverScreen2");
				}
				else
				{
					_screenManager.LoadScreen("GameOverScreen");
				}
				BasketHandling.instance.currentspeed=BasketHandling.instance.speedtomove[0];
				maingamemanager.index1 = 0;
				maingamemanager.index2 = 0;
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);

			}
		}
	}
	
	/// <summary>
	/// Hides the banner requested in Start once the screen's exit animation finishes.
	/// </summary>
	public override void OnExitAnimationCompleted ()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads,string.Empty,null);

	}
	// Update is called once per frame
	void Update () {
		if(IsTimeRun)
		{
			// Example: with count 11 and 3.4 seconds since timer, countdown is 7.6 and the label
			// reads 7. The int cast truncates toward zero, so the label still reads 0 just after
			// countdown drops below 0.
			countdowntime = Time.time- timer;
			countdown = count - countdowntime;
		}
		TimerText.text=((int)(countdown)).ToString();
		// isStop lets the game-over screen load only once, even though Update keeps running after
		// countdown goes below zero. The back key ends the round the same way.
		if((countdown<0 || Input.GetKeyDown(KeyCode.Escape)) && isStop)
		{
			// Same reset as the SkipBG button, except that the banner is not hidden.
			maingamemanager.getmorecoinvaluecounter=0;
			maingamemanager.getmorecoinvalueindex=1;
			maingamemanager.CheckGameoverPageOneTime=true;
			
			if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
			{
				_screenManager.LoadScreen("GameOverScreen2");
			}
			else
			{
				_screenManager.LoadScreen("GameOverScreen");
			}
			BasketHandling.instance.currentspeed=BasketHandling.instance.speedtomove[0];
			maingamemanager.index1 = 0;
			maingamemanager.index2 = 0;
			isStop=false;

		}

		
	}

	/// <summary>
	/// Records the moment of pausing and freezes the countdown; a later OnResume turns this
	/// timestamp into a duration, so the two must be called in pairs.
	/// </summary>
	public void OnPause()
	{
		elaspsedtime=Time.time;
		IsTimeRun=false;
		
	}
	public float elaspsedtime;
	/// <summary>
	/// Adds the paused duration to timer so that Update's elapsed time skips the pause. For
	/// example, pausing at 20.0 and resuming at 25.0 moves timer forward 5 seconds, and countdown
	/// continues from where it stopped. This needs a prior OnPause, because the field must hold the
	/// pause start.
	/// </summary>
	public void OnResume()
	{
		elaspsedtime=(Time.time-elaspsedtime);
		timer=timer+elaspsedtime;
		IsTimeRun=true;
	}
	/// <summary>
	/// Enables or disables every GUIItemButton on this object and its children at once; by Unity's
	/// default, GetComponentsInChildren skips inactive children.
	/// </summary>
	public void CheckButton(bool status)
	{
		GUIItemButton[] itemButtons =GetComponentsInChildren<GUIItemButton>();
		foreach(GUIItemButton g in itemButtons)
		{
			if(status)
			{
				g.enabled=true;
			}
			else
			{
				g.enabled=false;
			}
		}
	}
	
	public void OnApplicationPause(bool pause)
	{
	}

	/// <summary>
	/// Grants the free award's amount, always taken from element 0. For Facebook, Twitter and
	/// Google Plus it then marks the used channel in device data and in FreeCoinsAwardManager's
	/// event entries 0, 1 and 3, and disables the free button. WatchAVideo and other types grant
	/// without recording anything.
	/// </summary>
	public void FreeTimeOrLifeSucceeded()
	{
		if(maingamemanager.RunningMode == GameMode.Arcade)
		{
			timemanaging.count =  timemanaging.count+getmoretimevalue[0].AddTimeValue;
			TimeOrLifeValue=getmoretimevalue[0].AddTimeValue;
			maingamemanager.hudmanager.TimerCount.text = getmoretimevalue[0].AddTimeValue.ToString();
			maingamemanager.getmorecoinvaluecounter++;
            switch (FreeCoinsAwardManager.Instance.typesoffreeawards)
            {
		
		    case TypesOfFreeAwards.FacebookShare:
				GameSaveManager.instance.UpdateIntDataInDevice("FBShare",1,false);
                FreeCoinsAwardManager.Instance.totalinternetsharingevents[0].IsAvailable = false;
                ExtraFreeButton.setDisabled(true);
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, ("Social_GameShare_FBShare"), null);
		    break;
		    case TypesOfFreeAwards.TwitterShare:
                GameSaveManager.instance.UpdateIntDataInDevice("TwitterShare", 1, false);
                FreeCoinsAwardManager.Instance.totalinternetsharingevents[1].IsAvailable = false;
                ExtraFreeButton.setDisabled(true);
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, ("Social_GameShare_TwitterShare"), null);
		    break;
            case TypesOfFreeAwards.WatchAVideo:
		
		    break;
		    case TypesOfFreeAwards.GooglePlusShare:
				GameSaveManager.instance.UpdateIntDataInDevice("GooglePlus",1,false);
                FreeCoinsAwardManager.Instance.totalinternetsharingevents[3].IsAvailable = false;
                ExtraFreeButton.setDisabled(true);
		    break;
		    default:
		
		    break;
            }
		}
		else if(maingamemanager.RunningMode == GameMode.SuddenDeath)
		{
			maingamemanager.Life = maingamemanager.Life+getmoretimevalue[0].AddLifeValue;
			TimeOrLifeValue=getmoretimevalue[0].AddLifeValue;
			maingamemanager.hudmanager.TimerCount.text = getmoretimevalue[0].AddLifeValue.ToString();
			maingamemanager.getmorecoinvaluecounter++;
            switch (FreeCoinsAwardManager.Instance.typesoffreeawards)
            {
		    case TypesOfFreeAwards.FacebookShare:
				GameSaveManager.instance.UpdateIntDataInDevice("FBShare",1,false);
                FreeCoinsAwardManager.Instance.totalinternetsharingevents[0].IsAvailable = false;
                ExtraFreeButton.setDisabled(true);
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, ("Social_GameShare_FBShare"), null);
		    break;
		    case TypesOfFreeAwards.TwitterShare:
				GameSaveManager.instance.UpdateIntDataInDevice("TwitterShare",1,false);
                FreeCoinsAwardManager.Instance.totalinternetsharingevents[1].IsAvailable = false;
                ExtraFreeButton.setDisabled(true);
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, ("Social_GameShare_TwitterShare"), null);
		    break;
		    case TypesOfFreeAwards.WatchAVideo:
		
		    break;
		    case TypesOfFreeAwards.GooglePlusShare:
				GameSaveManager.instance.UpdateIntDataInDevice("GooglePlus",1,false);
                FreeCoinsAwardManager.Instance.totalinternetsharingevents[3].IsAvailable=false;
                ExtraFreeButton.setDisabled(true);
		    break;
		    default:
		
		    break;
            }
		}
       
		// The popup and flag reset run even when the mode is neither Arcade nor SuddenDeath, in
		// which case nothing is granted.
		resumeRecording=true;
		GameObject screenObject = Instantiate(FreeCoinsAwardManager.Instance.PopupScreenManager) as GameObject;
		ScreenManager sManager = screenObject.GetComponent<ScreenManager>();
		sManager.LoadScreen("AddLifeOrTIme");
		
		maingamemanager.gamestart = false;	
		maingamemanager.isFromStarting=false;
	}

   
}
