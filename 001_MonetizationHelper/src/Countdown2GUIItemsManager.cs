/*
 * One step in the chain of countdown screens. It plays countdown sound 1 on start and, 0.4 seconds
 * after its entry animation ends, loads "CountDown1" once.
 */
using UnityEngine;

public class Countdown2GUIItemsManager : GUIItemsManager
{
    private float startTime;

    private bool isTriger;

    private void Awake()
    {
    }

    private void Start()
    {
        this.Init();
        SoundManager.instance.CountDownSoundEvent(1);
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
                if (item.name == "PlayBG")
                {
                }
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
        // For example, if the animation ends at 5.0, the first frame after 5.4 loads the next
        // screen. Clearing isTriger keeps later frames from loading it again.
        if (this.isTriger && Time.time - this.startTime > 0.4f)
        {
            this._screenManager.LoadScreen("CountDown1");
            this.isTriger = false;
        }
    }
}
