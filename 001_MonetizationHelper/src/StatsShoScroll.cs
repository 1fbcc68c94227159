/*
 * Fills a scrolling stats page with figures from MainGameManager for three modes: time attack,
 * sudden death and challenges. Start sets up the scroll, caches the manager and writes every value
 * once, so the figures stay as they were when the page opened unless AssignStatsData is called
 * again.
 */
using UnityEngine;

public class StatsShoScroll : ScrollAndPaging
{

    #region Public Members 
    public GUIText TimeAttackHighScoreValue;
    public GUIText TimeAttackTimesPlayedValue;
    public GUIText TimeAttackTotalBallSinkedValue;
    public GUIText TimeAttackHighestMultiplierValue;
    public GUIText TimeAttackHighestCombosValue;
    public GUIText TimeAttackLongestSessionValue;
    public GUIText TimeAttackTotalSessionValue;

    public GUIText SuddenDeathHighScoreValue;
    public GUIText SuddenDeathTimesPlayedValue;
    public GUIText SuddenDeathTotalBallSinkedValue;
    public GUIText SuddenDeathHighestMultiplierValue;
    public GUIText SuddenDeathHighestCombosValue;
    public GUIText SuddenDeathLongestSessionValue;
    public GUIText SuddenDeathTotalSessionValue;

    public GUIText ChallengesHigestCheckPointValue;
    public GUIText ChallengesTimesPlayedValue;
    public GUIText ChallengesTotalBallSinkedValue;
    public GUIText ChallengesLongestSessionValue;
    public GUIText ChallengesTotalSessionValue;
    #endregion
    /// <summary>
    /// Must be set before AssignStatsData runs, and Start sets it right before the first call.
    /// </summary>
    MainGameManager maingamemanager;

    #region Private Methods

    void Start()
    {
        InitScroll();
        maingamemanager = MainGameManager.instance;
        AssignStatsData();
    }
    #endregion

    #region Public Method
    public override void OnSelectedEvent(GUIItem item)
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
            return;
        if (_screenManager != null)
        {
        }

    }
    /// <summary>
    /// Counts are written with ToString. Multipliers and combos get an X suffix, so 4 shows as 4X.
    /// Session lengths are cast to int, which drops any fraction, and get " Sec", so 95.8 shows as
    /// 95 Sec.
    /// </summary>
    public void AssignStatsData()
    {
        TimeAttackHighScoreValue.text = maingamemanager.TimeAttackHighScore.ToString();
        TimeAttackTimesPlayedValue.text = maingamemanager.TimeAttackTotalTimesPlayed.ToString();
        TimeAttackTotalBallSinkedValue.text = maingamemanager.TimeAttackTotalBallSinked.ToString();
        TimeAttackHighestMultiplierValue.text = maingamemanager.TimeAttackHigestMultiplier + "X";
        TimeAttackHighestCombosValue.text = maingamemanager.TimeAttackHigestCombos + "X";
        TimeAttackLongestSessionValue.text = ((int)maingamemanager.TimeAttackLongestSession) + " Sec";
        TimeAttackTotalSessionValue.text = ((int)maingamemanager.TimeAttackTotalSession) + " Sec";

        SuddenDeathHighScoreValue.text = maingamemanager.SuddenDeathHighScore.ToString();
        SuddenDeathTimesPlayedValue.text = maingamemanager.SuddenDeathTotalTimesPlayed.ToString();
        SuddenDeathTotalBallSinkedValue.text = maingamemanager.SuddenDeathTotalBallSinked.ToString();
        SuddenDeathHighestMultiplierValue.text = maingamemanager.SuddenDeathHigestMultiplier + "X";
        SuddenDeathHighestCombosValue.text = maingamemanager.SuddenDeathHigestCombos + "X";
        SuddenDeathLongestSessionValue.text = ((int)maingamemanager.SuddenDeathLongestSession) + " Sec";
        SuddenDeathTotalSessionValue.text = ((int)maingamemanager.SuddenDeathTotalSession) + " Sec";

        // Challenges have no high score, multiplier or combo rows; their best result is shown as
        // the highest checkpoint.
        ChallengesTimesPlayedValue.text = maingamemanager.ChallengesTotalTimesPlayed.ToString();
        ChallengesTotalBallSinkedValue.text = maingamemanager.ChallengesTotalBallSinked.ToString();
        ChallengesLongestSessionValue.text = ((int)maingamemanager.ChallengesLongestSession) + " Sec";
        ChallengesTotalSessionValue.text = ((int)maingamemanager.ChallengesTotalSession) + " Sec";
        ChallengesHigestCheckPointValue.text = maingamemanager.HighestCheckPoint.ToString();
    }

    #endregion
}
