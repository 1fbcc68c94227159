/*
 * Shows the credits and returns to the main menu from the Back item or the Escape key. The target
 * depends on the build: custom builds load "MainMenu(ForAndroid)" and all others load
 * "MainMenu_1". Opening the screen reports "Credits" to analytics.
 */
using UnityEngine;

public class CreditsGUIItemsManager : GUIItemsManager
{
    private bool androidBack;

    private void Start()
    {
        this.Init();
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "Credits", null);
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
                if (item.name == "BackBG")
                {
                    // This build check must stay in step with the one in Update, so that Back and
                    // Escape lead to the same menu.
                    if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
                    {
                        this._screenManager.LoadScreen("MainMenu(ForAndroid)");
                    }
                    else
                    {
                        this._screenManager.LoadScreen("MainMenu_1");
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
        // Escape works only after the entry animation has ended. It clears androidBack so one
        // press loads the menu once. Unlike the Back item, it plays no click sound.
        if (Input.GetKeyDown(KeyCode.Escape) && this.androidBack)
        {
            if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
            {
                this._screenManager.LoadScreen("MainMenu(ForAndroid)");
            }
            else
            {
                this._screenManager.LoadScreen("MainMenu_1");
            }
            this.androidBack = false;
        }
    }

    public void OnApplicationPause(bool pause)
    {
    }
}
