/*
 * Final countdown step. It plays sound 3 on start, then 0.4 seconds after its entry animation it
 * loads the gameplay screen and starts or resumes play according to the running mode. A fresh
 * start in any mode raises the game-start event. Otherwise arcade and sudden death turn play back
 * on directly, and challenges do nothing further. Start looks up the object named "InputHandler",
 * so that object must exist in the scene.
 */
using UnityEngine;

public class CountdownGOGUIItemsManager : GUIItemsManager
{
    private float startTime;

    private bool isTriger;

    private MainGameManager maingamemanager;

    private InputManagers inputmanagers;

    private void Awake()
    {
    }

    private void Start()
    {
        this.Init();
        this.maingamemanager = MainGameManager.instance;
        this.inputmanagers = GameObject.Find("InputHandler").GetComponent<InputManagers>();
        SoundManager.instance.CountDownSoundEvent(3);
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
            this._screenManager.LoadScreen("GameplayScreen");
            // The gameplay screen is requested before the mode switch, so both take effect in the
            // same frame.
            switch (this.maingamemanager.RunningMode)
            {
                case GameMode.Arcade:
                    if (this.maingamemanager.isFromStarting)
                    {
                        EventManager.OnGameStartTrigger();
                    }
                    else
                    {
                        // Resuming arcade first tells TimeManaging the game is not over, a step
                        // sudden death skips. It then sets gamestart and turns input back on.
                        TimeManaging.instance.CheckWhileGameOver(false);
                        this.maingamemanager.gamestart = true;
                        this.inputmanagers.enabled = true;
                    }
                    break;
                case GameMode.SuddenDeath:
                    if (this.maingamemanager.isFromStarting)
                    {
                        EventManager.OnGameStartTrigger();
                    }
                    else
                    {
                        this.maingamemanager.gamestart = true;
                        this.inputmanagers.enabled = true;
                    }
                    break;
                case GameMode.Challenges:
                    if (this.maingamemanager.isFromStarting)
                    {
                        EventManager.OnGameStartTrigger();
                    }
                    break;
            }
            this.isTriger = false;
        }
    }
}
