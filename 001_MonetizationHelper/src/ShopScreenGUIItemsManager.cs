/*
 * Runs the shop screen, where balls, environments and upgrades are bought with in-game coins or
 * earned by watching rewarded video ads. Start caches the game and save managers and creates a
 * sub-screen manager for the item pages. Callers then pass a 1-based page number and a screen name
 * through GetInitalValues or PageSwipeEvent, and CheckStatus uses them to show either the video-ad
 * panel or an "unlocked"/"upgraded" message. The video callback adds to a saved per-page count,
 * and UpdateVideoCountValue compares that count with a required count to unlock or upgrade.
 * OnSelectedEvent routes taps by item name, and Update pulses the Play button and handles the
 * Escape key.
 */
using UnityEngine;
using System.Collections;
using SmartLocalization;
public class ShopScreenGUIItemsManager : GUIItemsManager
{
	/// <summary>
	/// Static handle to the shop screen, assigned in Awake, so the most recently awakened shop
	/// screen overwrites any earlier one.
	/// </summary>
	public	static	ShopScreenGUIItemsManager	instance;
	public	GameObject	ShopSubScreenManager;
	/// <summary>
	/// Copy of ShopSubScreenManager created in Start; every path that leaves the shop closes it
	/// first.
	/// </summary>
	public	GameObject	tempsubscreenmanager;
	public	GameObject	PlayButton;
	public	GameObject	PlayText;
	public	GameObject	BackText;
	/// <summary>
	/// Cached in Start; CheckStatus, UpdateUpgradeText and OnSelectedEvent dereference it, so they
	/// need Start to have run.
	/// </summary>
	MainGameManager	maingamemanager;
	GameSaveManager	gamesavemanager;
	public	GUIItemButton	Addcoin;
	public	GUIText		TotalCoinText;
	/// <summary>
	/// Set when the entry animation completes; Update waits two seconds from this time before the
	/// Play button starts pulsing.
	/// </summary>
	private	float		startTime;
	/// <summary>
	/// Direction of the Play button pulse: false grows toward endScale, true shrinks back to
	/// startScale.
	/// </summary>
	private	bool		isChange;
	/// <summary>
	/// Latched true once two seconds have passed since startTime; nothing in this class resets it.
	/// </summary>
	private	bool		isTrigger;
	public	GameObject	_FreeText;
	public	GameObject	_FreeGold;
	public  GameObject  _FreeBtn;
	/// <summary>
	/// Gates the Escape key so that one press is handled once; set by OnEntryAnimationCompleted and
	/// CheckButton(true), and cleared after handling.
	/// </summary>
	private	bool		androidBack = false;
	private	bool		startRecord = false;
	public	GameObject  _AddCoinBtn;
	// Shop Customization
	[SerializeField]
	private	GUIText		BallText;
	[SerializeField]		
	private	GUIText		EnvironmentText;
	[SerializeField]		
	private	GUIText		UpgradeText;
	[SerializeField]		
	private	GUIText		UnlockNowText;
	[SerializeField]		
	private	GameObject[]	AdsObject;
	[SerializeField]		
	private	GameObject		AdsBg;
	[SerializeField]		
	private	GUIText		GiveMsgToGame;
	[SerializeField]		
	private	GUIText		SucessText;
	[SerializeField]		
	private	GameObject		GoTray;
	/// <summary>
	/// 1-based page of the current item; array lookups use PageNO-1, so page 1 reads element 0.
	/// </summary>
	private	int		PageNO;
	[SerializeField]
	private	string	ScreenName;
	public	GUIText	VideoCountText;
	[SerializeField]		
	private	int[]	EnviromentCount;
	[SerializeField]		
	private	int[]	UpgradeCount;
	/// <summary>
	/// Set by PlayVideoCallBack on the upgrade screen so that the next UpdateVideoCountValue
	/// applies the upgrade logic once, then cleared there.
	/// </summary>
	private	bool	mUpGradeVideoBtn;
	[SerializeField]		
	private	GUIText	ItemPrice;
	[SerializeField]		
	private	GUIText	MoreText;
	[SerializeField]		
	private	GUIText	PostText;
	[SerializeField]		
	private	GUITexture	_VideoIcon;

	/// <summary>
	/// Bounds of the Play button pulse; Update moves the local scale back and forth between these
	/// two vectors.
	/// </summary>
	private	Vector3 startScale = new Vector3(0.6355685f, 0.09008746f, 1f);
	private	Vector3 endScale = new Vector3(0.7f, 0.1f, 1f);
	
	void Awake()
	{
		instance = this;
		// Reports the store screen to analytics as soon as the object wakes, before Start runs.
		ExternalInterfaceHandler.Instance.SendRequest( eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen ,"Store",null );
		HideAddCoinBtn();
	}

	/// <summary>
	/// Fixed font sizes applied by ChangeTextSize when the language is Persian.
	/// </summary>
	void ChangeFontSize()
	{
		BackText.GetComponent<GUIText>().fontSize = 90;
		_FreeText.GetComponent<GUIText>().fontSize = 85;
		PlayText.GetComponent<GUIText>().fontSize = 110;
		BallText.fontSize = 80;
		EnvironmentText.fontSize = 80;
		UpgradeText.fontSize = 80;
		UnlockNowText.fontSize = 60;
	}

	/// <summary>
	/// Clears MoreText whichever way pValue goes; UpdateVideoCountValue writes it again when the
	/// panel is shown.
	/// </summary>
	private	void AdsVisibility(bool pValue)
	{
		if( MoreText != null )
		{
			MoreText.text = string.Empty;
		}

		for( int i = 0 ; i < AdsObject.Length ; ++i)
		{
			AdsObject[i].SetActive(pValue);
		} 
	}
	
	/// <summary>
	/// Does nothing on the Custom build, where Start hides the free-video widgets.
	/// </summary>
	public void GetInitalValues(int pPageCount , string pScreenName)
	{
		if( ExternalInterfaceHandler.Instance.BuildType != eEXTERNAL_Build_Type.Custom )
		{
			PageNO		=	pPageCount;
			ScreenName	=	pScreenName;
			CheckStatus();
		}
	}

	/// <summary>
	/// Only the exact string "true" counts as a completed video; it adds one to the saved count for
	/// this page and screen, then refreshes the panel.
	/// </summary>
	void PlayVideoCallBack(eEXTERNAL_REQ_TYPE reqType , string requestedId , string receivedStatus)
	{
		if(receivedStatus.Equals("true"))
		{
			GameSaveManager.instance.SetVideoCount( 1 , PageNO , ScreenName );

			if( ScreenName.Equals("AddupsSelectionScreen") )
			{
				mUpGradeVideoBtn = true;
			}
			
			UpdateVideoCountValue();
		}
	}

	/// <summary>
	/// Besides refreshing state for the new page, clears the hint text, stops a pending
	/// ShowSucessText so its delayed text cannot land on the new page, and reapplies language font
	/// sizes a moment later.
	/// </summary>
	public void PageSwipeEvent(int pPageCount , string pScreenName)
	{
		if( ExternalInterfaceHandler.Instance.BuildType != eEXTERNAL_Build_Type.Custom )
		{
			PageNO		=	pPageCount;
			ScreenName	=	pScreenName;
			if( GiveMsgToGame != null )
			{
				GiveMsgToGame.text = string.Empty;
			}
			
			CheckStatus();		
			StopCoroutine("ShowSucessText");
			Invoke("ChangeTextSize" , 0.005f);
		}
	}

	/// <summary>
	/// Swaps the ad panel for its backdrop; skipped on the Custom build.
	/// </summary>
	public	void VideoLimitOver()
	{
		if( ExternalInterfaceHandler.Instance.BuildType != eEXTERNAL_Build_Type.Custom )
		{
			AdsVisibility(false);
			AdsBg.SetActive(true);
		}
	}

	/// <summary>
	/// Balls and environments show the ad panel only while the item's isAvailable flag is false.
	/// Upgrades hide it once 12 videos are counted or the current level has reached the end of that
	/// page's upgrade list.
	/// </summary>
	public	void CheckStatus()
	{
		if( ScreenName.Equals("BallSelectionScreen") )
		{
			if( ItemPrice != null )
			{
				ItemPrice.text = BallandEnvironmentManager.instance.TotalBallsinGame[PageNO-1].BallValue.ToString();
			}
			
			AdsObject[1].gameObject.GetComponent<GUIText>().text = LanguageManager.Instance.GetTextValue("Buy_For_Text");
			AdsObject[10].gameObject.GetComponent<GUIText>().text = LanguageManager.Instance.GetTextValue("Unlock_Now_Text");
			
			if( BallandEnvironmentManager.instance.TotalBallsinGame[PageNO-1].isAvailable == true )
			{
				VideoLimitOver();
				PostText.text = LanguageManager.Instance.GetTextValue("Unlocked_Text");
			}
			else
			{
				AdsVisibility(true);
				AdsBg.SetActive(false);
				UpdateVideoCountValue();
			}
		}
		else if( ScreenName.Equals("EnvionmentSelectionScreen") )
		{
			if( ItemPrice != null )
			{
				ItemPrice.text = BallandEnvironmentManager.instance.TotalEnvironments[PageNO-1].EnvironmentValue.ToString();
			}
			
			AdsObject[1].gameObject.GetComponent<GUIText>().text = LanguageManager.Instance.GetTextValue("Buy_For_Text");
			AdsObject[10].gameObject.GetComponent<GUIText>().text = LanguageManager.Instance.GetTextValue("Unlock_Now_Text");
			
			if( BallandEnvironmentManager.instance.TotalEnvironments[PageNO-1].isAvailable == true )
			{
				VideoLimitOver();
				PostText.text = LanguageManager.Instance.GetTextValue("Unlocked_Text");
			}
			else
			{
				AdsVisibility(true);
				AdsBg.SetActive(false);
				UpdateVideoCountValue();
			}
		}
		else
		{
			AdsObject[10].gameObject.GetComponent<GUIText>().text = LanguageManager.Instance.GetTextValue("Upgrade_Now_Text");
			AdsObject[1].gameObject.GetComponent<GUIText>().text = LanguageManager.Instance.GetTextValue("UpGrade_For_Text");
			print("Video Count : "+ GameSaveManager.instance.GetVideoCount(PageNO , ScreenName)); 
			// Example: with 12 or more saved videos for this page the panel closes even if upgrade
			// tiers remain.
			if(GameSaveManager.instance.GetVideoCount(PageNO , ScreenName) >= 12)
			{
				VideoLimitOver();
				PostText.text = LanguageManager.Instance.GetTextValue("Upgraded_Text");
			}
			else if( PageNO == 1 && ShoScroll.instance.currentcoinupgrade == maingamemanager.CoinUpgrades.totalUpgrade.Length )
			{
				VideoLimitOver();
				PostText.text = LanguageManager.Instance.GetTextValue("Upgraded_Text");
			}
			else if( PageNO == 2 && ShoScroll.instance.currenttimeupgrade == maingamemanager.TimeUpgrades.totalUpgrade.Length )
			{
				VideoLimitOver();
				PostText.text = LanguageManager.Instance.GetTextValue("Upgraded_Text");
			}
			else if( PageNO == 3 && ShoScroll.instance.currentlifeupgrade == maingamemanager.LifeUpgrades.totalUpgrade.Length )
			{
				VideoLimitOver();
				PostText.text = LanguageManager.Instance.GetTextValue("Upgraded_Text");
			}
			else
			{
				AdsVisibility(true);
				AdsBg.SetActive(false);
				UpdateVideoCountValue();
			}
		}
	}

	/// <summary>
	/// Shows the cost of the next tier for the current page; when the level has reached the list
	/// length the guards skip the lookup and the old price stays on screen.
	/// </summary>
	void UpdateUpgradeText()
	{		
		AdsObject[10].gameObject.GetComponent<GUIText>().text = LanguageManager.Instance.GetTextValue("Upgrade_Now_Text");
		AdsObject[1].gameObject.GetComponent<GUIText>().text = LanguageManager.Instance.GetTextValue("UpGrade_For_Text");
		if( PageNO == 1 && ShoScroll.instance.currentcoinupgrade < maingamemanager.CoinUpgrades.totalUpgrade.Length )
		{
			ItemPrice.text = maingamemanager.CoinUpgrades.totalUpgrade[ShoScroll.instance.currentcoinupgrade].UpgradeCost.ToString();	
		}
		else if( PageNO == 2 && ShoScroll.instance.currenttimeupgrade < maingamemanager.TimeUpgrades.totalUpgrade.Length )
		{
			ItemPrice.text = maingamemanager.TimeUpgrades.totalUpgrade[ShoScroll.instance.currenttimeupgrade].UpgradeCost.ToString();	
		}
		else if( PageNO == 3 && ShoScroll.instance.currentlifeupgrade < maingamemanager.LifeUpgrades.totalUpgrade.Length )
		{
			ItemPrice.text = maingamemanager.LifeUpgrades.totalUpgrade[ShoScroll.instance.currentlifeupgrade].UpgradeCost.ToString();
		}
	}

	/// <summary>
	/// Called after a coin upgrade; once the page's level reaches the end of its list, closes the
	/// ad panel and plays the success message. The PageNO checks mean at most one branch fires.
	/// </summary>
	void CheckForRemove()
	{
		if( PageNO == 1 && ShoScroll.instance.currentcoinupgrade >= maingamemanager.CoinUpgrades.totalUpgrade.Length )
		{
			VideoLimitOver();
			StartCoroutine("ShowSucessText");
		}
		if( PageNO == 2 && ShoScroll.instance.currenttimeupgrade >= maingamemanager.TimeUpgrades.totalUpgrade.Length )
		{
			VideoLimitOver();
			StartCoroutine("ShowSucessText");
		}
		if( PageNO ==3 && ShoScroll.instance.currentlifeupgrade >= maingamemanager.LifeUpgrades.totalUpgrade.Length )
		{
			VideoLimitOver();
			StartCoroutine("ShowSucessText");
		}
	}

	/// <summary>
	/// Started and stopped by name so that PageSwipeEvent can cancel it with
	/// StopCoroutine("ShowSucessText"). Shows the success key for one second, then clears it and
	/// leaves the lasting "unlocked" or "upgraded" text in PostText.
	/// </summary>
	IEnumerator ShowSucessText()
	{
		string Text1;
		string Text2;
		if( ScreenName.Equals("AddupsSelectionScreen") )
		{
			Text1 = "Upgrade_Sucess";
			Text2 = "Upgraded_Text";
		}
		else
		{
			Text1 = "Unlocked_Sucess";
			Text2 = "Unlocked_Text";
		}

		SucessText.GetComponent<GUIText>().text = LanguageManager.Instance.GetTextValue(Text1);
		yield return new WaitForSeconds(1);
		SucessText.GetComponent<GUIText>().text = string.Empty;
		PostText.text = LanguageManager.Instance.GetTextValue(Text2);
		StopCoroutine("ShowSucessText");
	}

	/// <summary>
	/// Writes the remaining-video label and, when enough videos are counted, grants the item.
	/// Example: required 5, watched 3, so the label ends in "2"; at 5 watched the ball or
	/// environment unlocks.
	/// </summary>
	void UpdateVideoCountValue()
	{
		int VideoCount = 0;
		int RequiredVideoCount = 0;
		
		if( ScreenName.Equals("BallSelectionScreen") )
		{
			VideoCount = GameSaveManager.instance.GetVideoCount(PageNO , ScreenName);
			RequiredVideoCount = MainGameManager.instance.BallTotalCountValue[PageNO-1];
			VideoCountText.text = LanguageManager.Instance.GetTextValue("Free_Text")+"!!!";
			AdsObject[6].gameObject.GetComponent<GUIText>().text = LanguageManager.Instance.GetTextValue("Req_Video_Count_Text")+" "+( RequiredVideoCount - VideoCount );
			if( MoreText != null )
			{
				MoreText.text = LanguageManager.Instance.GetTextValue("More_Text");
			}
			
			PostText.text = string.Empty;
			SucessText.GetComponent<GUIText>().text = string.Empty;
			
			if( VideoCount >= RequiredVideoCount )
			{
				StartCoroutine("ShowSucessText");
				// The video path passes true as the last argument, where the coin purchase in
				// OnSelectedEvent passes false.
				ShoScroll.instance.ballandenvironmentmanager.UnlockBallFromShop( PageNO-1 , ShoScroll.instance.UnlockBallText , ShoScroll.instance.UnlockBallButton , ShoScroll.instance.BallBGTexture , ShoScroll.instance.BallValue , ShoScroll.instance.BallGoldBar , true );
				VideoLimitOver();
			}
		}
		else if( ScreenName.Equals("EnvionmentSelectionScreen") )
		{
			VideoCount = GameSaveManager.instance.GetVideoCount(PageNO , ScreenName);
			RequiredVideoCount = EnviromentCount[PageNO-1];
			VideoCountText.text = LanguageManager.Instance.GetTextValue("Free_Text")+"!!!";
			AdsObject[6].gameObject.GetComponent<GUIText>().text = LanguageManager.Instance.GetTextValue("Req_Video_Count_Text")+" "+( RequiredVideoCount - VideoCount );
			if( MoreText != null )
			{
				MoreText.text = LanguageManager.Instance.GetTextValue("More_Text");
			}
			
			PostText.text = string.Empty;
			SucessText.GetComponent<GUIText>().text = string.Empty;
			
			if( VideoCount >= RequiredVideoCount )
			{
				StartCoroutine("ShowSucessText");
				ShoScroll.instance.ballandenvironmentmanager.UnlockEnvironmentFromShop( PageNO-1 , ShoScroll.instance.UnlockEnvironmentText , ShoScroll.instance.UnlockEnvironmentButton ,  ShoScroll.instance.EnvironmentBGTexture , ShoScroll.instance.EnvironmentValue , ShoScroll.instance.EnvGoldBar , true );
				VideoLimitOver();
			}
		}
		else
		{
			VideoCount = GameSaveManager.instance.GetVideoCount( PageNO , ScreenName);	
			RequiredVideoCount = UpgradeCount[PageNO-1];
			VideoCountText.text = LanguageManager.Instance.GetTextValue("Free_Text")+"!!!";
			AdsObject[6].gameObject.GetComponent<GUIText>().text = LanguageManager.Instance.GetTextValue("Req_Video_Count_Text")+" "+( RequiredVideoCount - VideoCount );
			// Unlike the ball and environment branches, MoreText is not null-checked here, so the
			// upgrade screen needs it assigned.
			MoreText.text = LanguageManager.Instance.GetTextValue("More_Text");
			PostText.text = string.Empty;
			SucessText.GetComponent<GUIText>().text = string.Empty;
			UpdateUpgradeText();
			
			// Runs only right after a video on the upgrade screen, and clears the flag so
			// refreshes from paging do not upgrade again.
			if( mUpGradeVideoBtn == true )
			{
				mUpGradeVideoBtn = false;
				// Example: required 10 and count 4 goes to SetUpGrade; a count of 11 exceeds the
				// requirement and only closes the panel.
				if( RequiredVideoCount >= VideoCount )
				{
					SetUpGrade();
				}
				else
				{
					VideoLimitOver();
				}
			}
		}
	}

	/// <summary>
	/// Grants an upgrade only when the saved count is exactly 2, 4, 6 or 10, so other counts such
	/// as 1, 3, 5, 7, 8 and 9 give nothing. At 10 it also closes the panel and shows the success
	/// message.
	/// </summary>
	void SetUpGrade()
	{
		int VideoCount = GameSaveManager.instance.GetVideoCount(PageNO , ScreenName);
		if( VideoCount == 2 )
		{
			UpGradeNow();
		}
		else if( VideoCount == 4 )
		{
			UpGradeNow();
		}
		else if( VideoCount == 6 )
		{
			UpGradeNow();
		}
		else if( VideoCount == 10 )
		{
			UpGradeNow();
			VideoLimitOver();
			StartCoroutine("ShowSucessText");
		}
	}

	/// <summary>
	/// Applies one upgrade tier for the current page through ShoScroll; true marks the video path,
	/// where BuyBtn passes false. Pages outside 1 to 3 are ignored.
	/// </summary>
	void UpGradeNow()
	{
		if( PageNO == 1 )
		{
			ShoScroll.instance.CoinUpgrade( true );
		}
		else if( PageNO == 2 )
		{
			ShoScroll.instance.TimeUpgrade( true );
		}
		else if( PageNO == 3 )
		{
			ShoScroll.instance.LifeUpgrade( true );
		}
	}

	/// <summary>
	/// French and Italian shrink the tab and back labels, Persian uses ChangeFontSize, and other
	/// languages keep their sizes. It is called through Invoke with a delay.
	/// </summary>
	void ChangeTextSize()
	{
		if (MainGameManager.instance.eLanguage == LanGuage.French || MainGameManager.instance.eLanguage == LanGuage.Italian)
		{
			EnvironmentText.fontSize = 45;
			BallText.fontSize = 45;
			UpgradeText.fontSize = 45;
			BackText.GetComponent<GUIText>().fontSize = 70;
		}
		else if (MainGameManager.instance.eLanguage == LanGuage.Persian)
		{
			ChangeFontSize();
		}
	}
	
	void Start () 
	{
		// Runs before managers are cached; the order of the following steps matters because later
		// lines read maingamemanager.
		Init();

		if( ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom )
		{
			HideDataForAndroid();
		}
		
		ExternalInterfaceHandler.Instance.SendRequest( eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent ,"Redirect_StoreRedirect_"+MainGameManager.instance.CurrentGameMode,null );
		maingamemanager = MainGameManager.instance;
		gamesavemanager = GameSaveManager.instance;

		// The sub-screen manager opens on the page stored in currentselectionIteminStore; the back
		// paths reset that field to the environment page for the next visit.
		tempsubscreenmanager = Instantiate(ShopSubScreenManager) as GameObject;
		tempsubscreenmanager.GetComponent<ScreenManager>().defaultScreen = maingamemanager.currentselectionIteminStore;


		// Without in-app purchase the add-coin button is disabled and its texture removed.
		if(!maingamemanager.isInappPurchaseRequired)
		{
			Addcoin.setDisabled(true);
			Addcoin.GetComponent<GUITexture>().texture = null;
		}

		// When the shop was not opened from a play flow, the Play button is blanked and disabled
		// in every state. LocalizedGUIText is disabled as well, so it cannot refill the emptied
		// text.
		if(!maingamemanager.checkStorefromDifferentPage)
		{	
			PlayButton.GetComponent<GUITexture>().texture = null;
			PlayButton.GetComponent<GUIItemButton>().enabled = false;
			PlayButton.GetComponent<GUIItemButton>()._texNormalState = null;
			PlayButton.GetComponent<GUIItemButton>()._texDisabledState = null;
			PlayButton.GetComponent<GUIItemButton>()._texHoverState = null;
			PlayButton.GetComponent<GUIItemButton>()._texSelectedState = null;
			PlayText.GetComponent<GUIText>().text = string.Empty;
			PlayText.GetComponent<LocalizedGUIText>().enabled = false;
		}
		TotalCoinText.text = InGameCoinManager.instance.TotalCoinsInGame.ToString();
	
		// Applied after a delay rather than immediately.
		Invoke("ChangeTextSize" , 0.1f);
	}
	
	/// <summary>
	/// On the Custom build the add-coin button is hidden from Awake.
	/// </summary>
	void HideAddCoinBtn()
	{
		if( ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom )
		{
			_AddCoinBtn.SetActive(false);
		}
	}
	
	/// <summary>
	/// Hides the free-coin button, gold and label; Start calls this only on the Custom build.
	/// </summary>
	void HideDataForAndroid()
	{
		_FreeBtn.SetActive(false);
		_FreeGold.SetActive(false);
		_FreeText.SetActive(false);
	}

	/// <summary>
	/// Returns early while the manager is not settled; once settled it does nothing either.
	/// </summary>
	public void OnSubScreenSelectedEvent( GUIItem item )
	{
		if( meState != eGUI_ITEMS_MANAGER_STATE.Settled )
			return;
			
	}
	

	/// <summary>
	/// Ignores taps until the manager is settled and a screen manager exists. Sub-screen clones are
	/// looked up once per tap so the page buttons do not reload a page that is already open.
	/// </summary>
	public override void OnSelectedEvent( GUIItem item )
	{
		if( meState != eGUI_ITEMS_MANAGER_STATE.Settled)
			return;

		if( _screenManager == null )
			return;
		
		SoundManager.instance.ButtonClickSoundEvent();
		GameObject instance		=	GameObject.Find("EnvionmentSelectionScreen(Clone)");
		GameObject instance1	=	GameObject.Find("BallSelectionScreen(Clone)");
		GameObject instance2	=	GameObject.Find("AddupsSelectionScreen(Clone)");
		// Checked on its own before the main chain, then returns to the screen recorded before the
		// store and resets the default page for the next visit.
		if(item.name == "BackBG")
		{
			tempsubscreenmanager.GetComponent<ScreenManager>().closeScreenManager();
			_screenManager.LoadScreen(maingamemanager.Screenbeforestore);		
			maingamemanager.currentselectionIteminStore = "EnvionmentSelectionScreen";
		}

		if( item.name == "FreeCoins" )
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen , "FreeCoins" , null);
			
			// When IsInternetConnectionRequired is true the full free-coins screen loads;
			// otherwise a popup manager opens its processing screen instead.
			if( GameSaveManager.instance.IsInternetConnectionRequired )
			{

				tempsubscreenmanager.GetComponent<ScreenManager>().closeScreenManager();
				
				_screenManager.LoadScreen("FreeCoinsScreen");
				// The return screen name matches the clone name per build type: "ShopScreen" on
				// Custom, "ShopScreen_1" otherwise, as in OnEntryAnimationCompleted.
				if( ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom )
				{
					MainGameManager.instance.ScreenbeforFreeInternetAwards	=	"ShopScreen";
				}
				else
				{
					MainGameManager.instance.ScreenbeforFreeInternetAwards	=	"ShopScreen_1";
				}
				
				maingamemanager.currentselectionIteminStore = "EnvionmentSelectionScreen";
			}
			else
			{
				GameObject VideoScreen = Instantiate(FreeCoinsAwardManager.Instance.PopupScreenManager) as GameObject;
				VideoScreen.GetComponent<ScreenManager>().LoadScreen("ProcessingScreen");
			}
		}
		else if(item.name == "SelectEnvironment")
		{
			if(instance == null)
			{
				tempsubscreenmanager.GetComponent<ScreenManager>().LoadScreen("EnvionmentSelectionScreen");
			}
		}
		else if(item.name == "WatchVideoBtn" )
		{
			// Requests a rewarded video; PlayVideoCallBack receives the result and updates the
			// count.
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads , string.Empty , new ExternalInterfaceHandler.ReceivedCallBack(PlayVideoCallBack));			
		}
		else if(item.name == "BuyBtn")
		{
			// A price equal to the balance is allowed: price 500 with 500 coins buys. Any
			// shortfall sends the player to the coin purchase screen, returning to "ShopScreen_1".
			if( ScreenName.Equals("BallSelectionScreen") )
			{
				if( BallandEnvironmentManager.instance.TotalBallsinGame[PageNO-1].BallValue <= InGameCoinManager.instance.TotalCoinsInGame )
				{	
					ShoScroll.instance.ballandenvironmentmanager.UnlockBallFromShop( PageNO-1 , ShoScroll.instance.UnlockBallText , ShoScroll.instance.UnlockBallButton , ShoScroll.instance.BallBGTexture , ShoScroll.instance.BallValue , ShoScroll.instance.BallGoldBar , false );
					TotalCoinText.text = InGameCoinManager.instance.TotalCoinsInGame.ToString();
					StartCoroutine("ShowSucessText");
					VideoLimitOver();
				}
				else
				{
					MainGameManager.instance.Screenbeforcoin = "ShopScreen_1";
					tempsubscreenmanager.GetComponent<ScreenManager>().closeScreenManager();
					_screenManager.LoadScreen("CoinPurchase");
				}
			}
			else if( ScreenName.Equals("EnvionmentSelectionScreen") )
			{
				if( BallandEnvironmentManager.instance.TotalEnvironments[PageNO-1].EnvironmentValue <= InGameCoinManager.instance.TotalCoinsInGame )
				{	
					ShoScroll.instance.ballandenvironmentmanager.UnlockEnvironmentFromShop( PageNO-1 , ShoScroll.instance.UnlockEnvironmentText , ShoScroll.instance.UnlockEnvironmentButton , ShoScroll.instance.EnvironmentBGTexture , ShoScroll.instance.EnvironmentValue , ShoScroll.instance.EnvGoldBar , false );
					TotalCoinText.text = InGameCoinManager.instance.TotalCoinsInGame.ToString();
					StartCoroutine("ShowSucessText");
					VideoLimitOver();
				}
				else
				{
					MainGameManager.instance.Screenbeforcoin = "ShopScreen_1";
					tempsubscreenmanager.GetComponent<ScreenManager>().closeScreenManager();
					_screenManager.LoadScreen("CoinPurchase");
				}
			}
			else if( ScreenName.Equals("AddupsSelectionScreen") )
			{
				// The cost is read at the current level. The purchase raises the level,
				// UpdateUpgradeText then shows the following price, and CheckForRemove closes the
				// panel after the last tier.
				if( PageNO == 1 && maingamemanager.CoinUpgrades.totalUpgrade[ShoScroll.instance.currentcoinupgrade].UpgradeCost <= InGameCoinManager.instance.TotalCoinsInGame)
				{
					ShoScroll.instance.CoinUpgrade(false);
					UpdateUpgradeText();
					CheckForRemove();
				}
				else if( PageNO == 2 && maingamemanager.TimeUpgrades.totalUpgrade[ShoScroll.instance.currenttimeupgrade].UpgradeCost <= InGameCoinManager.instance.TotalCoinsInGame)
				{
					ShoScroll.instance.TimeUpgrade(false);
					UpdateUpgradeText();
					CheckForRemove();
				}
				else if( PageNO == 3 && maingamemanager.LifeUpgrades.totalUpgrade[ShoScroll.instance.currentlifeupgrade].UpgradeCost <= InGameCoinManager.instance.TotalCoinsInGame)
				{
					ShoScroll.instance.LifeUpgrade(false);
					UpdateUpgradeText();
					CheckForRemove();
				}
				else
				{
					MainGameManager.instance.Screenbeforcoin = "ShopScreen_1";
					tempsubscreenmanager.GetComponent<ScreenManager>().closeScreenManager();
					_screenManager.LoadScreen("CoinPurchase");
				}
			}
			else
			{
				MainGameManager.instance.Screenbeforcoin = "ShopScreen_1";
				tempsubscreenmanager.GetComponent<ScreenManager>().closeScreenManager();
				_screenManager.LoadScreen("CoinPurchase");
			}
		}
		else if(item.name == "SelectBall")
		{
			if(instance1 == null)
			{
				tempsubscreenmanager.GetComponent<ScreenManager>().LoadScreen("BallSelectionScreen");
			}
		}
		else if(item.name == "SelectAddups")
		{
			if(instance2 == null)
			{
				tempsubscreenmanager.GetComponent<ScreenManager>().LoadScreen("AddupsSelectionScreen");
			}
		}
		else if(item.name == "AddCoin")
		{
			// Closes the sub-screen, records where to return, and loads the coin purchase screen.
			// On Custom this goes through the object named "ScreenManager". The analytics
			// attribute names the open sub-screen and stays null when none is found.
			tempsubscreenmanager.GetComponent<ScreenManager>().closeScreenManager();
			
			if( ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom )
			{
				maingamemanager.Screenbeforcoin = "ShopScreen";
			}
			else
			{
				maingamemanager.Screenbeforcoin = "ShopScreen_1";
			}
			string AttributeName		=	null;
			if( ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom )
			{
				GameObject.Find("ScreenManager").GetComponent<ScreenManager>().LoadScreen("CoinPurchaseforSystem");
			}
			else
			{
				_screenManager.LoadScreen("CoinPurchase");
			}
			if( GameObject.Find("EnvionmentSelectionScreen(Clone)") != null )
			{
				AttributeName	=	"Redirect_CoinRedirect_Environment";
			}
			else if( GameObject.Find("BallSelectionScreen(Clone)") != null )
			{
				AttributeName	=	"Redirect_CoinRedirect_BallSelection";
			}
			else if( GameObject.Find("AddupsSelectionScreen(Clone)") != null )
			{
				AttributeName	=	"Redirect_CoinRedirect_Upgrade";
			}
			
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry , "MoreCoinFromStore" , null);
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent ,AttributeName,null );
		}
		
		// PlayBG
		if( item.name == "PlayBG" )
		{
			if(maingamemanager.CheckPlayfromSelectionStore == true)
			{
				switch(maingamemanager.RunningMode)
				{
				case GameMode.Arcade:
					_screenManager.LoadScreen("CountDown3");
					maingamemanager.isFromStarting = true;
					// In Arcade, cash play is not counted toward the played total or its start
					// time.
					if(!maingamemanager.IsCashPlay)
					{
						maingamemanager.TimeAttackTotalTimesPlayed++;
						gamesavemanager.UpdateIntDataInDevice("TimeAttackTotalTimesPlayed",maingamemanager.TimeAttackTotalTimesPlayed, false);
						maingamemanager.totalgamestarttime = Time.time;
					}
					break;
				case GameMode.SuddenDeath:
					_screenManager.LoadScreen("CountDown3");
					maingamemanager.isFromStarting = true;
					maingamemanager.SuddenDeathTotalTimesPlayed++;
					gamesavemanager.UpdateIntDataInDevice("SuddenDeathTotalTimesPlayed",maingamemanager.SuddenDeathTotalTimesPlayed, false);
					maingamemanager.totalgamestarttime = Time.time;
					break;
				case GameMode.Challenges:
					// Challenges with a checkpoint index below 4 open the details screen and count
					// the play; otherwise the checkpoint screen opens without counting.
					if(ScoreManager.instance.CheckPointIndex < 4)
					{
						_screenManager.LoadScreen("ChallengeModeDetails");
						maingamemanager.ChallengesTotalTimesPlayed++;
						gamesavemanager.UpdateIntDataInDevice("ChallengesTotalTimesPlayed",maingamemanager.ChallengesTotalTimesPlayed, false);
					}
					else
					{
						_screenManager.LoadScreen("CheckPointScreen");
					}
					maingamemanager.totalgamestarttime = Time.time;
					maingamemanager.isFromStarting = true;
					break;
				}
				maingamemanager.CheckPlayfromSelectionStore = false;
				maingamemanager.checkStorefromDifferentPage = false;
			}
			else if(maingamemanager.CheckPlayfromGamoverStore == true)
			{
				_screenManager.LoadScreen("CountDown3");
				maingamemanager.isFromStarting = true;
				// The game-over flow also fires the game-over event and restores the environment
				// colour before the countdown.
				EventManager.OnGameOverTrigger();
				ChangeEnvironmentColor.instance.SetNormal();
				maingamemanager.totalgamestarttime = Time.time;
				switch(maingamemanager.RunningMode)
				{
				case GameMode.Arcade:
					if(!maingamemanager.IsCashPlay)
					{
						maingamemanager.TimeAttackTotalTimesPlayed++;
						gamesavemanager.UpdateIntDataInDevice("TimeAttackTotalTimesPlayed",maingamemanager.TimeAttackTotalTimesPlayed, false);
					}
					break;
				case GameMode.SuddenDeath:
					maingamemanager.SuddenDeathTotalTimesPlayed++;
					gamesavemanager.UpdateIntDataInDevice("SuddenDeathTotalTimesPlayed",maingamemanager.SuddenDeathTotalTimesPlayed, false);
					break;
				case GameMode.Challenges:
					// Challenge basket counters are zeroed so the restarted challenge starts from
					// nothing.
					maingamemanager.BasketSinked = 0;
					maingamemanager.tempBasketSinked = 0;
					maingamemanager.ChallengesTotalTimesPlayed++;
					gamesavemanager.UpdateIntDataInDevice("ChallengesTotalTimesPlayed",maingamemanager.ChallengesTotalTimesPlayed, false);
					if(ScoreManager.instance.CheckPointIndex < 4)
					{
						_screenManager.LoadScreen("ChallengeModeDetails");
						ScoreManager.instance.ResetChallengeModeValues();
					}
					else
					{
						_screenManager.LoadScreen("CheckPointScreen");
					}
					break;
				}
				maingamemanager.CheckPlayfromGamoverStore = false;
				maingamemanager.checkStorefromDifferentPage = false;
			}
			// Whichever flow ran, the sub-screen manager is closed when Play is tapped.
			startRecord = true;
			tempsubscreenmanager.GetComponent<ScreenManager>().closeScreenManager();
		}
	}
	
	/// <summary>
	/// Starts the two-second pulse delay, arms the Escape key, and hides the banner only when this
	/// clone's name matches the build type.
	/// </summary>
	public override void OnEntryAnimationCompleted()
	{
		startTime = Time.time;
		androidBack = true;
		if( ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom )
		{
			if( transform.name == "ShopScreen(Clone)" )
			{
				ExternalInterfaceHandler.Instance.SendRequest( eEXTERNAL_REQ_TYPE.Hide_Banner_Ads , string.Empty  , null );
			}
		}
		else
		{
			if( transform.name == "ShopScreen_1(Clone)" )
			{
				ExternalInterfaceHandler.Instance.SendRequest( eEXTERNAL_REQ_TYPE.Hide_Banner_Ads , string.Empty  , null );
			}
		}
	}
	 
	/// <summary>
	/// Sends the same banner-hide request when the exit animation ends, under the same name check.
	/// </summary>
	public override void OnExitAnimationCompleted()
	{
		if( ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom )
		{
			if( transform.name == "ShopScreen(Clone)" )
			{
				ExternalInterfaceHandler.Instance.SendRequest( eEXTERNAL_REQ_TYPE.Hide_Banner_Ads , string.Empty  , null );
			}
		}
		else
		{
			if( transform.name == "ShopScreen_1(Clone)" )
			{
				ExternalInterfaceHandler.Instance.SendRequest( eEXTERNAL_REQ_TYPE.Hide_Banner_Ads , string.Empty  , null );
			}
		}
	}
	
	void Update()
	{
		if(Time.time - startTime > 2)
		{
			if(!isTrigger)
			{
				isTrigger = true;
			}
		}

		// The pulse runs only while one of the play flows is pending, which is also when Start
		// left the Play button visible.
		if(maingamemanager.CheckPlayfromSelectionStore == true || maingamemanager.CheckPlayfromGamoverStore == true)
		{
			if(isTrigger)
			{
				if(isChange == false)
				{
					Vector3 Local = PlayButton.transform.localScale;
					// MoveTowards moves at most 0.005 per frame and returns the target exactly
					// once within reach, so the exact Equals test ends each leg. From startScale
					// to endScale the distance is about 0.065, roughly 14 frames per leg, tied to
					// frame rate.
					Local = Vector3.MoveTowards(Local,endScale , 0.005f);
					PlayButton.transform.localScale = Local;
					if(Local.Equals(endScale))
					{
						isChange = true;
					}
				}
				else
				{	
					Vector3 Local = PlayButton.transform.localScale;
					Local = Vector3.MoveTowards(Local,startScale , 0.005f);
					PlayButton.transform.localScale = Local;
					if(Local.Equals(startScale))
					{
						isChange = false;
					}
				}
			}
		}
		
		// Escape acts like BackBG, then clears androidBack so a held or repeated press is ignored
		// until the flag is set again.
		if( Input.GetKeyDown(KeyCode.Escape) && androidBack == true)
		{
			tempsubscreenmanager.GetComponent<ScreenManager>().closeScreenManager();
			_screenManager.LoadScreen(maingamemanager.Screenbeforestore);	
			maingamemanager.currentselectionIteminStore = "EnvionmentSelectionScreen";
			androidBack = false;
		}
	}
	
	/// <summary>
	/// Enables or disables every child button, forwards the same state to ShoScroll and sets
	/// androidBack. These run once per button, so with no child buttons nothing changes, not even
	/// androidBack.
	/// </summary>
	public	void CheckButton( bool status )
	{
		GUIItemButton[] Items	=	transform.GetComponentsInChildren<GUIItemButton>();
		foreach( GUIItemButton Item in Items )
		{
			if( status == true )
			{
				Item.enabled	=	true;
				ShoScroll.instance.CheckButton( true );
				androidBack		=	true;
			}
			else
			{
				Item.enabled	=	false;
				ShoScroll.instance.CheckButton( false );
				androidBack		=	false;
			}
		}
	}
	
	public void OnApplicationPause(bool pause)
	{
	}
}
