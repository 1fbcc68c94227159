/*
 * Runs the main menu screen. Awake and Start pick the UI language, fit the layout to the build
 * type and purchase settings, and fill in coins and character. OnSelectedEvent then routes each
 * click by the clicked item's name, and it only does so once the inherited state is Settled. Most
 * clicks play a sound, save the player name, send analytics requests through
 * ExternalInterfaceHandler and load another screen, recording on MainGameManager which menu to
 * come back to. The static instance, IsMicScreen and the toggle methods let the settings popup and
 * the Escape handler work with this screen.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SmartLocalization;

public class MainScreenGUIItemsManager : GUIItemsManager {

	#region Class members
	
	/// <summary>
	/// Set when the settings popup opens; while true, Update ignores Escape instead of asking the
	/// app to quit.
	/// </summary>
	public bool IsMicScreen = false;

	public GUIText TotalCoinText;
	public bool StateScreen;
	public GUITexture CharacterSelectTexture;
	
	public GUIItemButton CharacterSelectItemButton;

	private CharacterSelectionManager characterselect;

	public GUIText CharacterName;
	public GUIText TimeAttackText;
    public GUIText LanguageText;
    public GUIText SuddenDeath;
	public GUIText ChallengeText;
						
	private MainGameManager maingamemanager;
	private GameSaveManager gamesavemanager;
	private ScoreManager scoremanager;
	private SoundManager soundmanager;
    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance is the one other code reaches.
    /// </summary>
    public  static MainScreenGUIItemsManager instance = null;

    public GUIText CashPlayText;

    public GUIItemButton CashPlayButton;

    public Vector2 startPos = new Vector2(0,0);
    
	private float width;
	private float height;
	
	private Vector2 factor;
	private Vector2 factor2;
	
	private float resDiff;
	private float resMultiplier;

	public GUIStyle style;
	private bool showname;
    public GUITexture Removeadstexture;
    public GUIItemButton RemoveAds;
	public GUIItemButton AchievementButton;
    public Texture2D Achievementtexture;
	public GUITexture AddCoinTexture;
	public GUIItemButton AddCoin;
	public GameObject MusicOnOff;
	public GameObject MusicPlayButton;
	public GameObject MusicSelectionButton;
	private bool isChange = false;
	private bool isTrigger = false;
    public GameObject _RemoveAdsObjBtn;
    public GameObject _RemoveAdsObjBG;
    public GameObject SFXBtn;

    public GameObject PopUpScreenManager;
    public GameObject MusicBtn;

    private string CurrentSystemLanguage;
    public GameObject SettingButton;

    private Vector3 startScale;
    private Vector3 endScale;

    [SerializeField]
    private GUIText StatsText;
    [SerializeField]
    private GUIText AchievementText;
    [SerializeField]
    private GUIText gameText;
    [SerializeField]
    private GUIText StoreText;
    [SerializeField]
    private GUIText LeaderBoard;
    [SerializeField]
    private GUIText FreeText;

    private bool isEdit = true;

    [SerializeField]
    private int FreeCoinVideoValue = 500;
	
    /// <summary>
    /// Maps the saved language name to the LanGuage enum by exact string match. Any other value,
    /// including nothing saved, falls through to English, so an unsaved system language still sets
    /// the enum to English.
    /// </summary>
    private void RestoreLanguageData() {

        //*****  To know about the saved language ******//
        if (GameSaveManager.instance.GetLanguage() == "English (United States)") {

            MainGameManager.instance.eLanguage = LanGuage.English;

        }
        else if (GameSaveManager.instance.GetLanguage() == "Spanish") {

            MainGameManager.instance.eLanguage = LanGuage.Spanish;

        }
        else if (GameSaveManager.instance.GetLanguage() == "German (Germany)") {

            MainGameManager.instance.eLanguage = LanGuage.German;

        }
        else if (GameSaveManager.instance.GetLanguage() == "French") {

            MainGameManager.instance.eLanguage = LanGuage.French;

        }

        else if (GameSaveManager.instance.GetLanguage() == "Italian (Italy)") {

            MainGameManager.instance.eLanguage = LanGuage.Italian;

        }
        else if (GameSaveManager.instance.GetLanguage() == "Persian (Iran)") {

            MainGameManager.instance.eLanguage = LanGuage.Persian;

        }

        else {

            MainGameManager.instance.eLanguage = LanGuage.English;


        }

    }

	/// <summary>
	/// Stops the sound and music toggles from reacting to clicks while the settings popup is open;
	/// EnableToggle restores them.
	/// </summary>
	public void DisableToggle()
	{
		SFXBtn.GetComponent<GUIToggleButton>()._RespondsToClick = false;
		MusicBtn.GetComponent<GUIToggleButton>()._RespondsToClick = false;
	}

	public void EnableToggle()
	{
		SFXBtn.GetComponent<GUIToggleButton>()._RespondsToClick = true;
		MusicBtn.GetComponent<GUIToggleButton>()._RespondsToClick = true;
		
	}

	/// <summary>
	/// Awake runs before Start, so the language is set before Start resizes any Persian labels.
	/// </summary>
	void Awake()
	{
        instance = this;
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads,string.Empty,null);
        
        // Concatenating with an empty string turns the SystemLanguage enum into its name, for
        // example German, which LanguageTranslate then matches as a substring.
        CurrentSystemLanguage = string.Empty + Application.systemLanguage;
        // An empty saved language means the player never chose one, so the device language is
        // tried first.
        if (GameSaveManager.instance.GetLanguage() == string.Empty)
        {
            LanguageTranslate(CurrentSystemLanguage);
            
        }
        else
        {
            LanguageTranslate(GameSaveManager.instance.GetLanguage());
            
        }
		
		// Runs after LanguageTranslate and reads only the saved name, not the language
		// LanguageTranslate chose.
		RestoreLanguageData ();
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "HomePage", null);		
        
	}

    private void Start()
    {
        // Init is inherited from GUIItemsManager and runs before any of this screen's own layout
        // changes.
        Init();
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Initialize, string.Empty, null);

		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
        // Free builds only show the settings button. Premium builds also hide the remove-ads
        // button and its background. Custom builds hide those, the settings button and the
        // achievement button, and set the achievement label size to 0. Any other build type
        // changes none of these.
        switch (ExternalInterfaceHandler.Instance.BuildType)
        {
            case eEXTERNAL_Build_Type.Free:
            if(SettingButton != null)
            {
				SettingButton.SetActive(true);
            }
            break;

            case eEXTERNAL_Build_Type.Premium:
            _RemoveAdsObjBtn.SetActive(false);
            _RemoveAdsObjBG.SetActive(false);

			if(SettingButton != null)
			{
				SettingButton.SetActive(true);
			}

            break;

            case eEXTERNAL_Build_Type.Custom:
            _RemoveAdsObjBtn.SetActive(false);
            _RemoveAdsObjBG.SetActive(false);
			if(SettingButton != null)
			{
				SettingButton.SetActive(false);
			}
            AchievementButton.gameObject.SetActive(false);
			AchievementText.fontSize = 0;
            break;
        }
		
		
        maingamemanager = MainGameManager.instance;
        soundmanager = SoundManager.instance;

        // Persian uses fixed label sizes: 90 for the mode and language labels, 50 for the menu
        // labels and 80 for FreeText. The serialized labels are null-checked because they may be
        // left unassigned in the inspector.
        if (MainGameManager.instance.eLanguage ==LanGuage.Persian)
        {
            TimeAttackText.fontSize = 90;
            SuddenDeath.fontSize = 90;
            ChallengeText.fontSize = 90;
            if (StatsText != null)
                StatsText.fontSize = 50;
            if (AchievementText != null)
                AchievementText.fontSize = 50;
            if (gameText != null)
                gameText.fontSize = 50;
            if (StoreText != null)
                StoreText.fontSize = 50;
            if (FreeText != null)
                FreeText.fontSize = 80;
            if (LeaderBoard!= null)
                LeaderBoard.fontSize = 50;
            if (LanguageText != null)
                LanguageText.fontSize = 90;
        }
        
		// Turning off checkRemoveAdds here must happen before the check further down, so that with
		// in-app purchases disabled the remove-ads button is also blanked and disabled.
		if(maingamemanager.isInappPurchaseRequired == false)
		{
			AddCoinTexture.texture = null;
			AddCoin.setDisabled(true);
			InGameCoinManager.instance.checkRemoveAdds = false;
			AchievementButton._texDisabledState = Achievementtexture;
			AchievementButton.setDisabled(true);
		}
		
		// Hides the music play button and disables the selection button's GUIItemButton component,
		// so clicks on it are not handled through that component.
		MusicPlayButton.SetActive(false);
		MusicSelectionButton.GetComponent<GUIItemButton>().enabled = false;		
		
		// Taking width and height of the device for Background textures  
		width = Screen.width;
		height = Screen.height;
		
		// Scale factors against two reference sizes, 426x320 and 320x480; a 852x640 screen gives
		// factor (2, 2).
		factor.x = width/426f;
		factor.y = height/320f;
		
		factor2.x = width/320f;
		factor2.y = height/480f;
	
		// Calculation for font size in ipad 

		resDiff = height/width - 1.5f;
		// Scales the style font by the aspect ratio relative to 1.5. For a 1024x768 screen,
		// 768/1024 = 0.75 and 0.75/1.5 = 0.5, so a size of 20 becomes 40. For 640x960 the
		// multiplier is 1 and the size is unchanged.
		resMultiplier = height/width / 1.5f;
		style.fontSize = (int)(style.fontSize / resMultiplier);	
		// font size calculation ends here

        // RESETING baskets before game starts
        BasketHandling.instance.ResetBasket();
        // reseting the basket
		
       	// getting required components
		characterselect	= GameObject.Find("HUDManager").GetComponent<CharacterSelectionManager>();
		// Both lookups need scene objects with exactly these names; a missing one leaves the field
		// null and later calls on it throw.
		gamesavemanager	= GameObject.Find("Handlers").GetComponent<GameSaveManager>();
		scoremanager = ScoreManager.instance;
		
		// Shows the current coin total at startup; FreeCoinVideoCallBack refreshes this text after
		// a reward.
		TotalCoinText.text = InGameCoinManager.instance.TotalCoinsInGame.ToString();
		
		characterselect.CheckCharacterSelected(CharacterSelectTexture,CharacterSelectItemButton,CharacterName);
		// nickname selection
		maingamemanager.charactername= gamesavemanager.UpdateStringDataInDevice("InputName",maingamemanager.charactername,true);
		
		// Clearing every state texture as well as disabling the button keeps it from showing any
		// image in any state.
		if(InGameCoinManager.instance.checkRemoveAdds == false)
		{
			
			Removeadstexture.texture = null;
			RemoveAds.setDisabled(true);
			RemoveAds._texNormalState = null;
			RemoveAds._texDisabledState = null;
			RemoveAds._texSelectedState = null;
			RemoveAds._texHoverState = null;
			RemoveAds.gameObject.GetComponent<GUITexture>().texture = null;
			
		}
    }
	
    /// <summary>
    /// Picks the first supported language whose English name contains pLanguage and stops there. An
    /// entry named exactly "English (United States)" is applied whenever the loop reaches it, so it
    /// stays active only when nothing matches. If a match comes later in the list, that match
    /// overrides English.
    /// </summary>
    void LanguageTranslate(string pLanguage)
    {
		List<SmartCultureInfo> availableLanguages = LanguageManager.Instance.GetSupportedLanguages();
		foreach(SmartCultureInfo language in availableLanguages)
		{
			if(language.englishName.Contains(pLanguage))
			{
				LanguageManager.Instance.ChangeLanguage(language);
				break;
			}
			if(language.englishName.Equals("English (United States)"))
			{
				LanguageManager.Instance.ChangeLanguage(language);
			}
            
		}

    }

	#endregion
	
	#region Class methods

    public void OnSubScreenSelectedEvent(GUIItem item)
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
            return;

    }
	
	/// <summary>
	/// Called when the entry animation ends. It sets showname, which the navigation clicks below
	/// clear again, and the two change flags.
	/// </summary>
	public override void OnEntryAnimationCompleted ()
	{
		showname = true;
		isTrigger = true;
		isChange = true;
    }
	
	public override void OnSelectedEvent(GUIItem item)
	{
        // Clicks during entry or exit animations are ignored, and nothing happens without an
        // inherited screen manager.
        if (this.meState != eGUI_ITEMS_MANAGER_STATE.Settled)
            return;
		if (this._screenManager != null)
		{
		
			// Names are compared case-sensitively, so each string must match the scene object's
			// name exactly as spelled, including "TImeAttack".
			if (item.name == "TImeAttack")
		        {
		     
		            #region FLurry TimeAttack
		
		            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "TimeAttack", null);
		 
		            #endregion
		
		            // The three mode buttons share this sequence. They set the mode name, load
		            // SelectionScreen and record the return menu for the current build. They also
		            // set RunningMode, clear showname, save the name and mark the store as opened
		            // from another page.
		            MainGameManager.instance.CurrentGameMode = "TimeAttack";
			        this._screenManager.LoadScreen("SelectionScreen");

		            if (ExternalInterfaceHandler.Instance.BuildType ==  eEXTERNAL_Build_Type.Custom)
		            {
		 
			            // Custom builds return to the Android menu scene, and all other builds
			            // return to MainMenu_1.
			            maingamemanager.Screenbeforestore = "MainMenu(ForAndroid)";
			
		            }
		            else
		            {
			
			            maingamemanager.Screenbeforestore = "MainMenu_1";
		            }
			
			
			        this.maingamemanager.RunningMode = GameMode.Arcade;
			        this.soundmanager.ButtonClickSoundEvent();
			        this.showname = false;
				
                    this.gamesavemanager.UpdateStringDataInDevice("InputName",maingamemanager.charactername,false);
			        this.maingamemanager.checkStorefromDifferentPage = true;
			    
		            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "MainTimeAttack", null);


		        }
                //SuddenDeath
                else if (item.name == "SuddenDeath")
		        {
				
		            #region FLurry SuddenDeath

		            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "SuddenDeath", null);

		            #endregion
		
			        MainGameManager.instance.CurrentGameMode = "SuddenDeath";
			        this._screenManager.LoadScreen("SelectionScreen");

		            if (ExternalInterfaceHandler.Instance.BuildType ==  eEXTERNAL_Build_Type.Custom)
		            {
		 
			            maingamemanager.Screenbeforestore = "MainMenu(ForAndroid)";
			
		            }
		            else
		            {
			
			            maingamemanager.Screenbeforestore = "MainMenu_1";
		            }
		
			        this.maingamemanager.RunningMode = GameMode.SuddenDeath;
			        this.soundmanager.ButtonClickSoundEvent();
			        this.showname = false;
			
                    this.gamesavemanager.UpdateStringDataInDevice("InputName",maingamemanager.charactername,false);
			        this.maingamemanager.checkStorefromDifferentPage = true;
		
		            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "MainSuddenDeath", null);

		        }
                //Challenge button
                else if (item.name == "Challenge")
		        {
			
		            #region FLurry Challenges

		            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "Challenge", null);
			
		            #endregion
		

		            this.maingamemanager.CurrentGameMode = "Challenge";

		            if (ExternalInterfaceHandler.Instance.BuildType ==  eEXTERNAL_Build_Type.Custom)
		            {
		 
			            maingamemanager.Screenbeforestore = "MainMenu(ForAndroid)";
			
		            }
		            else
		            {
			
			            maingamemanager.Screenbeforestore = "MainMenu_1";
		            }
		
			        this._screenManager.LoadScreen("SelectionScreen");
               
			        this.maingamemanager.RunningMode = GameMode.Challenges;
			        this.soundmanager.ButtonClickSoundEvent();
			        this.showname = false;
                    this.gamesavemanager.UpdateStringDataInDevice("InputName",maingamemanager.charactername,false);
			        this.maingamemanager.checkStorefromDifferentPage = true;
			
                    // PlayerPrefs.GetInt gives 0 for a missing key. So a fresh install (0), like
                    // any stored value from 0 to 3, resets the challenge values, while 4 or more
                    // loads the saved ones.
                    if (PlayerPrefs.GetInt("CheckIndex") < 4)
                    {

                        scoremanager.ResetChallengeModeValues();
                    }
                    else
                    {
                        scoremanager.GetChallengeValues();
                    }
			
		
		            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "MainChallenge", null);

		        }
                //Add coins
			    else if (item.name == "AddCoins")
		        {


                  if (ExternalInterfaceHandler.Instance.BuildType ==  eEXTERNAL_Build_Type.Custom)
                  {
                            // Custom builds load the system coin-purchase screen through the
                            // ScreenManager found by name, not the inherited one. They also record
                            // which menu to return to after buying coins.
                            GameObject.Find("ScreenManager").GetComponent<ScreenManager>().LoadScreen("CoinPurchaseforSystem");
                            maingamemanager.Screenbeforcoin = "MainMenu(ForAndroid)";
                          
                  }
                  else
                  {
                            this._screenManager.LoadScreen("CoinPurchase");
                            maingamemanager.Screenbeforcoin = "MainMenu_1";
                          
				  }
                   
		            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "MainAddCoins", null);
				    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "InApp_GetMoreCoins_MainAddCoins", null);
			      
			        this.soundmanager.ButtonClickSoundEvent();
			        this.showname = false;
			        this.gamesavemanager.UpdateStringDataInDevice("InputName",maingamemanager.charactername,false);
			  
		        }
		
                //Removeadds

		        else if (item.name == "RemoveAds")
		        {

                    if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
                    {
                        // Remove Ads opens the same purchase screens as Add Coins; only the
                        // tracking events differ.
                        GameObject.Find("ScreenManager").GetComponent<ScreenManager>().LoadScreen("CoinPurchaseforSystem");
                        maingamemanager.Screenbeforcoin = "MainMenu(ForAndroid)";

                    }
                    else
                    {
                        this._screenManager.LoadScreen("CoinPurchase");
                        maingamemanager.Screenbeforcoin = "MainMenu_1";

                    }
                   
                    //FLurry RemovedAds tracking
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "RemoveAdsIntialized", null);
				    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "RemovedAds_RemovedAds_RemovedAds", null);
			       
			        this.soundmanager.ButtonClickSoundEvent();
			        this.showname = false;
			        this.gamesavemanager.UpdateStringDataInDevice("InputName",maingamemanager.charactername,false);
			   
		        }
                //CharacterSelect
		        else if (item.name == "CharacterSelect")
		        {
			
			        this._screenManager.LoadScreen("AvatarSelectionScreen");
				
			        this.soundmanager.ButtonClickSoundEvent();
			        this.showname = false;
				    this.gamesavemanager.UpdateStringDataInDevice("InputName",maingamemanager.charactername,false);
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "CharacterSelectionInitialized", null);
			      

		        }
                //MusicOff
		        else if (item.name == "MusicOff")
		        {
			        this.soundmanager.ButtonClickSoundEvent();
			        // The choice is written to the "Music" key before SoundState is called, so the
			        // stored value is already updated when it runs.
			        PlayerPrefs.SetString("Music", "MusicOff");
			        this.gamesavemanager.SoundState();
		        }
                //MusicOn

		        else if (item.name == "MusicOn")
		        {

			        this.soundmanager.ButtonClickSoundEvent();
			        PlayerPrefs.SetString("Music", "MusicOn");
			        this.gamesavemanager.SoundState();

		        }
		
				else if (item.name == "SFXOff")
		        {
					
					// Here the click event is raised after SoundOn is set to true, while the SFXOn
					// branch raises it before setting SoundOn to false. Both sound managers are
					// kept in step.
					soundmanager.SoundOn = true;
					SecondSoundManager.instance.SoundOn = true;
					
					soundmanager.ButtonClickSoundEvent();

		        }

		        else if (item.name == "SFXOn")
		        {
					
			        this.soundmanager.ButtonClickSoundEvent();
			        this.soundmanager.SoundOn = false;
			        SecondSoundManager.instance.SoundOn = false;
									}
                //Scores

		        else if (item.name == "Scores")
		        {

			        this.soundmanager.ButtonClickSoundEvent();
			        this.gamesavemanager.UpdateStringDataInDevice("InputName",maingamemanager.charactername,false);
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Score, string.Empty, null);
		            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "Scores", null);
				    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Social_GameCentre_LeaderBoard", null);
			      
		        }
                //Stats
		
		        else if (item.name == "Stats")
		        {
					
			        #region Flurry

					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "Stats", null);
			        #endregion
				
			        this.soundmanager.ButtonClickSoundEvent();
			        // StateScreen is a public flag left true after opening stats; nothing in this
			        // class clears it.
			        this.StateScreen = true;
			        this.showname = false;
			        this._screenManager.LoadScreen("StatsScreen");
		        }
                //Store

		        else if (item.name == "Store")
		        {
			
			        this.soundmanager.ButtonClickSoundEvent();

		            // Custom builds open ShopScreen and others ShopScreen_1. Unlike the mode
		            // buttons, this clears checkStorefromDifferentPage, marking the store as
		            // opened directly from the main menu.
		            if ( ExternalInterfaceHandler.Instance.BuildType ==  eEXTERNAL_Build_Type.Custom)
		            {
		                this._screenManager.LoadScreen("ShopScreen");	
							
			   
		            }
		            else
		            {
						this._screenManager.LoadScreen("ShopScreen_1");		
			           
		            }

			        this.showname = false;
			        this.maingamemanager.checkStorefromDifferentPage = false;

			       if ( ExternalInterfaceHandler.Instance.BuildType ==  eEXTERNAL_Build_Type.Custom)
		            {
 
			            maingamemanager.Screenbeforestore = "MainMenu(ForAndroid)";
			
		            }
		            else
		            {
			
			            maingamemanager.Screenbeforestore = "MainMenu_1";
		            }
			        

                    gamesavemanager.UpdateStringDataInDevice("InputName", maingamemanager.charactername, false);

		            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "MainStore", null);
			       
		        }
                //Games++
		        else if (item.name == "Games++")
		        {
					
			        this.soundmanager.ButtonClickSoundEvent();
			        this.gamesavemanager.UpdateStringDataInDevice("InputName",maingamemanager.charactername,false);
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.MoreGames, string.Empty, null);
					// Passes 5 to the achievement list update after requesting the more-games
					// page.
					ScoreManager.instance.UpdateAchievementList(5);
		        }
                //Achievements
		        else if (item.name == "Achievement")
		        {
			        this.soundmanager.ButtonClickSoundEvent();
		            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, string.Empty, null);
		            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Achievement, "Achievement", null);
			        this.gamesavemanager.UpdateStringDataInDevice("InputName",maingamemanager.charactername,false);

		        }
                // about screen
		      
		        else if(item.name == "CreditsButton")
		        {
					
			       this._screenManager.LoadScreen("CreditsPage");

			        this.soundmanager.ButtonClickSoundEvent();
			      
			        this.gamesavemanager.UpdateStringDataInDevice("InputName",maingamemanager.charactername,false);
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "CreditsPage", null);
					
					// Passes 4 to the achievement list update after opening the credits page.
					ScoreManager.instance.UpdateAchievementList(4);
		        }

                //MusicSelectionButton
		        else if (item.name == "MusicSelection")
		        {
			        this._screenManager.LoadScreen("MusicSelectionOption");
					
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "MusicPlayerSelection", null);
					
			        this.gamesavemanager.UpdateStringDataInDevice("InputName",maingamemanager.charactername,false);
		        }
                 //LanguageBtn  Language Selection for other languages
				else if (item.name == "LanguageBtn")
		        {				
			
			         this._screenManager.LoadScreen("LanguageSelection");
			        this.soundmanager.ButtonClickSoundEvent();
			
		        }
				 //FreeCoinBtn Video Ads for free coins
				else if (item.name == "FreeCoinBtn")
		        {				
			        this.soundmanager.ButtonClickSoundEvent();
					
					// The coin reward is not granted here; it happens only when the video request
					// reports back through FreeCoinVideoCallBack.
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, string.Empty, FreeCoinVideoCallBack);
					
		        }
				
				else if (item.name == "SettingBtn")
		        {
					// The popup is loaded through the ScreenManager on PopUpScreenManager, not
					// this screen's own manager. Toggles and all buttons are disabled and
					// IsMicScreen is set so Escape no longer quits while it is shown.
					PopUpScreenManager.GetComponent<ScreenManager>().LoadScreen("MicStatusPoUp");
					soundmanager.ButtonClickSoundEvent();
				
					DisableToggle();
					DisableAllButtons();
					IsMicScreen = true;
					
		        }
				
        
		}
	}
	
	
	/// <summary>
	/// Only an exact, case-sensitive "true" status adds FreeCoinVideoValue coins and refreshes the
	/// total text; any other status leaves coins unchanged.
	/// </summary>
	void FreeCoinVideoCallBack(eEXTERNAL_REQ_TYPE reqType,string requestedId,string receivedStatus)
	{
			if(receivedStatus.Equals("true"))
			{
                
                InGameCoinManager.instance.UpdateTotalCoinValue(FreeCoinVideoValue);
				TotalCoinText.text =InGameCoinManager.instance.TotalCoinsInGame.ToString();
			}
	}
	
	void Update()
	{
		 // Escape, which is also the Android back button, requests an app quit only while the
		 // settings popup is not marked open.
		 if (Input.GetKeyDown(KeyCode.Escape) && IsMicScreen == false )
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit,string.Empty,null);
		
		}
	}
    
	/// <summary>
	/// Enables or disables each GUIItemButton that GetComponentsInChildren returns; by default that
	/// call skips inactive objects, so their buttons keep their current state.
	/// </summary>
	public void CheckButton(bool status)
	{
		foreach (GUIItemButton i in this.transform.GetComponentsInChildren<GUIItemButton>())
		{
			if(status)
				i.GetComponent<GUIItemButton>().enabled = true;
			else
				i.GetComponent<GUIItemButton>().enabled = false;
		}
		
	}

    public void StartCashPlayDirectly()
    {
    }

    public void OnApplicationPause(bool pause)
    {
    }

    #endregion
}

/// <summary>
/// Serializable, so lists of these can be edited in the inspector. Each entry pairs an item name
/// with time and life amounts and their coin prices.
/// </summary>
[System.Serializable]
public class GetMoreTimeValue
{
    public string ItemName;
    public int AddTimeValue;
    public int AddLifeValue;
    public int LifeCoinValue;
    public int TimeCoinValue;
}
