/// <summary>
/// Build flavour: Free shows ads, Premium hides the remove-ads offer, Custom is the Android "system" build with its own screens and prices.
/// </summary>
public enum eEXTERNAL_Build_Type
{
	Free,
	Premium,
	Custom
}
