/*
 * Shows how many coins were just gained in a popup. About a second after the popup's entry
 * animation ends, it passes the new total back to whichever coin screen opened it. Start uses the
 * purchase screen if its static instance exists and the free-coins screen otherwise. It writes "+"
 * and that gain, then turns off the screen's buttons. Update later refreshes that screen's total,
 * turns its buttons back on, plays the purchase sound and closes this popup's screen manager.
 */
using UnityEngine;

public class AddCoins : GUIItemsManager
{
    public GUIText CoinValue;

    private float startTime;

    private bool isTriger;

    /// <summary>
    /// Set in Awake, so it points to the most recently woken popup.
    /// </summary>
    public static AddCoins instance;

    private void Awake()
    {
        AddCoins.instance = this;
    }

    private void Start()
    {
        this.Init();
        // The purchase screen is checked first, so when both screens have live instances the
        // free-coins screen is not touched.
        if (CoinPurchaseGUIItemsManager.instance != null)
        {
            this.CoinValue.text = ("+" + InGameCoinManager.instance.GainedCoinValue).ToString();
            CoinPurchaseGUIItemsManager.instance.CheckButton(false);
        }
        else
        {
            if (FreeCoinsScreen.instance != null)
            {
                this.CoinValue.text = ("+" + FreeCoinsScreen.instance.GainedCoinValue).ToString();
                FreeCoinsScreen.instance.CheckButton(false);
            }
        }
    }

    public override void OnEntryAnimationCompleted()
    {
        // Arms the one-shot timer in Update; startTime marks when the wait begins.
        this.isTriger = true;
        this.startTime = Time.time;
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
            }
        }
    }

    private void Update()
    {
        // Fires once after more than 1 second. For example, if the animation ends at 10.0, the
        // first frame after 11.0 runs this. isTriger is then cleared so it does not repeat.
        if (this.isTriger && Time.time - this.startTime > 1f)
        {
            if (CoinPurchaseGUIItemsManager.instance != null)
            {
                CoinPurchaseGUIItemsManager.instance.TotalCoinText.text = InGameCoinManager.instance.TotalCoinsInGame.ToString();
                CoinPurchaseGUIItemsManager.instance.CheckButton(true);
            }
            else
            {
                if (FreeCoinsScreen.instance != null)
                {
                    FreeCoinsScreen.instance.TotalCoinText.text = InGameCoinManager.instance.TotalCoinsInGame.ToString();
                    FreeCoinsScreen.instance.CheckButton(true);
                }
            }
            SoundManager.instance.CoinPurchaseSoundEvent();
            this._screenManager.closeScreenManager();
            this.isTriger = false;
        }
    }
}
