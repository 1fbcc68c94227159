/*
 * Holds two inspector-assigned buttons for emptying and refilling fuel, and at Start caches the
 * MainGameManager found on the scene object named "Handlers".
 */
using UnityEngine;

public class GasFootButtonManager : MonoBehaviour {
	
	#region Class memebers
	private MainGameManager maingamemanager;
	
	private float width;
	private float height;
	
	private Vector2 factor;
	private Vector2 factor2;
	
	private float resDiff;
	private float resMultiplier;
		
	public GUIStyle style;
	
	//Added for animating fuel handling
	
	public GUIItemButton FilloutItemButton;
	public GUIItemButton RefillItemButton;
	#endregion
	
	#region Class methods

	// Use this for initialization
	void Start () 
	{
		// GameObject.Find returns null when no object has this name, and GetComponent on that null
		// would throw.
		this.maingamemanager = GameObject.Find("Handlers").GetComponent<MainGameManager>();
	}
	#endregion
	
}
