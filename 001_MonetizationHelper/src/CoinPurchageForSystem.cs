/*
 * Works as a short holding screen. About two seconds after Start, it returns to the screen named
 * in MainGameManager.Screenbeforcoin. The Back item returns there sooner, and so does Escape once
 * the entry animation has ended.
 */
using UnityEngine;

public class CoinPurchageForSystem : GUIItemsManager
{
    private float mTime;

    private bool androidBack;

    private bool TimerBool;

    private void Start()
    {
        this.TimerBool = false;
        this.Init();
        this.mTime = Time.time;
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        if (this.meState == eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            if (this._screenManager != null)
            {
                if (item.name == "BackBG")
                {
                    this._screenManager.LoadScreen(MainGameManager.instance.Screenbeforcoin);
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
        // The timer counts from Start, not from the end of the entry animation. TimerBool makes
        // the timed return happen only once.
        if (Time.time - this.mTime > 2f && !this.TimerBool)
        {
            this.TimerBool = true;
            this._screenManager.LoadScreen(MainGameManager.instance.Screenbeforcoin);
        }
        if (Input.GetKeyDown(KeyCode.Escape) && this.androidBack)
        {
            this._screenManager.LoadScreen(MainGameManager.instance.Screenbeforcoin);
            this.androidBack = false;
        }
    }
}
