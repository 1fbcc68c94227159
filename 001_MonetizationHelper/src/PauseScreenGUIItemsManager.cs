/*
 * Runs the pause screen. Awake asks the external ad layer for a full-screen ad, and Start caches
 * the game's singleton managers, places the header and fills four label/value rows for the running
 * mode. OnSelectedEvent reacts to buttons by name once the base manager is Settled. Retry and Menu
 * both open an "Are You Sure" popup and leave checkState set, which AreYouSurePop reads to choose
 * between restarting the mode and returning to the main menu. After the entry animation a top
 * banner is shown and, two seconds later, Update starts pulsing the resume button. Escape resumes
 * while androidBack is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PauseScreenGUIItemsManager : GUIItemsManager
{
    public static PauseScreenGUIItemsManager instance;
    private MainGameManager maingamemanager;
    public GUIText Area1Text, Area2Text, Area3Text, Area4Text, Area1Value, Area2Value, Area3Value, Area4Value;
    public GUITexture Area1BG, Area2BG, Area3BG;
    private ScoreManager scoremanager;
    private TimeManaging timemanaging;
    private GameSaveManager gamesavemanager;
    private SoundManager soundmanager;
    public GameObject HeaderBG;
    public GameObject HeaderText;
    /// <summary>
    /// True after Retry, false after Menu; AreYouSurePop branches on it, so it has to be set before
    /// that method runs.
    /// </summary>
    public bool checkState;
    public List<GameObject> GamePlayerButtons = new List<GameObject>();
    public List<GameObject> IpodPlayerButtons = new List<GameObject>();
    public GameObject ResumeBUtton;
    public GUIItemButton RetryButton;
    public GUIText RetryText;
    /// <summary>
    /// Header positions used when checkRemoveAdds is true, 0.08 lower than the pair below; the
    /// text's z of 0.3 over the background's 0.1 keeps the text drawn in front.
    /// </summary>
    private Vector3 headerbgpositionwithAdd = new Vector3(0.5f, 0.86f, 0.1f);
    private Vector3 headertextpositionwithAdd = new Vector3(0.5f, 0.865f, 0.3f);
    private Vector3 headerbgpositionwithoutAdd = new Vector3(0.5f, 0.94f, 0.1f);
    private Vector3 headertextpositionwithoutAdd = new Vector3(0.5f, 0.945f, 0.3f);
    /// <summary>
    /// Infinity keeps Time.time - startTime negative, so the resume pulse in Update cannot start
    /// until OnEntryAnimationCompleted stores a real time.
    /// </summary>
    float startTime = Mathf.Infinity;
    /// <summary>
    /// isChange picks the pulse direction (false grows toward endScale, true shrinks toward
    /// startScale); isTrigger latches once two seconds have passed and is never cleared.
    /// </summary>
    bool isChange;
    bool isTrigger;
    /// <summary>
    /// Bounds of the resume button's pulse, in local scale.
    /// </summary>
    Vector3 startScale = new Vector3(0.6355685f, 0.09008746f, 1f);
    Vector3 endScale = new Vector3(0.7f, 0.1f, 1f);
    public Texture2D PlayTexture, PauseTexture;
    public GUIItemButton PlayPauseButton;
    int itemCounts;
    public GUIText SongName;
    string songname;
    /// <summary>
    /// Gates the Escape shortcut in Update; set after the entry animation and by CheckButton,
    /// cleared after one Escape resume.
    /// </summary>
    bool androidBack;
    public string AreYouSureValue;
    bool resumeRecord, startRecord;
    [SerializeField]
    private GUIText MenuText;
    [SerializeField]
    private GUIText ResumeText;

    void Awake()
    {
        instance = this;
        // The full-screen ad is requested as soon as the screen wakes, before Start or the entry
        // animation run.
        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "2");
    }

    void Start()
    {
        // The base manager's Init runs before the singletons are cached and the rows are filled.
        Init();
        maingamemanager = MainGameManager.instance;
        scoremanager = ScoreManager.instance;
        timemanaging = TimeManaging.instance;
        gamesavemanager = GameSaveManager.instance;
        soundmanager = SoundManager.instance;
        // The header is placed before the mode rows are filled, with its entry animation end point
        // set to the same spot.
        SetPositionWithAdd();
        if (maingamemanager.RunningMode == GameMode.Arcade)
        {
            CheckingArcadeMode();
        }
        else if (maingamemanager.RunningMode == GameMode.SuddenDeath)
        {
            CheckingSuddenDeathMode();
        }
        else
        {
            CheckingChallengeMode();
        }
        // Only one music button set stays visible: GamePlayerButtons when in-game music is on,
        // IpodPlayerButtons otherwise.
        if (!maingamemanager.isInGameMusic)
        {
            foreach (GameObject item in GamePlayerButtons)
            {
                item.SetActive(false);
            }
        }
        else
        {
            foreach (GameObject item in IpodPlayerButtons)
            {
                item.SetActive(false);
            }
        }
        // Persian text gets fixed larger font sizes; other languages keep the sizes set on the
        // objects.
        if (MainGameManager.instance.eLanguage == LanGuage.Persian)
        {
            Area1Text.fontSize = 65;
            Area2Text.fontSize = 65;
            Area3Text.fontSize = 65;
            Area4Text.fontSize = 85;
            RetryText.fontSize = 90;
            MenuText.fontSize = 130;
            ResumeText.fontSize = 120;

            HeaderText.GetComponent<GUIText>().fontSize = 140;
        }
    }

    public void OnSubScreenSelectedEvent(GUIItem item)
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            return;
        }
    }

    public override void OnEntryAnimationCompleted()
    {
        // Starts the two-second wait before the resume pulse and enables the Escape shortcut.
        startTime = Time.time;
        androidBack = true;
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty);
    }

    public override void OnExitAnimationCompleted()
    {
        // Hides the banner that was shown when the entry animation finished.
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty);
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        // Clicks are ignored while the screen is not Settled or has no screen manager.
        if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
        {
            if (item.name == "ResumeButtonBG")
            {
                soundmanager.ButtonClickSoundEvent();
                // Resume loads the gameplay screen first and then fires the resume event.
                _screenManager.LoadScreen("GameplayScreen");
                EventManager.OnResumeTrigger();
                resumeRecord = true;
            }
             else  if (item.name == "RetryButtonBG")
            {
                // Retry and Menu open the same popup; only checkState differs, and AreYouSurePop
                // acts on it.
                checkState = true;
                GameObject temp = Instantiate(scoremanager.popupsubscreen) as GameObject;
                temp.GetComponent<ScreenManager>().LoadScreen("Are You Sure");
            }
            else
            if (item.name == "MenuButtonBG")
            {
                checkState = false;
                GameObject temp = Instantiate(scoremanager.popupsubscreen) as GameObject;
                temp.GetComponent<ScreenManager>().LoadScreen("Are You Sure");
            }
            else
            if (item.name == "MusicOff")
            {
                soundmanager.ButtonClickSoundEvent();
                // The new music state is written under the "Music" preference key before
                // GameSaveManager.SoundState is called.
                PlayerPrefs.SetString("Music", "MusicOff");
                gamesavemanager.SoundState();
            }
            else
            if (item.name == "MusicOn")
            {
                soundmanager.ButtonClickSoundEvent();
                PlayerPrefs.SetString("Music", "MusicOn");
                gamesavemanager.SoundState();
            }
            else if (item.name == "SFXOff")
            {
                soundmanager.ButtonClickSoundEvent();
                // The item named SFXOff turns sound on and SFXOn turns it off, on both
                // SoundManager and SecondSoundManager so the two stay in step.
                soundmanager.SoundOn = true;
                SecondSoundManager.instance.SoundOn = true;
            }
            else if (item.name == "SFXOn")
            {
                soundmanager.ButtonClickSoundEvent();
                soundmanager.SoundOn = false;
                SecondSoundManager.instance.SoundOn = false;
            }
            else
            if (item.name == "NextButton(Game)")
            {

                // Track skipping goes through the equaliser object held by GameSaveManager; no
                // click sound plays for these two buttons.
                gamesavemanager.equilisier.NextTrack();

            }
            else
            if (item.name == "PreviousButton(Game)")
            {
                gamesavemanager.equilisier.PreviousTrack();
            }
        }
    }

    /// <summary>
    /// Runs once from Start, so every pause adds the baskets sunk since the last pause to the saved
    /// total. For example, 5 sunk with 2 of them added at an earlier pause and a total of 20 saves
    /// 23. tempBasketSinked keeps the amount of this round already added. Cash play skips the total
    /// entirely.
    /// </summary>
    private void CheckingArcadeMode()
    {
        Area1Text.text = "CURRENT SCORE :";
        Area2Text.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Pause_CurrentCombos_Sudden_TimeMode");
        Area3Text.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Pause_ScoreMultiPlayer_Sudden_TimeMode");
        Area4Text.text = SmartLocalization.LanguageManager.Instance.GetTextValue("TimeLeft_PauseMenu");

        Area1Value.text = maingamemanager.TimeAttackScore.ToString();
        // HighestCombos 3 shows as "3X"; MultiplierValue 2 shows as "X2".
        Area2Value.text = (maingamemanager.HighestCombos + "X").ToString();

        Area3Value.text = ("X" + maingamemanager.MultiplierValue).ToString();
        // The "f0" format rounds the countdown to a whole number, e.g. 12.6 shows as 13.
        Area4Value.text = timemanaging.countdown.ToString("f0");
        if (!maingamemanager.IsCashPlay)
        {
            maingamemanager.TimeAttackTotalBallSinked += maingamemanager.BasketSinked - maingamemanager.tempBasketSinked;
            maingamemanager.tempBasketSinked = maingamemanager.BasketSinked;

            gamesavemanager.UpdateIntDataInDevice("TimeAttackTotalBallSinked", maingamemanager.TimeAttackTotalBallSinked, false);
        }
        else
        {
            // In cash play Retry is disabled and blanked: its texture is removed and its label
            // emptied.
            RetryButton.setDisabled(true);
            RetryButton.GetComponent<GUITexture>().texture = null;
            RetryText.text = string.Empty;
        }
    }

    /// <summary>
    /// Like the Arcade view but the fourth row shows lives left; the basket delta goes to
    /// SuddenDeathTotalBallSinked on every pause, with no cash-play branch.
    /// </summary>
    private void CheckingSuddenDeathMode()
    {
        Area1Text.text = "CURRENT SCORE :";
        Area2Text.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Pause_CurrentCombos_Sudden_TimeMode");
        Area3Text.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Pause_ScoreMultiPlayer_Sudden_TimeMode");
        Area4Text.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Pause_LeftText_Sudden");

        Area1Value.text = maingamemanager.SuddenDeathScore.ToString();
        Area2Value.text = (maingamemanager.HighestCombos + "X").ToString();
        Area3Value.text = ("X" + maingamemanager.MultiplierValue).ToString();
        Area4Value.text = maingamemanager.Life.ToString();
        maingamemanager.SuddenDeathTotalBallSinked += maingamemanager.BasketSinked - maingamemanager.tempBasketSinked;
        maingamemanager.tempBasketSinked = maingamemanager.BasketSinked;
        gamesavemanager.UpdateIntDataInDevice("SuddenDeathTotalBallSinked", maingamemanager.SuddenDeathTotalBallSinked, false);
    }

    /// <summary>
    /// Shows the target score and a 1-based stage number (CheckPointIndex 0 shows 1); the basket
    /// delta goes to ChallengesTotalBallSinked.
    /// </summary>
    private void CheckingChallengeMode()
    {
        Area1Text.text = "CURRENT SCORE :";
        Area2Text.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Challenge_Pause_TargetScore");
        Area3Text.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Challenge_Pause_CurrentStage");
        Area4Text.text = SmartLocalization.LanguageManager.Instance.GetTextValue("TimeLeft_PauseMenu");

        Area1Value.text = maingamemanager.ChallengeModeScore.ToString();
        Area2Value.text = scoremanager.TargetScore.ToString();
        Area3Value.text = (scoremanager.CheckPointIndex + 1).ToString();
        Area4Value.text = timemanaging.countdown.ToString("f0");
        maingamemanager.ChallengesTotalBallSinked += maingamemanager.BasketSinked - maingamemanager.tempBasketSinked;
        maingamemanager.tempBasketSinked = maingamemanager.BasketSinked;
        gamesavemanager.UpdateIntDataInDevice("ChallengesTotalBallSinked", maingamemanager.ChallengesTotalBallSinked, false);
    }

    /// <summary>
    /// When checkRemoveAdds is true the header sits at y 0.86 and 0.865, otherwise at 0.94 and
    /// 0.945; the entry animation's _EndPos gets the same point, so the animation ends where the
    /// header is placed.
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
    /// Enables or disables every child GUIItemButton and sets androidBack to match; with no child
    /// buttons the loop never runs and androidBack keeps its value.
    /// </summary>
    public void CheckButton(bool status)
    {
        GUIItemButton[] item = transform.GetComponentsInChildren<GUIItemButton>();
        foreach (GUIItemButton temp in item)
        {
            if (status)
            {
                temp.enabled = true;
                androidBack = true;
            }
            else
            {
                temp.enabled = false;
                androidBack = false;
            }
        }
    }

    /// <summary>
    /// Acts on checkState: true restarts the current mode through the CountDown3 screen, false
    /// returns to the main menu. Both paths fire the game-over event.
    /// </summary>
    public void AreYouSurePop()
    {
        if (checkState)
        {
            soundmanager.ButtonClickSoundEvent();
            _screenManager.LoadScreen("CountDown3");
            maingamemanager.isFromStarting = true;
            EventManager.OnGameOverTrigger();
            ChangeEnvironmentColor.instance.SetNormal();
            // Retry counts and saves one more play for the mode; Arcade skips the count in cash
            // play.
            switch (maingamemanager.RunningMode)
            {
                case GameMode.Arcade:

                    if (!maingamemanager.IsCashPlay)
                    {
                        maingamemanager.TimeAttackTotalTimesPlayed++;
                        gamesavemanager.UpdateIntDataInDevice("TimeAttackTotalTimesPlayed", maingamemanager.TimeAttackTotalTimesPlayed, false);
                    }
                    break;
                case GameMode.SuddenDeath:
                    maingamemanager.SuddenDeathTotalTimesPlayed++;
                    gamesavemanager.UpdateIntDataInDevice("SuddenDeathTotalTimesPlayed", maingamemanager.SuddenDeathTotalTimesPlayed, false);
                    break;
                case GameMode.Challenges:
                    // Zeroing both counters makes the per-pause BasketSinked - tempBasketSinked
                    // delta start from zero for the new round.
                    maingamemanager.BasketSinked = 0;
                    maingamemanager.tempBasketSinked = 0;
                    maingamemanager.ChallengesTotalTimesPlayed++;
                    gamesavemanager.UpdateIntDataInDevice("ChallengesTotalTimesPlayed", maingamemanager.ChallengesTotalTimesPlayed, false);
                    // Checkpoint index 0 to 3 loads ChallengeModeDetails and resets the challenge
                    // values; 4 and above loads CheckPointScreen. Either load follows the
                    // CountDown3 load above.
                    if (scoremanager.CheckPointIndex < 4)
                    {
                        _screenManager.LoadScreen("ChallengeModeDetails");
                        scoremanager.ResetChallengeModeValues();
                    }
                    else
                    {
                        _screenManager.LoadScreen("CheckPointScreen");
                    }
                    maingamemanager.isFromStarting = true;
                    break;
            }
            startRecord = true;
        }
        else
        {
            soundmanager.ButtonClickSoundEvent();
            // Custom builds use the MainMenu(ForAndroid) screen, others MainMenu_1.
            if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
            {
                _screenManager.LoadScreen("MainMenu(ForAndroid)");
            }
            else
            {
                _screenManager.LoadScreen("MainMenu_1");
            }
                EventManager.OnGameOverTrigger();
            maingamemanager.SetEnvironmentPosition(false);
        }
    }

    void Update()
    {
        // Two seconds after the entry animation, isTrigger latches on and the pulse runs from then
        // on.
        if (Time.time - startTime > 2 && !isTrigger)
        {
            isTrigger = true;
        }
        if (isTrigger)
        {
            if (!isChange)
            {
                Vector3 temp = ResumeBUtton.transform.localScale;
                // MoveTowards moves at most 0.005 per frame along a straight line and returns the
                // target exactly at the end, so the Equals check fires. The scales are about 0.065
                // apart, so each swing takes 14 frames and its speed follows the frame rate.
                temp = Vector3.MoveTowards(temp, endScale, 0.005f);
                ResumeBUtton.transform.localScale = temp;
                if (temp.Equals(endScale))
                {
                    isChange = true;
                }
            }
            else
            {
                Vector3 temp = ResumeBUtton.transform.localScale;
                temp = Vector3.MoveTowards(temp, startScale, 0.005f);
                ResumeBUtton.transform.localScale = temp;
                if (temp.Equals(startScale))
                {
                    isChange = false;
                }
            }
        }

        // Escape resumes like the Resume button and clears androidBack, so one press acts only
        // once.
        if (Input.GetKeyDown(KeyCode.Escape) && androidBack)
        {

            soundmanager.ButtonClickSoundEvent();
            _screenManager.LoadScreen("GameplayScreen");
            EventManager.OnResumeTrigger();
            androidBack = false;
        }
    }
    public void OnApplicationPause(bool pause)
    {
    }
}
