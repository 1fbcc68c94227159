/*
 * Settings screen whose only action is its back button: once the base manager is Settled, BackBG
 * loads the screen named in MainGameManager.Screenbeforesettings.
 */
using UnityEngine;

public class SettingsScreenGUIItemsManager : GUIItemsManager
{
    public static SettingsScreenGUIItemsManager instance;
    MainGameManager maingamemanager;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Init();
        maingamemanager = MainGameManager.instance;
    }

    public void OnSubScreenSelectedEvent(GUIItem item)
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            return;
        }
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
        {
            if (item.name == "BackBG")
            {
                // The screen name is read when the click happens, not cached in Start.
                _screenManager.LoadScreen(maingamemanager.Screenbeforesettings);
            }
        }
    }
}
