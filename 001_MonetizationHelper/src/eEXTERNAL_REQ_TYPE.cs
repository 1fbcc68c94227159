/// <summary>
/// Requests sent to the native layer through ExternalInterfaceHandler.SendRequest; the member name is the request.
/// </summary>
public enum eEXTERNAL_REQ_TYPE
{
	InitExternalSDK,
	Initialize,
	ApplicationQuit,
	Show_Banner_Top_Ads,
	Hide_Banner_Ads,
	Show_FullScreen_Ads,
	Show_Video_Ads,
	GoogleAnalyticsScreen,
	GoogleAnalyticsEvent,
	Send_Flurry,
	Send_Score,
	Show_Score,
	Send_Achievement,
	Show_Achievement,
	InAppConsumable,
	InAppNonConsumable,
	GetInAppData,
	StopLoadingScreen,
	RateApplication,
	MoreGames,
	FacebookShare,
	TwitterShare,
	GooglePlusShare
}
