/// <summary>
/// The languages the game can show.
/// </summary>
public enum LanGuage
{
	English,
	Spanish,
	German,
	French,
	Italian,
	Persian
}
