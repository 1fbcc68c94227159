using UnityEngine;

/// <summary>
/// The in-play HUD texts. MainGameManager writes them every frame while a round runs; between
/// rounds SetObjectValues puts them back to a round's opening values.
/// </summary>
public class HUDManager : MonoBehaviour
{
	/// <summary>
	/// Seconds left, or lives left in SuddenDeath, or the amount just granted.
	/// </summary>
	public TextMesh TimerCount;
	public TextMesh ScoreCount;
	/// <summary>
	/// The multiplier ("X2"), or the target score in Challenges.
	/// </summary>
	public TextMesh CenterValue;
	/// <summary>
	/// The stage label in Challenges.
	/// </summary>
	public TextMesh CenterText1;

	/// <summary>
	/// Clears the timer, and the score and multiplier in Arcade and SuddenDeath. Challenges keep
	/// their score and target across rounds, so those are shown as they are.
	/// </summary>
	public void SetObjectValues()
	{
		MainGameManager aMainGameManager = MainGameManager.instance;
		TimerCount.text = "0";
		if (aMainGameManager.RunningMode == GameMode.Challenges)
		{
			ScoreCount.text = aMainGameManager.ChallengeModeScore.ToString();
			CenterValue.text = ScoreManager.instance.TargetScore.ToString();
		}
		else
		{
			ScoreCount.text = "0";
			CenterValue.text = "X1";
		}
	}
}
