/// <summary>
/// Whether a full-screen ad may show when the app comes back from the background (on in menus, off in play).
/// </summary>
public enum eEXTERNAL_BackGround_FullAds
{
	Activate,
	Deactivate
}
