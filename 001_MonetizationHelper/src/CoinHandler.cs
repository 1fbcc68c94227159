/// <summary>
/// One in-app coin pack.
/// </summary>
[System.Serializable]
public class CoinHandler
{
	/// <summary>
	/// Coins the pack grants.
	/// </summary>
	public int PurchasedCoinCount;
}
