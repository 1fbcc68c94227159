/*
 * Runs a yes/no confirmation popup on top of the pause screen and passes the choice to
 * PauseScreenGUIItemsManager before closing its own screen manager. Start calls Init and then
 * turns the pause screen's button off. No or Escape turns that button back on, while Yes calls
 * AreYouSurePop. Escape only works after the entry animation has finished, and it is disarmed
 * after one use.
 */
using UnityEngine;

public class AlertGUIItemsManager : GUIItemsManager
{
    #region private Members
    /// <summary>
    /// Set when the entry animation completes and cleared once Escape is handled, so the back key
    /// acts at most once per opening and never during the entry animation.
    /// </summary>
    bool androidBack;
    #endregion

    #region Public Memebers
    public string ButtonName;

    #region LanguageData
    [SerializeField]
    GUIText AreYouSureText;
    [SerializeField]
    GUIText YesText;
    [SerializeField]
    GUIText NoText;
    #endregion

    #endregion

    #region Methods
    void Awake()
    {
        ChangeSize();
    }

    /// <summary>
    /// Only Persian gets these larger font sizes; every other language keeps the sizes set in the
    /// scene.
    /// </summary>
    void ChangeSize()
    {
        if (MainGameManager.instance.eLanguage == LanGuage.Persian)
        {
            AreYouSureText.fontSize = 100;
            YesText.fontSize = 110;
            NoText.fontSize = 125;
        }
    }

    #endregion

    #region MonobehaviorCallbacks
    void Start()
    {
      Init();
      PauseScreenGUIItemsManager.instance.CheckButton(false);
    }
    #endregion

    #region GUISystemEvents
    public override void OnEntryAnimationCompleted()
    {
        androidBack = true;
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        // The item's name is recorded before the state check, so it is stored even when the click
        // is otherwise ignored.
        PauseScreenGUIItemsManager.instance.AreYouSureValue = item.name;
        if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null) {
            SoundManager.instance.ButtonClickSoundEvent();
            if (item.name == "Yes")
            {
                PauseScreenGUIItemsManager.instance.AreYouSurePop();
                _screenManager.closeScreenManager();
            }

            if (item.name == "No")
            {
                PauseScreenGUIItemsManager.instance.CheckButton(true);
                _screenManager.closeScreenManager();
            }
        }
    }
    #endregion
    #region MonobehaviourCallbacks
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && androidBack)
        {
          PauseScreenGUIItemsManager.instance.CheckButton(true);
        _screenManager.closeScreenManager();
        androidBack = false;
        }
    }
    #endregion
}
