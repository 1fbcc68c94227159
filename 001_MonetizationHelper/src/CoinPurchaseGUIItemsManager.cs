/*
 * Runs the coin shop. It shows the total, sends in-app purchase, rating and rewarded-video
 * requests through ExternalInterfaceHandler, and returns to the screen named in
 * MainGameManager.Screenbeforcoin. Purchase results go to InGameCoinManager.InAppCoinPurchases,
 * rating results to OnRateCompleted, and video results to WatchVideoCallBack, which grants coins
 * and opens the AddCoin popup. That popup finds this screen through the static instance, turns its
 * buttons off with CheckButton(false), and later updates TotalCoinText and turns them back on.
 * While remove-ads is active, Update fades the remove-ads message in and out.
 */
using System;
using UnityEngine;

public class CoinPurchaseGUIItemsManager : GUIItemsManager
{
    /// <summary>
    /// Set in Awake; the AddCoins popup reads it to reach this screen's buttons and TotalCoinText.
    /// </summary>
    public static CoinPurchaseGUIItemsManager instance;

    public GUIText TotalCoinText;

    public GUIText FreeText;

    public GUIText BackText;

    public GUIText RateToRemoveadd;

    public GUIText RemoveAddsMessage;

    public GUIItemText[] _FundValues;

    public GameObject _RemoveAdsMsg;

    private BallandEnvironmentManager ballandenvironmentmanager;

    private InGameCoinManager coinmanager;

    private SoundManager soundmanager;

    /// <summary>
    /// Guards the Escape key. The entry animation sets it, and CheckButton sets or clears it along
    /// with the buttons.
    /// </summary>
    private bool androidBack;

    /// <summary>
    /// Fade direction of the remove-ads message: true fades it out, false fades it in.
    /// </summary>
    private bool isTrue;

    public GameObject _FreeText;

    public GameObject _FreeGold;

    public GameObject _FreeBtn;

    /// <summary>
    /// Coins granted for each completed rewarded video. It is serialized, so a value set in the
    /// Inspector replaces 500.
    /// </summary>
    [SerializeField]
    private int GetMoreVideoCoinsValue = 500;

    private void Awake()
    {
        CoinPurchaseGUIItemsManager.instance = this;
        // Reports the screen view under the name "Coins" as soon as the object wakes, before Start
        // runs.
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "Coins", null);
    }

    private void ChangeFontSize()
    {
        // French and Italian shrink the Free and Back labels; Persian shrinks the two remove-ads
        // texts.
        if (MainGameManager.instance.eLanguage == LanGuage.French || MainGameManager.instance.eLanguage == LanGuage.Italian)
        {
            this.FreeText.fontSize = 65;
            this.BackText.fontSize = 65;
        }
        if (MainGameManager.instance.eLanguage == LanGuage.Persian)
        {
            this.RateToRemoveadd.fontSize = 60;
            this.RemoveAddsMessage.fontSize = 60;
        }
    }

    private void Start()
    {
        this.Init();
        this.HideDataForAndroid();
        this.ChangeFontSize();
        // Premium builds hide the remove-ads message object entirely.
        if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Premium)
        {
            this._RemoveAdsMsg.SetActive(false);
        }
        this.ballandenvironmentmanager = BallandEnvironmentManager.instance;
        this.coinmanager = InGameCoinManager.instance;
        this.soundmanager = SoundManager.instance;
        this.TotalCoinText.text = this.coinmanager.TotalCoinsInGame.ToString();
        this._FundValues = null;
        // The coin manager fills the rate and remove-ads texts. When remove-ads is off, the
        // message text is then blanked.
        this.coinmanager.CheckRateorRemoveorMessage(this.RateToRemoveadd, this.RemoveAddsMessage);
        if (!this.coinmanager.checkRemoveAdds)
        {
            this.RemoveAddsMessage.text = string.Empty;
        }
    }

    /// <summary>
    /// Start always calls this, so the free-coins button, gold icon and text are turned off on
    /// every build.
    /// </summary>
    private void HideDataForAndroid()
    {
        this._FreeBtn.SetActive(false);
        this._FreeGold.SetActive(false);
        this._FreeText.SetActive(false);
    }

    public void OnSubScreenSelectedEvent(GUIItem item)
    {
        if (this.meState != eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            return;
        }
    }

    /// <summary>
    /// Only the status string "true" counts as success; any other value grants nothing. On success
    /// the video amount is added to the total and stored as GainedCoinValue for the popup to show.
    /// For example, with the default 500, the total rises by 500 and the popup reads "+500". A
    /// fresh popup screen manager is instantiated to load AddCoin.
    /// </summary>
    private void WatchVideoCallBack(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
    {
        if (receivedStatus.Equals("true"))
        {
            InGameCoinManager.instance.UpdateTotalCoinValue(this.GetMoreVideoCoinsValue);
            InGameCoinManager.instance.GainedCoinValue = this.GetMoreVideoCoinsValue;
            GameObject gameObject = UnityEngine.Object.Instantiate(FreeCoinsAwardManager.Instance.PopupScreenManager) as GameObject;
            gameObject.GetComponent<ScreenManager>().LoadScreen("AddCoin");
        }
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        if (this.meState == eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            if (this._screenManager != null)
            {
                this.soundmanager.ButtonClickSoundEvent();
                // GetCoin1 to GetCoin6 differ only in the analytics event and the product id "1"
                // to "6". Each one sends a consumable purchase whose result goes to
                // InAppCoinPurchases, then refreshes the rate and remove-ads texts.
                if (item.name == "GetCoin1")
                {
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "Inapp1Intialized", null);
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "1", new ExternalInterfaceHandler.ReceivedCallBack(this.coinmanager.InAppCoinPurchases));
                    this.coinmanager.CheckRateorRemoveorMessage(this.RateToRemoveadd, this.RemoveAddsMessage);
                }
                else
                {
                    if (item.name == "GetCoin2")
                    {
                        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "Inapp2Intialized", null);
                        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "2", new ExternalInterfaceHandler.ReceivedCallBack(this.coinmanager.InAppCoinPurchases));
                        this.coinmanager.CheckRateorRemoveorMessage(this.RateToRemoveadd, this.RemoveAddsMessage);
                    }
                    else
                    {
                        if (item.name == "GetCoin3")
                        {
                            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "Inapp3Intialized", null);
                            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "3", new ExternalInterfaceHandler.ReceivedCallBack(this.coinmanager.InAppCoinPurchases));
                            this.coinmanager.CheckRateorRemoveorMessage(this.RateToRemoveadd, this.RemoveAddsMessage);
                        }
                        else
                        {
                            if (item.name == "GetCoin4")
                            {
                                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "Inapp4Intialized", null);
                                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "4", new ExternalInterfaceHandler.ReceivedCallBack(this.coinmanager.InAppCoinPurchases));
                                this.coinmanager.CheckRateorRemoveorMessage(this.RateToRemoveadd, this.RemoveAddsMessage);
                            }
                            else
                            {
                                if (item.name == "GetCoin5")
                                {
                                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "Inapp5Intialized", null);
                                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "5", new ExternalInterfaceHandler.ReceivedCallBack(this.coinmanager.InAppCoinPurchases));
                                    this.coinmanager.CheckRateorRemoveorMessage(this.RateToRemoveadd, this.RemoveAddsMessage);
                                }
                                else
                                {
                                    if (item.name == "GetCoin6")
                                    {
                                        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "Inapp6Intialized", null);
                                        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "6", new ExternalInterfaceHandler.ReceivedCallBack(this.coinmanager.InAppCoinPurchases));
                                        this.coinmanager.CheckRateorRemoveorMessage(this.RateToRemoveadd, this.RemoveAddsMessage);
                                    }
                                    else
                                    {
                                        if (item.name == "RateAndReview")
                                        {
                                            // The rate request is sent only while PlayerPrefs has
                                            // no "RateApp" key. The coin total is redrawn right
                                            // after the request is sent.
                                            if (!PlayerPrefs.HasKey("RateApp"))
                                            {
                                                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.RateApplication, string.Empty, new ExternalInterfaceHandler.ReceivedCallBack(this.coinmanager.OnRateCompleted));
                                                this.TotalCoinText.text = this.coinmanager.TotalCoinsInGame.ToString();
                                            }
                                        }
                                        else
                                        {
                                            if (item.name == "BackBG")
                                            {
                                                this._screenManager.LoadScreen(MainGameManager.instance.Screenbeforcoin);
                                            }
                                            else
                                            {
                                                if (item.name == "GetCoinAds")
                                                {
                                                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, string.Empty, new ExternalInterfaceHandler.ReceivedCallBack(this.WatchVideoCallBack));
                                                }
                                                else
                                                {
                                                    // When an internet connection is required, the
                                                    // free-coins screen opens and records "CoinPurchase"
                                                    // as the screen to return to. Otherwise a popup
                                                    // screen manager shows the processing screen.
                                                    if (item.name == "FreeBG")
                                                    {
                                                        if (GameSaveManager.instance.IsInternetConnectionRequired)
                                                        {
                                                            this._screenManager.LoadScreen("FreeCoinsScreen");
                                                            MainGameManager.instance.ScreenbeforFreeInternetAwards = "CoinPurchase";
                                                        }
                                                        else
                                                        {
                                                            GameObject gameObject = UnityEngine.Object.Instantiate(FreeCoinsAwardManager.Instance.PopupScreenManager) as GameObject;
                                                            gameObject.GetComponent<ScreenManager>().LoadScreen("ProcessingScreen");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public override void OnEntryAnimationCompleted()
    {
        this.androidBack = true;
    }

    private void Update()
    {
        // Alpha is compared with exactly 1 and 0. MoveTowards reaches those ends exactly, so the
        // fade direction flips there. Fading out runs at 2 per second, taking half a second from 1
        // to 0; fading in runs at 3 per second, taking a third of a second.
        if (this.coinmanager.checkRemoveAdds)
        {
            if (this.RemoveAddsMessage.color.a.Equals(1f))
            {
                this.isTrue = true;
            }
            else
            {
                if (this.RemoveAddsMessage.color.a.Equals(0f))
                {
                    this.isTrue = false;
                }
            }
            if (this.isTrue)
            {
                Color color = this.RemoveAddsMessage.color;
                color.a = Mathf.MoveTowards(color.a, 0f, 2f * Time.deltaTime);
                this.RemoveAddsMessage.color = color;
            }
            else
            {
                Color color2 = this.RemoveAddsMessage.color;
                color2.a = Mathf.MoveTowards(color2.a, 1f, 3f * Time.deltaTime);
                this.RemoveAddsMessage.color = color2;
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape) && this.androidBack)
        {
            this._screenManager.LoadScreen(MainGameManager.instance.Screenbeforcoin);
            this.androidBack = false;
        }
    }

    public void GetInAppData(eEXTERNAL_REQ_TYPE eType, string str, string status)
    {
        // The loading screen is stopped and the buttons turned on before the request type is
        // checked, so this happens for every reply.
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.StopLoadingScreen, string.Empty, null);
        this.CheckButton(true);
        eEXTERNAL_REQ_TYPE requestType = eType;
        if (requestType != eEXTERNAL_REQ_TYPE.GetInAppData)
        {
            return;
        }
        // On "true" every fund value label gets the same text and the buttons are turned on again.
        // Any other status returns to the screen in Screenbeforcoin.
        if (status == "true")
        {
            Debug.Log("Data Received");
            GUIItemText[] fundValues = this._FundValues;
            for (int i = 0; i < fundValues.Length; i++)
            {
                GUIItemText fundValue = fundValues[i];
                fundValue.GetComponent<GUIText>().text = "10$";
            }
            this.CheckButton(true);
            return;
        }
        Debug.Log("Data not Received");
        this._screenManager.LoadScreen(MainGameManager.instance.Screenbeforcoin);
    }

    public void CheckButton(bool status)
    {
        // Turns every GUIItemButton under this object on or off and sets androidBack to match, so
        // Escape is blocked while the buttons are off. If no buttons are found, androidBack is
        // left unchanged.
        GUIItemButton[] componentsInChildren = base.transform.GetComponentsInChildren<GUIItemButton>();
        GUIItemButton[] array = componentsInChildren;
        for (int i = 0; i < array.Length; i++)
        {
            GUIItemButton button = array[i];
            if (status)
            {
                button.enabled = true;
                this.androidBack = true;
            }
            else
            {
                button.enabled = false;
                this.androidBack = false;
            }
        }
    }

    public void OnApplicationPause(bool pause)
    {
    }
}
