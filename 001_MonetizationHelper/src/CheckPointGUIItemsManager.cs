/*
 * Lets a challenge-mode player continue from the reached checkpoint for 100 coins or restart, with
 * links to buy coins and to go back. Start shows a top banner ad and hides the add-coins button
 * when in-app purchase is off. It then places the header according to the remove-ads setting and
 * fills in the stage, target and coin total. Two seconds after the entry animation ends, Update
 * starts pulsing the Yes button's scale between two sizes on every frame. Before any coin shop is
 * opened, this screen's name is stored in MainGameManager.Screenbeforcoin so the shop can return
 * here.
 */
using System;
using UnityEngine;

public class CheckPointGUIItemsManager : GUIItemsManager
{
    public GUIText YesStageText;

    public GUIText YesTargetValueText;

    public GUIText TotalCoinText;

    public GUIText BackText;

    public GameObject HeaderBG;

    public GameObject HeaderText;

    public GameObject YesButton;

    private ScoreManager scoremanager;

    private InGameCoinManager coinmanager;

    /// <summary>
    /// Starting at infinity keeps the two-second check in Update false until
    /// OnEntryAnimationCompleted sets a real time, because Time.time minus infinity is negative
    /// infinity.
    /// </summary>
    private float startTime = Mathf.Infinity;

    /// <summary>
    /// Pulse direction: false grows the button toward endScale, true shrinks it back toward
    /// startScale.
    /// </summary>
    private bool isChange;

    private bool isTrigger;

    /// <summary>
    /// Stops the Escape key from acting before the entry animation ends; it is cleared after one
    /// use.
    /// </summary>
    private bool androidBack;

    /// <summary>
    /// The "withAdd" pair sits lower on screen (y 0.86 and 0.865) than the "withoutAdd" pair (y
    /// 0.94 and 0.945). SetPositionWithAdd picks a pair from checkRemoveAdds.
    /// </summary>
    private Vector3 headerbgpositionwithAdd = new Vector3(0.5f, 0.86f, 0.1f);

    private Vector3 headertextpositionwithAdd = new Vector3(0.5f, 0.865f, 0.3f);

    private Vector3 headerbgpositionwithoutAdd = new Vector3(0.5f, 0.94f, 0.1f);

    private Vector3 headertextpositionwithoutAdd = new Vector3(0.5f, 0.945f, 0.3f);

    /// <summary>
    /// Bounds of the Yes button pulse; Update moves the scale between these two values.
    /// </summary>
    private Vector3 startScale = new Vector3(0.4f, 0.3f, 1f);

    private Vector3 endScale = new Vector3(0.42f, 0.32f, 1f);

    public GUIItemButton AddCoin;

    private void Awake()
    {
    }

    private void Start()
    {
        this.Init();
        // The banner request goes out on every open. The Yes and Back items hide it again, and
        // Escape asks for it to be shown.
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);
        this.scoremanager = ScoreManager.instance;
        this.coinmanager = InGameCoinManager.instance;
        if (!MainGameManager.instance.isInappPurchaseRequired)
        {
            // Without in-app purchase, the coin button is both disabled and stripped of its
            // texture, so it neither responds nor shows its image.
            this.AddCoin.setDisabled(true);
            this.AddCoin.GetComponent<GUITexture>().texture = null;
        }
        // Runs before the entry animation can use the header end positions, which this method
        // overwrites.
        this.SetPositionWithAdd();
        this.YesStageText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Stage_ChallenegeMode") + " " + (this.scoremanager.CheckPointIndex + 1).ToString();
        this.YesTargetValueText.text = this.scoremanager.TargetScore.ToString();
        this.TotalCoinText.text = this.coinmanager.TotalCoinsInGame.ToString();
    }

    public void OnSubScreenSelectedEvent(GUIItem item)
    {
        if (this.meState != eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            return;
        }
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        if (this.meState == eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            if (this._screenManager != null)
            {
                SoundManager.instance.ButtonClickSoundEvent();
                if (item.name == "YesButton")
                {
                    // Continuing costs 100 coins. With 150 coins the countdown starts and 50
                    // remain. With 99 the player goes to the coin shop if purchases are on;
                    // otherwise no screen loads. In every case the banner is hidden before
                    // returning.
                    if (this.coinmanager.TotalCoinsInGame >= 100)
                    {
                        this._screenManager.LoadScreen("CountDown3");
                        this.coinmanager.UpdateTotalCoinValue(-100);
                    }
                    else
                    {
                        if (MainGameManager.instance.isInappPurchaseRequired)
                        {
                            MainGameManager.instance.Screenbeforcoin = "CheckPointScreen";
                            this._screenManager.LoadScreen("CoinPurchase");
                        }
                    }
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
                    return;
                }
                // Declining also loads the countdown, but first resets the challenge-mode values.
                if (item.name == "NoButton")
                {
                    this._screenManager.LoadScreen("CountDown3");
                    this.scoremanager.ResetChallengeModeValues();
                }
                else
                {
                    if (item.name == "AddCoins")
                    {
                        if (MainGameManager.instance.isInappPurchaseRequired)
                        {
                            MainGameManager.instance.Screenbeforcoin = "CheckPointScreen";
                            // Custom builds open the system purchase screen through a
                            // ScreenManager found by name in the scene, not through this screen's
                            // own manager.
                            if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
                            {
                                GameObject.Find("ScreenManager").GetComponent<ScreenManager>().LoadScreen("CoinPurchaseforSystem");
                            }
                            else
                            {
                                this._screenManager.LoadScreen("CoinPurchase");
                            }
                        }
                    }
                    else
                    {
                        if (item.name == "BackBG")
                        {
                            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
                            this._screenManager.LoadScreen("SelectionScreen");
                        }
                    }
                }
            }
        }
    }

    public override void OnEntryAnimationCompleted()
    {
        this.startTime = Time.time;
        this.androidBack = true;
    }

    private void SetPositionWithAdd()
    {
        // Both the current position and the entry animation's end position are set, so the
        // animation ends at the chosen place.
        if (InGameCoinManager.instance.checkRemoveAdds)
        {
            this.HeaderBG.transform.localPosition = this.headerbgpositionwithAdd;
            this.HeaderText.transform.localPosition = this.headertextpositionwithAdd;
            this.HeaderBG.GetComponent<MenuItemEntryAnim>()._EndPos = this.headerbgpositionwithAdd;
            this.HeaderText.GetComponent<MenuItemEntryAnim>()._EndPos = this.headertextpositionwithAdd;
        }
        else
        {
            this.HeaderBG.transform.localPosition = this.headerbgpositionwithoutAdd;
            this.HeaderText.transform.localPosition = this.headertextpositionwithoutAdd;
            this.HeaderBG.GetComponent<MenuItemEntryAnim>()._EndPos = this.headerbgpositionwithoutAdd;
            this.HeaderText.GetComponent<MenuItemEntryAnim>()._EndPos = this.headertextpositionwithoutAdd;
        }
    }

    private void Update()
    {
        // Once two seconds have passed since the entry animation ended, the pulse runs on every
        // frame from then on; isTrigger is never cleared.
        if (Time.time - this.startTime > 2f && !this.isTrigger)
        {
            this.isTrigger = true;
        }
        if (this.isTrigger)
        {
            if (!this.isChange)
            {
                Vector3 localScale = this.YesButton.transform.localScale;
                // Vector3.MoveTowards moves the whole scale at most 0.005 per frame. The gap
                // between the two scales is about 0.028, so each leg takes six frames. MoveTowards
                // lands exactly on the target, which lets the exact Equals check flip the
                // direction.
                localScale = Vector3.MoveTowards(localScale, this.endScale, 0.005f);
                this.YesButton.transform.localScale = localScale;
                if (localScale.Equals(this.endScale))
                {
                    this.isChange = true;
                }
            }
            else
            {
                Vector3 localScale2 = this.YesButton.transform.localScale;
                localScale2 = Vector3.MoveTowards(localScale2, this.startScale, 0.005f);
                this.YesButton.transform.localScale = localScale2;
                if (localScale2.Equals(this.startScale))
                {
                    this.isChange = false;
                }
            }
        }
        // Escape requests the top banner, while the Back item hides it. Clearing androidBack keeps
        // repeated presses from loading the screen again.
        if (Input.GetKeyDown(KeyCode.Escape) && this.androidBack)
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);
            this._screenManager.LoadScreen("SelectionScreen");
            this.androidBack = false;
        }
    }

    public void OnApplicationPause(bool pause)
    {
    }
}
