/*
 * Runs the mode-selection screen. Start frees unused assets, sets two store flags in
 * MainGameManager, shows the chosen ball and environment textures and enlarges fonts for Persian.
 * Once Settled, OnSelectedEvent plays a click and acts on the item's name. Play starts the running
 * mode, counts and saves the play, logs analytics and clears the store flags. The ball and
 * environment buttons open the store screen for the build type after recording this screen and the
 * list to show. Back and Escape go to the main menu, and Update pulses the Play button's scale.
 */
using System;
using UnityEngine;

public class SelectionScreenGUIItemsManager : GUIItemsManager
{
    public static SelectionScreenGUIItemsManager instance;
    public GUITexture SelectedBallTexutre, SelectedEnvironmentTexutre;
    public GameObject PlayText, BackText;
    public GameObject PlayButton;
    /// <summary>
    /// Set when the entry animation finishes; Update waits two seconds from it before the Play
    /// button pulse starts.
    /// </summary>
    float startTime;
    bool isChange;
    bool isTrigger;
    private MainGameManager maingamemanager;
    private BallandEnvironmentManager ballandenvironmentmanager;
    private GameSaveManager gamesavemanager;
    /// <summary>
    /// Pulse bounds for the Play button's local scale, the same values the pause screen uses for
    /// its resume button.
    /// </summary>
    Vector3 startScale = new Vector3(0.6355685f, 0.09008746f, 1f);
    Vector3 endScale = new Vector3(0.7f, 0.1f, 1f);
    /// <summary>
    /// Escape shortcut gate: set after the entry animation, cleared after one Escape.
    /// </summary>
    bool androidBack;
    bool startRecord;
    [SerializeField]
    private GUIText BallText;
    [SerializeField]
    private GUIText EnvironmentText;
    [SerializeField]
    private GUIText HeadingText;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Init();
        maingamemanager = MainGameManager.instance;
        ballandenvironmentmanager = BallandEnvironmentManager.instance;
        gamesavemanager = GameSaveManager.instance;
        // Releases unreferenced assets and runs a managed garbage collection each time the screen
        // starts.
        Resources.UnloadUnusedAssets();
        GC.Collect();
        // Both flags stay true while this screen is up and are cleared when Play is pressed.
        maingamemanager.CheckPlayfromSelectionStore = true;
        maingamemanager.checkStorefromDifferentPage = true;
        ballandenvironmentmanager.SetSelectedBallInSelectionScreen(SelectedBallTexutre);
        ballandenvironmentmanager.SetSelectedEnvironmentInSelectionScreen(SelectedEnvironmentTexutre);
        if (MainGameManager.instance.eLanguage == LanGuage.Persian)
        {
            BackText.GetComponent<GUIText>().fontSize = 100;
            PlayText.GetComponent<GUIText>().fontSize = 110;
            BallText.fontSize = 75;
            EnvironmentText.fontSize = 75;
            HeadingText.fontSize = 100;
        }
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
            // The click sound plays for any selected item once Settled, including names no branch
            // matches.
            SoundManager.instance.ButtonClickSoundEvent();
            if (item.name == "PlayBG")
            {
                switch (maingamemanager.RunningMode)
                {
                    case GameMode.Arcade:
                        _screenManager.LoadScreen("CountDown3");
                        maingamemanager.isFromStarting = true;
                        // Cash play in Arcade still loads CountDown3 but skips the play count, the
                        // start time and the Flurry event.
                        if(!maingamemanager.IsCashPlay)
                        {
                            maingamemanager.TimeAttackTotalTimesPlayed++;
                            gamesavemanager.UpdateIntDataInDevice("TimeAttackTotalTimesPlayed", maingamemanager.TimeAttackTotalTimesPlayed, false);
                            maingamemanager.totalgamestarttime = Time.time;
                            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "PlayTimeAttack");
                        }
                        break;
                    case GameMode.SuddenDeath:
                        _screenManager.LoadScreen("CountDown3");
                        maingamemanager.isFromStarting = true;
                            maingamemanager.SuddenDeathTotalTimesPlayed++;
                            gamesavemanager.UpdateIntDataInDevice("SuddenDeathTotalTimesPlayed", maingamemanager.SuddenDeathTotalTimesPlayed, false);
                            maingamemanager.totalgamestarttime = Time.time;
                            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "PlaySuddenDeath");
                        break;
                    case GameMode.Challenges:
                        // Checkpoint index 0 to 3 opens ChallengeModeDetails and counts a play;
                        // from 4 up CheckPointScreen opens and no play is counted.
                        if (ScoreManager.instance.CheckPointIndex < 4)
                        {
                                _screenManager.LoadScreen("ChallengeModeDetails");
                            maingamemanager.ChallengesTotalTimesPlayed++;
                            gamesavemanager.UpdateIntDataInDevice("ChallengesTotalTimesPlayed", maingamemanager.ChallengesTotalTimesPlayed, false);

                        }
                        else
                        {
                            _screenManager.LoadScreen("CheckPointScreen");
                        }
                        // Resetting both counters before a challenge run makes the first pause's
                        // delta equal the baskets sunk in this run.
                        maingamemanager.BasketSinked = 0;
                        maingamemanager.tempBasketSinked = 0;
                        MainGameManager.instance.CheckHelpScreenOneTime = true;
                        maingamemanager.totalgamestarttime = Time.time;
                        maingamemanager.isFromStarting = true;
                        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "PlayChallenges");
                        break;
                }

                startRecord = true;

                // CurrentGameMode is a string separate from RunningMode. A mode string X logs
                // "Mode_X_PlayStart", while "Challenge" logs the 1-based stage, e.g. index 2 gives
                // "Challenge_PlayStart_Stage<3>".
                if (MainGameManager.instance.CurrentGameMode != "Challenge")
                {
                    ExternalInterfaceHandler.Instance.SendRequest(
                    eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,
                    "Mode_" + MainGameManager.instance.CurrentGameMode + "_PlayStart");

                }
                else
                {
                    ExternalInterfaceHandler.Instance.SendRequest(
                  eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,
                  MainGameManager.instance.CurrentGameMode + "_PlayStart_Stage<" + (ScoreManager.instance.CheckPointIndex + 1) + ">");
                }
                maingamemanager.CheckPlayfromSelectionStore = false;
                maingamemanager.checkStorefromDifferentPage = false;
            }

            else if (item.name == "SelectEnvironment")
            {
                // Custom builds open "ShopScreen", others "ShopScreen_1". This screen is recorded
                // in Screenbeforestore and the environment list in currentselectionIteminStore.
                if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
                {
                    _screenManager.LoadScreen("ShopScreen");
                }
                else
                {
                    _screenManager.LoadScreen("ShopScreen_1");
                }
                maingamemanager.Screenbeforestore = "SelectionScreen";
                maingamemanager.currentselectionIteminStore = "EnvionmentSelectionScreen";
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "EnvSelection");

                ExternalInterfaceHandler.Instance.SendRequest(
                eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,
                "CustomSelection_Environment");
            }
            else if (item.name == "SelectBall")
            {
                // Same flow as SelectEnvironment, but it records the ball list.
                if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
                {
                    _screenManager.LoadScreen("ShopScreen");
                }
                else
                {
                    _screenManager.LoadScreen("ShopScreen_1");
                }
                maingamemanager.Screenbeforestore = "SelectionScreen";
                maingamemanager.currentselectionIteminStore = "BallSelectionScreen";
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "BallSelection");

                ExternalInterfaceHandler.Instance.SendRequest(
                eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,
                "CustomSelection_Ball");
            }
            else if (item.name == "BackBG")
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
    }

    public override void OnEntryAnimationCompleted()
    {
        startTime = Time.time;
        androidBack = true;
    }

    void Update()
    {
        // The same pulse as the pause screen, driven by the same two-second latch and
        // 0.005-per-frame step.
        if (Time.time - startTime > 2 && !isTrigger)
        {
            isTrigger = true;
        }

        if (isTrigger)
        {
            if (!isChange)
            {
                Vector3 temp = PlayButton.transform.localScale;
                temp = Vector3.MoveTowards(temp, endScale, 0.005f);
                PlayButton.transform.localScale = temp;
                if (temp.Equals(endScale))
                {
                    isChange = true;
                }
            }
            else
            {
                Vector3 temp = PlayButton.transform.localScale;
                temp = Vector3.MoveTowards(temp, startScale, 0.005f);
                PlayButton.transform.localScale = temp;
                if (temp.Equals(startScale))
                {
                    isChange = false;
                }
            }
        }

        // Escape loads the main menu screen for the build type once, then clears the gate.
        if (Input.GetKeyDown(KeyCode.Escape) && androidBack)
        {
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
