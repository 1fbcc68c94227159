/*
 * Runs the character selection screen. It logs a screen view, shows a top banner ad and places the
 * header according to the ads flag. It loads the main menu once a character is picked or back is
 * pressed. A pick matches the clicked item's name against each entry of
 * CharacterSelectionManager's characterselect array, then tells that manager which index was
 * chosen and sends analytics events. The menu scene depends on the build type: Custom builds load
 * "MainMenu(ForAndroid)" and all others load "MainMenu_1".
 */
using UnityEngine;

public class AvatarSelectionGUIItemsManager : GUIItemsManager
{
    #region PrivateMembers
    /// <summary>
    /// Looked up in Start from the object named HUDManager; OnSelectedEvent reads its
    /// characterselect array on every settled click.
    /// </summary>
    CharacterSelectionManager characterselect;

    public GameObject HeaderBG;
    public GameObject HeaderText;
    public GUIText BackBtnText;

    bool androidBack;

    /// <summary>
    /// Two header layouts: the withAdd pair sits lower on screen (y 0.86 and 0.865) than the
    /// withoutAdd pair (y 0.94 and 0.945). SetPositionWithAdd picks one pair.
    /// </summary>
    Vector3 headerbgpositionwithAdd = new Vector3(0.5f, 0.86f, 0.2f);
    Vector3 headertextpositionwithAdd = new Vector3(0.5f, 0.865f, 0.3f);
    Vector3 headerbgpositionwithoutAdd = new Vector3(0.5f, 0.94f, 0.1f);
    Vector3 headertextpositionwithoutAdd = new Vector3(0.5f, 0.945f, 0.3f);
    #endregion

    #region Monobehavior Callbacks
    void Start()
    {
        Init();
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "PlayerProfile", null);
        characterselect = GameObject.Find("HUDManager").GetComponent<CharacterSelectionManager>();
        SetPositionWithAdd();
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);
        if (MainGameManager.instance.eLanguage == LanGuage.Persian)
        {
            BackBtnText.GetComponent<GUIText>().fontSize = 100;
        }

    }
    #endregion

    #region GUISystemEvents
    public void OnSubScreenSelectedEvent(GUIItem item)
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            return;
        }
    }

    public override void OnSelectedEvent(GUIItem item)
    {
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null) {


            SoundManager.instance.ButtonClickSoundEvent();

            // Linear scan over the array. The index of the entry whose ItemName equals the clicked
            // item's name is what SelecteCharacter receives, so a click on the item named like
            // entry 2 selects index 2.
            for (int i = 0; i < characterselect.characterselect.Length; i++)
            {
                if (item.name == characterselect.characterselect[i].ItemName)
                {
                    characterselect.SelecteCharacter(i);
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, characterselect.characterselect[i].CharacterName + "Selected", null);
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Character_Selected_" + characterselect.characterselect[i].CharacterName, null); 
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
            // Back hides the banner ads before leaving, which the character-pick branch above does
            // not do.
            if (item.name == "BackBG")
            {
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null); 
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
    #endregion

    #region MonobehaviourCallbacks
    void Update()
    {
        // Escape does the same as the BackBG button, but only after the entry animation and only
        // once, because androidBack is cleared below.
        if (Input.GetKeyDown(KeyCode.Escape) && androidBack)
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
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
    #endregion
    #region UtilityMethods
    /// <summary>
    /// A true checkRemoveAdds selects the withAdd positions. The entry animation's _EndPos is set
    /// to the same vector as localPosition, so the animation finishes at the chosen layout.
    /// </summary>
    void SetPositionWithAdd()
    {
        if (InGameCoinManager.instance.checkRemoveAdds)
        {
            HeaderBG.transform.localPosition = headerbgpositionwithAdd;
            HeaderText.transform.localPosition = headertextpositionwithAdd;
            HeaderBG.GetComponent<MenuItemEntryAnim>()._EndPos = headerbgpositionwithAdd;
            HeaderText.GetComponent<MenuItemEntryAnim>()._EndPos = headertextpositionwithAdd;
        }
        else
        {
            HeaderBG.transform.localPosition = headerbgpositionwithoutAdd;
            HeaderText.transform.localPosition = headertextpositionwithoutAdd;
            HeaderBG.GetComponent<MenuItemEntryAnim>()._EndPos = headerbgpositionwithoutAdd;
            HeaderText.GetComponent<MenuItemEntryAnim>()._EndPos = headertextpositionwithoutAdd;
        }
    }

    /// <summary>
    /// Action for Application pause and resume event
    /// </summary>
    /// <param name="pause"></param>
    public void OnApplicationPause(bool pause)
    {

    }

    #endregion
}
