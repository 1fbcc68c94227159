/*
 * Opens the countdown chain that the challenge and checkpoint screens load. 0.4 seconds after its
 * entry animation ends, it loads "CountDown2". When the game is starting fresh, Start first sets
 * up the HUD values, spawns the balls, places the environment, plays the falling and countdown
 * sounds and records the game start time.
 */
using UnityEngine;

public class Countdown3GUIItemsManager : GUIItemsManager
{
    private float startTime;

    private bool isTriger;

    private MainGameManager maingamemanager;

    private void Awake()
    {
    }

    private void Start()
    {
        this.Init();
        this.maingamemanager = MainGameManager.instance;
        // When isFromStarting is false, this setup is skipped, no sound plays here, and only the
        // screen chain runs.
        if (this.maingamemanager.isFromStarting)
        {
            this.maingamemanager.hudmanager.SetObjectValues();
            this.maingamemanager.GenerateBasketBalls();
            this.maingamemanager.SetEnvironmentPosition(true);
            SecondSoundManager.instance.BallFallingSoundEvent();
            SoundManager.instance.CountDownSoundEvent(0);
            // gamestarttime is taken at the start of the countdown, not when play begins.
            this.maingamemanager.gamestarttime = Time.time;
        }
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

    public override void OnEntryAnimationCompleted()
    {
        this.isTriger = true;
        this.startTime = Time.time;
    }

    private void Update()
    {
        if (this.isTriger && Time.time - this.startTime > 0.4f)
        {
            this._screenManager.LoadScreen("CountDown2");
            this.isTriger = false;
        }
    }
}
