/// <summary>
/// How a ball went into the basket; ScoreManager scores each kind differently.
/// </summary>
public enum ScoreMode
{
	Normal,
	Direct,
	WallSide
}
