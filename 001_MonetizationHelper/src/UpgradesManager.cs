/// <summary>
/// One upgrade track (coins, time or life): its levels and how many of them are bought.
/// </summary>
[System.Serializable]
public class UpgradesManager
{
	/// <summary>
	/// Levels bought, 0 up to totalUpgrade.Length. Saved under "CoinUpgrades", "TimeUpgrades" or
	/// "LifeUpgrades".
	/// </summary>
	public int currentUpgrade;
	public UpgradeLevel[] totalUpgrade;
}
