/// <summary>
/// One level of an upgrade track.
/// </summary>
[System.Serializable]
public class UpgradeLevel
{
	/// <summary>
	/// Coins the level costs.
	/// </summary>
	public int UpgradeCost;
	/// <summary>
	/// Bonus shown to the player, e.g. "LV1 + 10% Coin".
	/// </summary>
	public int UpgradePercentage;
	/// <summary>
	/// Flat bonus: added to a round's coins, or taken off the price of more time or lives.
	/// </summary>
	public int CoinUpgrade;
}
