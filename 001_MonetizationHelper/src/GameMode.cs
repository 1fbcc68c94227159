/// <summary>
/// The three ways to play. Arcade is the time attack mode ("TimeAttack" in the UI and analytics).
/// </summary>
public enum GameMode
{
	Arcade,
	SuddenDeath,
	Challenges
}
