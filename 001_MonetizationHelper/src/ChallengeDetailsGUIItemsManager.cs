/*
 * Shows the stage and target score before a challenge-mode round and starts the countdown when the
 * panel is tapped. Start compares the last challenge score with the current target. On a pass it
 * advances the checkpoint, recomputes the target and time, saves, and raises the game-over event
 * before showing the new stage. Otherwise it hides the "stage cleared" text and shows the current
 * stage. Stage numbers are shown one-based, so a CheckPointIndex of 0 reads as stage 1.
 */
using UnityEngine;

public class ChallengeDetailsGUIItemsManager : GUIItemsManager
{
    public GUIText StageCleared;

    public GUIText StageText;

    public GUIText TargetValueText;

    public GUIText TapToStartText;

    public GUIText TargetText;

    private ScoreManager scoremanager;

    private void Start()
    {
        this.Init();
        this.scoremanager = ScoreManager.instance;
        // The score counts as a pass when it equals the target. The index is incremented before
        // CalculateTargetScore and CalculateTime, so the target written below is the one read
        // after the increment. For example, index 2 becomes 3 and the text reads stage 4.
        if (MainGameManager.instance.ChallengeModeScore >= this.scoremanager.TargetScore)
        {
            this.scoremanager.CheckPointIndex++;
            this.scoremanager.CalculateTargetScore();
            this.scoremanager.CalculateTime();
            GameSaveManager.instance.SetChallengeModeData();
            EventManager.OnGameOverTrigger();
            this.StageText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Stage_ChallenegeMode") + " " + (this.scoremanager.CheckPointIndex + 1).ToString();
            this.TargetValueText.text = this.scoremanager.TargetScore.ToString();
        }
        else
        {
            // When the target was not reached, the index is left as it is and the same stage and
            // target are shown again.
            this.StageCleared.gameObject.SetActive(false);
            this.StageText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Stage_ChallenegeMode") + " " + (this.scoremanager.CheckPointIndex + 1).ToString();
            this.TargetValueText.text = this.scoremanager.TargetScore.ToString();
        }
        // Per-language font sizes replace the layout's defaults: Persian enlarges three texts and
        // French shrinks only the tap prompt.
        if (MainGameManager.instance.eLanguage == LanGuage.Persian)
        {
            this.TapToStartText.fontSize = 80;
            this.StageText.fontSize = 100;
            this.TargetText.fontSize = 110;
        }
        if (MainGameManager.instance.eLanguage == LanGuage.French)
        {
            this.TapToStartText.fontSize = 55;
        }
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
                // Both branches load the same countdown screen. CheckHelpScreenOneTime is only
                // cleared the first time through, and nothing else changes.
                if (item.name == "ChallengeDetailBG")
                {
                    if (MainGameManager.instance.CheckHelpScreenOneTime)
                    {
                        this._screenManager.LoadScreen("CountDown3");
                        MainGameManager.instance.CheckHelpScreenOneTime = false;
                    }
                    else
                    {
                        this._screenManager.LoadScreen("CountDown3");
                    }
                }
            }
        }
    }

    public void OnApplicationPause(bool pause)
    {
    }
}
