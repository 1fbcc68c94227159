/// <summary>
/// Ways to earn a free award. The order matches FreeCoinsAwardManager.totalinternetsharingevents: Facebook 0, Twitter 1, video 2, Google+ 3.
/// </summary>
public enum TypesOfFreeAwards
{
	FacebookShare,
	TwitterShare,
	WatchAVideo,
	GooglePlusShare
}
