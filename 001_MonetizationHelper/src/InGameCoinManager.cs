/*
 * Keeps the player's coin total and reacts to results from the native store and rating dialogs.
 * Start seeds a 500-coin grant on first launch, loads the total through GameSaveManager, and sets
 * two flags from PlayerPrefs. UpdateTotalCoinValue is the one path that changes the total and
 * saves it again. Purchase and rating callbacks add coins, update on-screen text and send
 * analytics events. CheckRateorRemoveorMessage reads the two flags to choose which messages to
 * show.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

public class InGameCoinManager : MonoBehaviour
{

    public static InGameCoinManager instance = null;
    public CoinHandler[] Coinhandling;
	public int TotalCoinsInGame;
	private GameSaveManager gamesavemanager;
	private SoundManager soundmanager;
		InGameCoinManager coinmanager;
		public int coingained;
		public int GainedCoinValue;
		
    // Use this for initialization
	void Awake()
	{
		// Set in Awake so other scripts' Start methods can use the singleton; Start here reads the
		// other managers' singletons for the same reason.
		instance = this;
	}
	void Start ()
	{
		gamesavemanager = GameSaveManager.instance;
		soundmanager = SoundManager.instance;
        // The instance was set to this object in Awake, so the reference points back at this same
        // component.
        coinmanager = InGameCoinManager.instance;
		
//    This is used to take 500 coins for the first time of playing game

		if(PlayerPrefs.GetInt("onetimeaddcoins") != 1)
		{
			// This grant must run before the load below, so a fresh install reads 500 as its
			// starting total.
			PlayerPrefs.SetInt("TotalAvailableCoin",500);
			PlayerPrefs.SetInt("onetimeaddcoins",1);
		}
		
		// Here the save manager is called with true, while UpdateTotalCoinValue passes false; the
		// returned value becomes the in-memory total.
		TotalCoinsInGame = gamesavemanager.UpdateIntDataInDevice("TotalAvailableCoin",TotalCoinsInGame,true);
			
			// Clearing these flags from saved state means an earlier rating or ad removal still
			// changes the messages after a restart.
			if(PlayerPrefs.GetInt("RateApp") == 1)
			{
				checkRating = false;
			}
			if(PlayerPrefs.GetInt("BBRemoveAdds") == 1)
			{
				checkRemoveAdds = false;
			}
			
		
	}
	
	
	 public bool checkRemoveAdds = true;
	
	 public bool checkRating = true;
	
	
	/// <summary>
	/// The total is saved right after each change. For example, 500 plus a 1000-coin pack gives
	/// 1500, stored under TotalAvailableCoin.
	/// </summary>
	public void UpdateTotalCoinValue(int X)
	{
		TotalCoinsInGame += X;
		gamesavemanager.UpdateIntDataInDevice("TotalAvailableCoin" , TotalCoinsInGame , false);		
	}
	
	
	public void InAppCoinPurchases(eEXTERNAL_REQ_TYPE requestType, string requestedID, string result)
	{
		// Code To Deal With In App Purchases

		CoinPurchaseGUIItemsManager.instance.CheckButton(true);
		
		// The button is re-enabled and the loading screen is stopped before the result is checked,
		// so both happen on a failed purchase too.
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.StopLoadingScreen,string.Empty,null);
		
		if(result == "false")
		{
			return;
		}
		
		if(requestType == eEXTERNAL_REQ_TYPE.InAppConsumable)
		{
			// Each ID from "1" to "6" picks Coinhandling[ID-1], so the array needs at least six
			// entries. Every pack adds its PurchasedCoinCount, records that an in-app purchase
			// happened, and turns ads off.
			switch (requestedID)
			{
			case "1":
				UpdateTotalCoinValue(Coinhandling [0].PurchasedCoinCount);
				GainedCoinValue = Coinhandling [0].PurchasedCoinCount;
				gamesavemanager.UpdateIntDataInDevice("InappHappend" , 1 , false);
				CheckRemoveAds();
				
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"Inapp1Processed",null);
				
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"In-App_Coins_CoinPack1000_0.99",null);
				
				break;
				
			case "2":
				UpdateTotalCoinValue(Coinhandling [1].PurchasedCoinCount);
				GainedCoinValue = Coinhandling [1].PurchasedCoinCount;
				gamesavemanager.UpdateIntDataInDevice("InappHappend" , 1 , false);
				CheckRemoveAds();
				
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"Inapp2Processed",null);
				
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"In-App_Coins_CoinPack2500Pack2500_1.99",null);
				
				break;
				
			case "3":
				UpdateTotalCoinValue(Coinhandling [2].PurchasedCoinCount);
				GainedCoinValue = Coinhandling [2].PurchasedCoinCount;
				gamesavemanager.UpdateIntDataInDevice("InappHappend" , 1 , false);
				CheckRemoveAds();
				
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"Inapp3Processed",null);
				
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"In-App_Coins_CoinPack6000_3.99",null);
				break;
				
			case "4":
				UpdateTotalCoinValue(Coinhandling [3].PurchasedCoinCount);
				GainedCoinValue = Coinhandling [3].PurchasedCoinCount;
				gamesavemanager.UpdateIntDataInDevice("InappHappend" , 1 , false);
				CheckRemoveAds();
				
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"Inapp4Processed",null);
				
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"In-App_Coins_CoinPack12500_6.99",null);
				break;
				
			case "5":
				UpdateTotalCoinValue(Coinhandling [4].PurchasedCoinCount);
				GainedCoinValue = Coinhandling [4].PurchasedCoinCount;
				gamesavemanager.UpdateIntDataInDevice("InappHappend" , 1 , false);
				CheckRemoveAds();
				
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"Inapp5Processed",null);
				
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"In-App_Coins_CoinPack18000_9.99",null);
				break;
				
			case "6":
				UpdateTotalCoinValue(Coinhandling [5].PurchasedCoinCount);
				GainedCoinValue = Coinhandling [5].PurchasedCoinCount;
				gamesavemanager.UpdateIntDataInDevice("InappHappend" , 1 , false);
				CheckRemoveAds();
				
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"Inapp6Processed",null);
				
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"In-App_Coins_CoinPack40000_19.99",null);
				break;
			}
			// The AddCoin popup is shown after any consumable result other than "false".
			GameObject temppopup = (GameObject)Instantiate(FreeCoinsAwardManager.Instance.PopupScreenManager);
			temppopup.GetComponent<ScreenManager>().LoadScreen("AddCoin");
		}
		else if(requestType == eEXTERNAL_REQ_TYPE.InAppNonConsumable)
		{
			switch (requestedID)
			{
				case "1":
				break;
			}
		}
	}

	
	public void onCheckRateApp()
	{
		// Once RateApp exists, the rating prompt never shows again. The first call sets the
		// countdown to 10, and the next ten calls count it down to 0. The call after that sends
		// the rating request and resets the countdown to 10.
		if(!PlayerPrefs.HasKey("RateApp"))
		{
			if(PlayerPrefs.HasKey("RateAppCount"))
			{
				int count = PlayerPrefs.GetInt("RateAppCount");
				
				if(count > 0)
				{
					count = count-1;
					PlayerPrefs.SetInt("RateAppCount",count);
				}
				else
				{
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.RateApplication, string.Empty, OnRateCompleted);
					PlayerPrefs.SetInt("RateAppCount",10);
					PlayerPrefs.SetInt("MaxRateAppCount",10);
				}
			}
			else
			{
				PlayerPrefs.SetInt("RateAppCount",10);
				PlayerPrefs.SetInt("MaxRateAppCount",10);
			}
		}
	}
	
	public void OnRateCompleted(eEXTERNAL_REQ_TYPE requestType, string requestedID, string result)
	{
		// The result "true" rewards 500 coins and stops future prompts. It refreshes whichever
		// screen's text exists, trying the coin purchase screen first.
		if(result == "true")
		{
			PlayerPrefs.SetInt("RateApp",1);
			UpdateTotalCoinValue(500);
			if(CoinPurchaseGUIItemsManager.instance != null)
			{
			CoinPurchaseGUIItemsManager.instance.TotalCoinText.text = coinmanager.TotalCoinsInGame.ToString();
			CoinPurchaseGUIItemsManager.instance.RateToRemoveadd.text = " Checkout for more games from Bluefin Studio";
			}
			else if(GameOverScreenGUIItemsManager.instance != null)
			{
				
				GameOverScreenGUIItemsManager.instance.TotalGoldTextMiddle.text = coinmanager.TotalCoinsInGame.ToString();
			}
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"RateButtonProcessed",null);
			
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"RateButton_RateButtonProcessed",null);
			
			checkRating = false;
		}
		else if(result == "false")
		{
			// If the dialog was declined, the countdown before the next prompt becomes 30 calls.
			PlayerPrefs.SetInt("MaxRateAppCount",30);
			PlayerPrefs.SetInt("RateAppCount",30);
		
		}
	}
	
	
	private void CheckRemoveAds()
	{
		// Ad removal is granted only once. Later purchases find the value 1 and skip the
		// achievement and the events.
		if(PlayerPrefs.GetInt("BBRemoveAdds") == 0)
		{
			PlayerPrefs.SetInt("BBRemoveAdds",1);
			CoinPurchaseGUIItemsManager.instance.RemoveAddsMessage.text = string.Empty;
			checkRemoveAdds = false;
			ScoreManager.instance.UpdateAchievementList(7);
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"RemovedAds",null);
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"RemovedAds_RemovedAdsDone",null);
		}
		
	}
	
	public void CheckRateorRemoveorMessage(GUIText temptext , GUIText Temptext)
	{
		
		if (checkRating)
						temptext.text = LanguageManager.Instance.GetTextValue ("Check_for_more_Games_Text");

		
		// The second text shows the remove-ads prompt only while ads are still on; otherwise it is
		// emptied.
		if(checkRemoveAdds)
		{
			temptext.text = LanguageManager.Instance.GetTextValue("Check_for_more_Games_Text");
			Temptext.text = LanguageManager.Instance.GetTextValue("remove_Ads_Text_coin_purchase");
		}
		else
		{
			temptext.text = LanguageManager.Instance.GetTextValue("Check_for_more_Games_Text");
			Temptext.text = "";
		}



		          
	}
	
	
	
}
