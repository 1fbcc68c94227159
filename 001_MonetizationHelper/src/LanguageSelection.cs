/*
 * Runs the language selection screen. It highlights the button for the saved language and switches
 * the game's language when another button is pressed. On start it reads the saved language string
 * from GameSaveManager and gives the matching button the selected texture. A click saves the new
 * name, applies it through SmartLocalization's LanguageManager, sets MainGameManager's eLanguage
 * and moves the highlight. Escape, or a settled click on any item that is not a language button,
 * returns to the main menu scene chosen by build type.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using SmartLocalization;

public class LanguageSelection : GUIItemsManager
{
    #region pravite members
    /// <summary>
    /// Holds the English-name string, such as "French" or "Persian (Iran)". This is the same form
    /// that GameSaveManager stores and that LanguageTranslate matches against englishName.
    /// </summary>
    private string mCurrentLanguage;
    #endregion

    #region Pulblic Members
    private string JustSelect;
    public GUIItemButton DefaultBtn;
    public GUIItemButton FrenchBtn;
    public GUIItemButton ItelianBtn;
    public GUIItemButton EnglishBtn;
    public GUIItemButton HindiBtn;
    public GUIItemButton GermanBtn;
    public GUIItemButton SpanishBtn;
    public GUIItemButton PersianBtn;
    List<SmartCultureInfo> availableLanguages;//For language translation

    [SerializeField]
    GUIItemButton _CurrentSelected;
    [SerializeField]
    GUIText ChooseText;
    [SerializeField]
    Texture2D _SelectedTexture;
    [SerializeField]
    Texture2D NormalState;
    #endregion

    #region Properties
    public string SelectedGameLanguage
    {
        get
        {
            return mCurrentLanguage;
        }

        set
        {
            mCurrentLanguage = value;
        }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Compares the saved string exactly. Any value not listed here, including "English (United
    /// States)", falls through to DefaultBtn.
    /// </summary>
    private void SelectedLanguageBtn()
    {
        mCurrentLanguage = GameSaveManager.instance.GetLanguage();

        if (mCurrentLanguage == "Persian (Iran)")
        {
            _CurrentSelected = PersianBtn;
            PersianBtn.gameObject.GetComponent<GUITexture>().texture = _SelectedTexture;
            // Both the displayed texture and the button's normal-state texture are replaced, so
            // the button keeps the selected look when it falls back to its normal-state texture.
            PersianBtn.gameObject.GetComponent<GUIItemButton>()._texNormalState = _SelectedTexture;
            // Only the Persian branch adjusts the font here; Start calls FontSizeChange again
            // right after this method anyway.
            FontSizeChange();
        }
        else if (mCurrentLanguage == "French")
        {
            _CurrentSelected = FrenchBtn;
            FrenchBtn.gameObject.GetComponent<GUITexture>().texture = _SelectedTexture;
            FrenchBtn.gameObject.GetComponent<GUIItemButton>()._texNormalState = _SelectedTexture;
        }
        else if (mCurrentLanguage == "German (Germany)")
        {
            _CurrentSelected = GermanBtn;
            GermanBtn.gameObject.GetComponent<GUITexture>().texture = _SelectedTexture;
            GermanBtn.gameObject.GetComponent<GUIItemButton>()._texNormalState = _SelectedTexture;
        }
        else if (mCurrentLanguage == "Italian (Italy)")
        {
            _CurrentSelected = ItelianBtn;
            ItelianBtn.gameObject.GetComponent<GUITexture>().texture = _SelectedTexture;
            ItelianBtn.gameObject.GetComponent<GUIItemButton>()._texNormalState = _SelectedTexture;
        }
        else if (mCurrentLanguage == "Spanish")
        {
            _CurrentSelected = SpanishBtn;
            SpanishBtn.gameObject.GetComponent<GUITexture>().texture = _SelectedTexture;
            SpanishBtn.gameObject.GetComponent<GUIItemButton>()._texNormalState = _SelectedTexture;
        }
        else
        {
            _CurrentSelected = DefaultBtn;
            DefaultBtn.gameObject.GetComponent<GUITexture>().texture = _SelectedTexture;
            DefaultBtn.gameObject.GetComponent<GUIItemButton>()._texNormalState = _SelectedTexture;
        }
    }

    /// <summary>
    /// The size follows MainGameManager's eLanguage rather than the saved string: 50 for Persian
    /// and 40 for everything else.
    /// </summary>
    void FontSizeChange()
    {
        //ChooseText
        if (MainGameManager.instance.eLanguage == LanGuage.Persian)
        {
            ChooseText.fontSize = 50;
        }
        else
        {
            ChooseText.fontSize = 40;
        }
    }

    #endregion


    #region Monobehavior Callbacks
    void Start()
    {
        Init();
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);
        SelectedLanguageBtn();
        FontSizeChange();
    }
    #endregion

    #region DebugMethods
    /// <summary>
    /// Walks the supported cultures in list order. On an exact englishName match it applies that
    /// language and stops. An "English (United States)" entry met before the match is applied as
    /// well and then replaced by the match. With no match at all, English (United States) stays
    /// applied if it is in the list. Example: for "French" with the list [English (United States),
    /// French], English is applied first, then French, and then the loop breaks.
    /// </summary>
    private void LanguageTranslate(string pLanguage)
    {
        availableLanguages = LanguageManager.Instance.GetSupportedLanguages();
        
        foreach(SmartCultureInfo language in availableLanguages)
        {
            
            if (language.englishName.Equals(pLanguage))
            {
                LanguageManager.Instance.ChangeLanguage(language);
                break;
            }
            else if (language.englishName.Equals("English (United States)")) {
                SmartCultureInfo info = language;
                LanguageManager.Instance.ChangeLanguage(info);
            }
        }
    }
    #endregion

    #region GUISystemEvents
    public override void OnSelectedEvent(GUIItem item)
      {
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
        {
            #region PauseScreenButtons
            if (item.name == "DefaultBtn")
          {
                JustSelect = "English (United States)";
                SelectedGameLanguage = JustSelect;
                LanguageTranslate(JustSelect);
                // Saves the same English-name string that SelectedLanguageBtn reads on the next
                // start, so the highlight reappears on the right button.
                GameSaveManager.instance.SetLanguage(JustSelect);
                // eLanguage only tells Persian apart; every other language sets LanGuage.English,
                // and that value drives the font sizes on this and other screens.
                MainGameManager.instance.eLanguage = LanGuage.English;
                OnLanguageChange(DefaultBtn);
                
            }
            else if (item.name == "SpanishBtn")
            {
                JustSelect = "Spanish";
                SelectedGameLanguage = JustSelect;
                LanguageTranslate(JustSelect);
                GameSaveManager.instance.SetLanguage(JustSelect);
                MainGameManager.instance.eLanguage = LanGuage.English;
                OnLanguageChange(SpanishBtn);
               
            }
            else if (item.name == "GermanBtn")
            {
                JustSelect = "German (Germany)";
                SelectedGameLanguage = JustSelect;
                LanguageTranslate(JustSelect);
                GameSaveManager.instance.SetLanguage(JustSelect);
                MainGameManager.instance.eLanguage = LanGuage.English;
                OnLanguageChange(GermanBtn);
                
            }
            else if (item.name == "FrenchBtn")
            {
                JustSelect = "French";
                SelectedGameLanguage = JustSelect;
                LanguageTranslate(JustSelect);
                GameSaveManager.instance.SetLanguage(JustSelect);
                MainGameManager.instance.eLanguage = LanGuage.English;
                OnLanguageChange(FrenchBtn);
               
            }
            else if (item.name == "ItalianBtn")
            {
                JustSelect = "Italian (Italy)";
                SelectedGameLanguage = JustSelect;
                LanguageTranslate(JustSelect);
                GameSaveManager.instance.SetLanguage(JustSelect);
                MainGameManager.instance.eLanguage = LanGuage.English;
                OnLanguageChange(ItelianBtn);
                
            }
            else if (item.name == "PesianBtn")
            {
                JustSelect = "Persian (Iran)";
                SelectedGameLanguage = JustSelect;
                LanguageTranslate(JustSelect);
                GameSaveManager.instance.SetLanguage(JustSelect);
                MainGameManager.instance.eLanguage = LanGuage.Persian;
                OnLanguageChange(PersianBtn);
                
            }

            #endregion


            else
		{
                // A settled click on any item that matched none of the language names leaves the
                // screen, so every other GUI item on it acts as a back button.
                if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
                {
                _screenManager.LoadScreen ("MainMenu(ForAndroid)");
			}
                else
                {
                    _screenManager.LoadScreen("MainMenu_1");
                }


            }
        }

        // Runs after every click, even when the manager is not settled, so the title size follows
        // whatever eLanguage was just set.
        FontSizeChange();
	}
	#endregion

    #region MonobehaviourCallbacks
    void Update()
  {
    // Escape has no flag here, so each press loads the main menu scene chosen by build type.
    if(Input.GetKeyDown(KeyCode.Escape))
    {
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
  #endregion

  #region UtilityMethods
  /// <summary>
  /// Resets the old highlight to NormalState on both the shown texture and the normal-state field,
  /// then makes pbutton current and gives it the selected texture. Pressing the button that is
  /// already selected resets it and then highlights it again.
  /// </summary>
  private void OnLanguageChange(GUIItemButton pbutton)
  {
        
        _CurrentSelected._texNormalState = NormalState;
        _CurrentSelected.GetComponent<GUITexture>().texture = NormalState;

        _CurrentSelected = FrenchBtn;
        _CurrentSelected = pbutton; //CurrentSelectBtn
        _CurrentSelected._texNormalState = _SelectedTexture;
        _CurrentSelected.GetComponent<GUITexture>().texture = _SelectedTexture;

  }
  #endregion
}
