using UnityEngine;

/// <summary>
/// Popup that runs a free award through ExternalInterfaceHandler and waits for its answer. The
/// screen under it decides what the award grants: the "GetFreeBall" popup a ball, the get-more
/// screen time or lives, otherwise coins. Only the get-more screen offers a picked award
/// (FreeCoinsAwardManager.typesoffreeawards); the ball and the coins are earned with a reward video.
/// A video is requested with Show_Video_Ads, a share with the request named after it. The screen
/// under the popup takes no clicks meanwhile. On "true" the waiting screen's success method runs;
/// either way the popup then closes.
/// </summary>
public class ProcessingScreen : GUIItemsManager
{
	/// <summary>
	/// The screen under the popup, other than the get-more screen (which is held through its own
	/// methods); its buttons are off until the award has finished.
	/// </summary>
	private GUIItemsManager mWaitingScreen;

	/// <summary>
	/// Coins granted for a free-coins video: the amount the scripts grant for every coin video
	/// (CoinPurchaseGUIItemsManager.GetMoreVideoCoinsValue, MainScreenGUIItemsManager.FreeCoinVideoValue).
	/// </summary>
	[SerializeField]
	private int FreeVideoCoinsValue = 500;

	void Start()
	{
		Init();
		// The get-more countdown stops while the award runs.
		if (GetFreeBall.instance == null && GetMoreTimeGUIItemsManager.instance != null)
		{
			GetMoreTimeGUIItemsManager.instance.OnPause();
			GetMoreTimeGUIItemsManager.instance.CheckButton(false);
		}
		else if (GetFreeBall.instance != null)
		{
			mWaitingScreen = GetFreeBall.instance;
		}
		else if (FreeCoinsScreen.instance != null)
		{
			mWaitingScreen = FreeCoinsScreen.instance;
		}
		else if (CoinPurchaseGUIItemsManager.instance != null)
		{
			mWaitingScreen = CoinPurchaseGUIItemsManager.instance;
		}
		else
		{
			mWaitingScreen = ShopScreenGUIItemsManager.instance;
		}
		if (mWaitingScreen != null)
		{
			mWaitingScreen.DisableAllButtons();
		}
	}

	public override void OnSelectedEvent(GUIItem item)
	{
	}

	public override void OnEntryAnimationCompleted()
	{
		TypesOfFreeAwards aAward = TypesOfFreeAwards.WatchAVideo;
		if (GetFreeBall.instance == null && GetMoreTimeGUIItemsManager.instance != null)
		{
			aAward = FreeCoinsAwardManager.Instance.typesoffreeawards;
		}

		switch (aAward)
		{
			case TypesOfFreeAwards.FacebookShare:
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.FacebookShare, string.Empty, AwardCallBack);
				break;
			case TypesOfFreeAwards.TwitterShare:
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.TwitterShare, string.Empty, AwardCallBack);
				break;
			case TypesOfFreeAwards.GooglePlusShare:
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GooglePlusShare, string.Empty, AwardCallBack);
				break;
			default:
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, string.Empty, AwardCallBack);
				break;
		}
	}

	void AwardCallBack(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		Finish(receivedStatus.Equals("true"));
	}

	void Finish(bool pSucceeded)
	{
		if (mWaitingScreen != null)
		{
			mWaitingScreen.EnableAllButtons();
		}
		if (GetFreeBall.instance != null)
		{
			if (pSucceeded)
			{
				BallandEnvironmentManager.instance.FreeBallSuceeded();
			}
		}
		else if (GetMoreTimeGUIItemsManager.instance != null)
		{
			if (pSucceeded)
			{
				// Grants the time or lives and opens the "AddLifeOrTIme" popup.
				GetMoreTimeGUIItemsManager.instance.FreeTimeOrLifeSucceeded();
			}
			else
			{
				GetMoreTimeGUIItemsManager.instance.OnResume();
				GetMoreTimeGUIItemsManager.instance.CheckButton(true);
			}
		}
		else if (pSucceeded)
		{
			GrantFreeCoins();
		}
		_screenManager.closeScreenManager();
	}

	/// <summary>
	/// Adds the coins and shows them in the "AddCoin" popup, which reads GainedCoinValue from the
	/// coin shop or the free coins screen, whichever is open, and then refreshes its total. The
	/// store's total is refreshed here.
	/// </summary>
	void GrantFreeCoins()
	{
		InGameCoinManager.instance.UpdateTotalCoinValue(FreeVideoCoinsValue);
		InGameCoinManager.instance.GainedCoinValue = FreeVideoCoinsValue;
		if (FreeCoinsScreen.instance != null)
		{
			FreeCoinsScreen.instance.GainedCoinValue = FreeVideoCoinsValue;
		}
		if (ShopScreenGUIItemsManager.instance != null)
		{
			ShopScreenGUIItemsManager.instance.TotalCoinText.text = InGameCoinManager.instance.TotalCoinsInGame.ToString();
		}
		GameObject aPopup = Instantiate(FreeCoinsAwardManager.Instance.PopupScreenManager) as GameObject;
		aPopup.GetComponent<ScreenManager>().LoadScreen("AddCoin");
	}
}
