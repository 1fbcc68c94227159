/*
 * Runs the stats screen. Awake publishes the instance, Start initialises the item manager and
 * spawns a copy of the sub-screen manager prefab, and both the BackBG item and the Escape key
 * clear the main screen's stats flag, close that copy and load a main menu picked by build type.
 * The Escape path is enabled only after the entry animation ends and disables itself after one
 * use.
 */
using UnityEngine;
public class StatsScreenGUIItemsManager : GUIItemsManager
{

    public static StatsScreenGUIItemsManager instance;
    public GameObject _GoBackBtnText;
    public GameObject subscreenmanager;
    private GameObject tempsubscreenmanager;

    /// <summary>
    /// Set by OnEntryAnimationCompleted and cleared after Escape navigates away, so the key does
    /// nothing during the entry animation or a second time.
    /// </summary>
    private bool androidBack = false;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Init();
        // The copy is kept so it can be closed through its ScreenManager when leaving this screen.
        tempsubscreenmanager = Instantiate(subscreenmanager) as GameObject;
    }

    public void OnSubScreenSelectedEvent(GUIItem item)
    {
        Debug.Log(item.name + "here");
        if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
            return;
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
            return;
        if (_screenManager != null)
        {
            SoundManager.instance.ButtonClickSoundEvent();
            if (item.name == "BackBG")
            {
                // Clears the flag before closing the sub-screen copy and loading the menu.
                MainScreenGUIItemsManager.instance.StateScreen = false;
                tempsubscreenmanager.GetComponent<ScreenManager>().closeScreenManager();
                if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
                {
                    _screenManager.LoadScreen("MainMenu(ForAndroid)");
                }
                else
                {
                    _screenManager.LoadScreen("MainMenu_1");
                }
            }
        }
    }
    public override void OnEntryAnimationCompleted()
    {
        androidBack = true;
    }
    void Update()
    {

        // On Android the back button arrives as Escape, and this path runs the same steps as
        // tapping BackBG.
        if ((Input.GetKeyDown(KeyCode.Escape) && androidBack))
        {
            MainScreenGUIItemsManager.instance.StateScreen = false;
            tempsubscreenmanager.GetComponent<ScreenManager>().closeScreenManager();
            if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
            {
                _screenManager.LoadScreen("MainMenu(ForAndroid)");
            }
            else
            {
                _screenManager.LoadScreen("MainMenu_1");
            }
            androidBack = false;
        }
    }

    public void OnApplicationPause(bool pause)
    {
        

    }

}
