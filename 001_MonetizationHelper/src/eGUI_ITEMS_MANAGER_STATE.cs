/// <summary>
/// Where a screen is in its life: its items slide in (Entering), it takes input (Settled), or its
/// items slide out before it is destroyed (Exiting).
/// </summary>
public enum eGUI_ITEMS_MANAGER_STATE
{
	Entering,
	Settled,
	Exiting
}
