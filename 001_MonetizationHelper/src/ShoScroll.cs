/*
 * Drives one of three shop pages for balls, environments or upgrades, chosen by the name of the
 * cloned screen object the script sits on. Awake reports that page to analytics, caches the shared
 * managers and the tab and coin texts, highlights the active tab and fills the page's widgets, and
 * Start then passes the current page to ShopScreenGUIItemsManager. Taps reach OnSelectedEvent,
 * which unlocks a matching environment or ball through BallandEnvironmentManager or buys a level
 * through MainGameManager.Upgrade, and the total coin text is refreshed afterwards. The three
 * upgrade tracks follow one pattern: a level counter copied from MainGameManager, a row of fill
 * textures lit per level, and a text update that shows the next cost or disables the button at the
 * top level.
 */
using UnityEngine;

public class ShoScroll : ScrollAndPaging
{
    #region PublicMemebers
    /// <summary>
    /// Awake assigns this, so it points to the page that woke most recently.
    /// </summary>
    public static ShoScroll instance;
    public MainGameManager maingamemanager;
    public BallandEnvironmentManager ballandenvironmentmanager;
    /// <summary>
    /// Source of TotalCoinsInGame, which is written to TotalCoinText after purchases.
    /// </summary>
    InGameCoinManager coinmanager;
    GUIText ShopballText;
    GUIText EnvironmentText;
    /// <summary>
    /// Looked up only when the build type is not Custom, so in Custom builds it stays unassigned
    /// and every use below repeats that build check.
    /// </summary>
    GUIText AddupsText;
    GUIText TotalCoinText;

    /// <summary>
    /// Passed as one group to BallandEnvironmentManager's environment check and unlock calls.
    /// </summary>
    public GUIText[] UnlockEnvironmentText;
    public GameObject[] UnlockEnvironmentButton;
    public GUIText[] EnvironmentValue;
    public GUITexture[] EnvironmentBGTexture;
    public GUITexture[] EnvGoldBar;

    /// <summary>
    /// Passed as one group to BallandEnvironmentManager's ball check and unlock calls.
    /// </summary>
    public GUIText[] UnlockBallText;
    public GameObject[] UnlockBallButton;
    public GUIText[] BallValue;
    public GUITexture[] BallBGTexture;
    public GUITexture[] BallGoldBar;

    public GUIText CoinUpgradeDetail;
    public GUIText TimeUpgradeDetail;
    public GUIText LifeUpgradeDetail;
    public GUIText CoinUpgradeValue;
    public GUIText TimeUpgradeValue;
    public GUIText LifeUpgradeValue;

    public GUIItemButton CoinUpgradeButton;
    public GUIItemButton TimeUpgradeButton;
    public GUIItemButton LifeUpgradeButton;

    /// <summary>
    /// One texture per upgrade level. The entry at level − 1 is lit, so each array needs an entry
    /// for every level its track can reach.
    /// </summary>
    public GUITexture[] CoinEnergyFill;
    public GUITexture[] TimeEnergyFill;
    public GUITexture[] LifeEnergyFill;

    public GUITexture CoinUpgradeGold;
    public GUITexture TimeUpgradeGold;
    public GUITexture LifeUpgradeGold;

    /// <summary>
    /// Copies of MainGameManager's currentUpgrade values. They index totalUpgrade to find the next
    /// level's cost and bonus.
    /// </summary>
    public int currentcoinupgrade;
    public int currenttimeupgrade;
    public int currentlifeupgrade;

    /// <summary>
    /// Optional. When assigned, its GUITexture is hidden once the entry animation ends.
    /// </summary>
    [SerializeField]
    private GameObject UpGradeBtn1;
    [SerializeField]
    private GameObject UpgradeBtn2;
    [SerializeField]
    private GameObject UpGradeBtn3;
    #endregion

    #region PrivateMethods

    private void Awake()
    {
        InitScroll();
        // The page type comes from the clone's name, so renaming a screen prefab silently skips
        // both the analytics report and the page setup below.
        if (transform.name == "EnvionmentSelectionScreen(Clone)")
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "SelectEnvironment" );
        }
        else if (transform.name == "BallSelectionScreen(Clone)")
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "SelectBall"); 
        }
        else if (transform.name == "AddupsSelectionScreen(Clone)")
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "Upgrade"); 
        }
        instance = this;
        maingamemanager = MainGameManager.instance;
        ballandenvironmentmanager = BallandEnvironmentManager.instance;
        coinmanager = InGameCoinManager.instance;
        ShopballText = GameObject.Find("ShopBallText").GetComponent<GUIText>();
        EnvironmentText = GameObject.Find("ShopEnvironmentText").GetComponent<GUIText>();
        if (ExternalInterfaceHandler.Instance.BuildType != eEXTERNAL_Build_Type.Custom)
        {
            AddupsText = GameObject.Find("AddUpsText").GetComponent<GUIText>();
        }
        TotalCoinText = GameObject.Find("TotalCoinText").GetComponent<GUIText>();
        currentcoinupgrade = maingamemanager.CoinUpgrades.currentUpgrade;
        currenttimeupgrade = maingamemanager.TimeUpgrades.currentUpgrade;
        currentlifeupgrade = maingamemanager.LifeUpgrades.currentUpgrade;

        // The active tab gets size 50 and the selected colour, and the other tabs drop to size 45
        // and white.
        if (transform.name == "BallSelectionScreen(Clone)")
        {
            ShopballText.fontSize = 50;
            ShopballText.color = maingamemanager.selectedStateColor;

            EnvironmentText.fontSize = 45;
            EnvironmentText.color = Color.white;
            if (ExternalInterfaceHandler.Instance.BuildType != eEXTERNAL_Build_Type.Custom)
            {
                AddupsText.fontSize = 45;
                AddupsText.color = Color.white;
            }
            // Prices are written first, and the unlock check then receives those same value texts.
            ballandenvironmentmanager.AssignBallCoinvalue(BallValue);
            ballandenvironmentmanager.CheckBallUnlocked(UnlockBallText, UnlockBallButton, BallBGTexture, BallValue, BallGoldBar);
            maingamemanager.currentselectionIteminStore = "BallSelectionScreen";
        }
        else if (transform.name == "EnvionmentSelectionScreen(Clone)")
        {
            EnvironmentText.fontSize = 50;
            EnvironmentText.color = maingamemanager.selectedStateColor;

            ShopballText.fontSize = 45;
            ShopballText.color = Color.white;
            if (ExternalInterfaceHandler.Instance.BuildType != eEXTERNAL_Build_Type.Custom)
            {
                AddupsText.fontSize = 45;
                AddupsText.color = Color.white;
            }
            ballandenvironmentmanager.AssignEnvironmentCoinvalue(EnvironmentValue);
            ballandenvironmentmanager.CheckEnvironmentUnlocked(UnlockEnvironmentText, UnlockEnvironmentButton, EnvironmentBGTexture, EnvironmentValue, EnvGoldBar);
            maingamemanager.currentselectionIteminStore = "EnvionmentSelectionScreen";
        }
        else if (transform.name == "AddupsSelectionScreen(Clone)")
        {
            if (ExternalInterfaceHandler.Instance.BuildType != eEXTERNAL_Build_Type.Custom)
            {
                AddupsText.fontSize = 50;
                AddupsText.color = maingamemanager.selectedStateColor;
            }
            ShopballText.fontSize = 45;
            ShopballText.color = Color.white;

            EnvironmentText.fontSize = 45;
            EnvironmentText.color = Color.white;

            
            
            maingamemanager.currentselectionIteminStore = "AddupsSelectionScreen";
            
            // Lights one fill for each level already bought. With currentUpgrade 3, entries 0, 1
            // and 2 are switched on.
            for (int i = 0; i < maingamemanager.CoinUpgrades.currentUpgrade; i++)
            {
                CoinEnergyFill[i].gameObject.SetActive(true);
            }
            
            CoinUpgradeTextUpdate();
            
            for (int i = 0; i < maingamemanager.TimeUpgrades.currentUpgrade; i++)
            {
                TimeEnergyFill[i].gameObject.SetActive(true);
            }
            
            TimeUpgradeTextUpdate();
            
            for (int i = 0; i < maingamemanager.LifeUpgrades.currentUpgrade; i++)
            {
                LifeEnergyFill[i].gameObject.SetActive(true);
            }
            
            LifeUpgradeTextUpdate();
            
        }
    }

    /// <summary>
    /// Coins upgrade
    /// </summary>
    void CoinUpgradeTextUpdate()
    {
        // Below the top level, shows the localized prefix with the next level's cost and that
        // level's bonus. At the top level it hides the gold icon, clears the price and disables
        // the button.
        if (currentcoinupgrade < maingamemanager.CoinUpgrades.totalUpgrade.Length)
        {
            CoinUpgradeValue.text = SmartLocalization.LanguageManager.Instance.GetTextValue("UpGrade_For_Text") + " " + maingamemanager.CoinUpgrades.totalUpgrade[currentcoinupgrade].UpgradeCost;
            CoinUpgradeDetail.text = "Bonus(LV1 + " + maingamemanager.CoinUpgrades.totalUpgrade[currentcoinupgrade].UpgradePercentage + "% Coin)";
        }
        else
        {
            CoinUpgradeGold.gameObject.SetActive(false);
            CoinUpgradeValue.text = null;
            CoinUpgradeButton.setDisabled(true);
            // The detail text is rewritten from the last level's entry only while the scroll is on
            // page 1. With 5 levels and currentcoinupgrade 5, it reads totalUpgrade[4].
            if (_CurPage == 1)
            {
                CoinUpgradeDetail.text = "Bonus(LV1 + " + maingamemanager.CoinUpgrades.totalUpgrade[currentcoinupgrade - 1].UpgradePercentage + "% Coin)";
            }
        }
    }

    /// <summary>
    /// Time upgrade
    /// </summary>
    void TimeUpgradeTextUpdate()
    {
        // Same steps as the coin track, using TimeUpgrades, and rewrites the top-level detail only
        // on page 2.
        if (currenttimeupgrade < maingamemanager.TimeUpgrades.totalUpgrade.Length)
        {
            TimeUpgradeValue.text = SmartLocalization.LanguageManager.Instance.GetTextValue("UpGrade_For_Text") + " " + maingamemanager.TimeUpgrades.totalUpgrade[currenttimeupgrade].UpgradeCost;
            TimeUpgradeDetail.text = "Bonus(LV1 + " + maingamemanager.TimeUpgrades.totalUpgrade[currenttimeupgrade].UpgradePercentage + "% Time)";
        }
        else
        {
            TimeUpgradeGold.gameObject.SetActive(false);
            TimeUpgradeValue.text = null;
            TimeUpgradeButton.setDisabled(true);
            if (_CurPage == 2)
            {
                TimeUpgradeDetail.text = "Bonus(LV1 + " + maingamemanager.TimeUpgrades.totalUpgrade[currenttimeupgrade - 1].UpgradePercentage + "% Time)";
            }
        }
    }

    /// <summary>
    /// Life Upgrade
    /// </summary>
    void LifeUpgradeTextUpdate()
    {
        // Same steps as the coin track, using LifeUpgrades, and rewrites the top-level detail only
        // on page 3.
        if (currentlifeupgrade < maingamemanager.LifeUpgrades.totalUpgrade.Length)
        {
            LifeUpgradeValue.text = SmartLocalization.LanguageManager.Instance.GetTextValue("UpGrade_For_Text") + " " + maingamemanager.LifeUpgrades.totalUpgrade[currentlifeupgrade].UpgradeCost;
            LifeUpgradeDetail.text = "Bonus(LV1 + " + maingamemanager.LifeUpgrades.totalUpgrade[currentlifeupgrade].UpgradePercentage + "% Life)";
        }
        else
        {
            LifeUpgradeGold.gameObject.SetActive(false);
            LifeUpgradeValue.text = null;
            LifeUpgradeButton.setDisabled(true);
            if (_CurPage == 3)
            {
                LifeUpgradeDetail.text = "Bonus(LV1 + " + maingamemanager.LifeUpgrades.totalUpgrade[currentlifeupgrade - 1].UpgradePercentage + "% Life)";
            }
        }
    }

    void Start()
    {
        // Hands the scroll's current page and saved position to the shop screen manager after
        // every object has run Awake.
        ShopScreenGUIItemsManager.instance.GetInitalValues(_CurPage, _SavePreviousPos);
    }

    /// <summary>
    /// Hides the texture of each upgrade button that is assigned and skips the ones left empty.
    /// </summary>
    public override void OnEntryAnimationCompleted()
    {
        if(UpGradeBtn1 != null)
        {
            UpGradeBtn1.gameObject.GetComponent<GUITexture>().enabled = false;
        }
        if(UpgradeBtn2 != null)
        {
            UpgradeBtn2.gameObject.GetComponent<GUITexture>().enabled = false;
        }
        if(UpGradeBtn3 != null)
        {
            UpGradeBtn3.gameObject.GetComponent<GUITexture>().enabled = false;
        }     

    }
    #endregion

    #region PublicMethods
    /// <summary>
    /// Does nothing until the state is Settled and a screen manager exists. The item name is
    /// checked against every environment name, every ball name and the three upgrade names, so a
    /// name matching more than one acts on each match. An unlock runs only when the item is
    /// available or the build is Custom, but the coin text is refreshed on any name match.
    /// </summary>
    public override void OnSelectedEvent(GUIItem item)
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
            return;
        if (_screenManager != null)
        {
            SoundManager.instance.ButtonClickSoundEvent();
            for (int i = 0; i < ballandenvironmentmanager.TotalEnvironments.Length; i++)
            {
                if (item.name == ballandenvironmentmanager.TotalEnvironments[i].EnvironmentName)
                {
                    if (ballandenvironmentmanager.TotalEnvironments[i].isAvailable || ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
                    {
                        ballandenvironmentmanager.UnlockEnvironmentFromShop(i, UnlockEnvironmentText, UnlockEnvironmentButton, EnvironmentBGTexture, EnvironmentValue, EnvGoldBar);
                    }
                    TotalCoinText.text = coinmanager.TotalCoinsInGame.ToString();
                }
            }

            for (int i = 0; i < ballandenvironmentmanager.TotalBallsinGame.Length; i++)
            {
                if (item.name == ballandenvironmentmanager.TotalBallsinGame[i].BallName)
                {
                    if (ballandenvironmentmanager.TotalBallsinGame[i].isAvailable || ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
                    {
                        ballandenvironmentmanager.UnlockBallFromShop(i, UnlockBallText, UnlockBallButton, BallBGTexture, BallValue, BallGoldBar);
                    }
                    TotalCoinText.text = coinmanager.TotalCoinsInGame.ToString();
                }
            }

            if (item.name == "CoinUpgrade")
            {
                CoinUpgrade();
            }
            if (item.name == "TimeUpgrade")
            {
                TimeUpgrade();
            }
            if (item.name == "LifeUpgrade")
            {
                LifeUpgrade();
            }
        }
    }
    /// <summary>
    /// Asks MainGameManager.Upgrade for track 2 and passes pBool through unchanged. On success it
    /// reads the new level back and lights the fill at level − 1, so level 2 lights
    /// TimeEnergyFill[1]; it then refreshes the price text and the coin total.
    /// </summary>
    public void TimeUpgrade(bool pBool = false)
    {
        if (maingamemanager.Upgrade(2, pBool))
        {
            currenttimeupgrade = maingamemanager.TimeUpgrades.currentUpgrade;
            TimeEnergyFill[currenttimeupgrade - 1].gameObject.SetActive(true);
            TimeUpgradeTextUpdate();
            TotalCoinText.text = coinmanager.TotalCoinsInGame.ToString();
        }
    }

    /// <summary>
    /// Track 1 goes to MainGameManager.Upgrade, with the same success steps as TimeUpgrade but on
    /// the coin fills and texts.
    /// </summary>
    public void CoinUpgrade(bool pBool = false)
    {
        if (maingamemanager.Upgrade(1, pBool))
        {
            currentcoinupgrade = maingamemanager.CoinUpgrades.currentUpgrade;
            CoinEnergyFill[currentcoinupgrade - 1].gameObject.SetActive(true);
            CoinUpgradeTextUpdate();
            TotalCoinText.text = coinmanager.TotalCoinsInGame.ToString();
        }
    }

    /// <summary>
    /// Track 3 goes to MainGameManager.Upgrade, with the same success steps as TimeUpgrade but on
    /// the life fills and texts.
    /// </summary>
    public void LifeUpgrade(bool pBool = false)
    {
        if (maingamemanager.Upgrade(3, pBool))
        {
            currentlifeupgrade = maingamemanager.LifeUpgrades.currentUpgrade;

            LifeEnergyFill[currentlifeupgrade - 1].gameObject.SetActive(true);
            LifeUpgradeTextUpdate();
            TotalCoinText.text = coinmanager.TotalCoinsInGame.ToString();
        }
    }
    #endregion

    public void CheckButton(bool status)
    {
        // Searched again on every call. Without includeInactive, buttons under inactive children
        // are not found and keep their state.
        GUIItemButton[] buttons = transform.GetComponentsInChildren<GUIItemButton>();

        foreach (GUIItemButton item in buttons)
        {

            if (status == true)
            {
                item.enabled = true;
            }
            else
            {
                item.enabled = false;
            }
        }
    }

}
