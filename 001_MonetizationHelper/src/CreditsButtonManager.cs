/*
 * After a 0.3 second delay, sets the on state of a button under the "music" object from the saved
 * MUSIC preference, and the NEEDMusicPlayer flag picks which child button it is.
 */
using UnityEngine;
using System.Collections;

public class CreditsButtonManager : MonoBehaviour {
	
	#region Class members
	private MainScreenGUIItemsManager mainscreenguiscript;
	
	private float width;
	private float height;
	
	private Vector2 factor;
	private Vector2 factor2;
	
	private float resDiff;
	private float resMultiplier;
		
	public GUIStyle style;
	private int itemselected;
	#endregion
	
	#region Class methods

	// Use this for initialization
	IEnumerator Start () 
	{
		mainscreenguiscript = GameObject.Find("ScreenManager").GetComponent<MainScreenGUIItemsManager>();
		
		// Start runs as a coroutine, so this wait puts off the button lookup by 0.3 seconds
		// without blocking the frame.
		yield return new WaitForSeconds(0.3f);

		// setOn gets true when MUSIC is 0, which PlayerPrefs.GetInt also returns when the key was
		// never saved.
		if(MainGameManager.instance.NEEDMusicPlayer == false)
			GameObject.Find("music").transform.Find("MusicOff").GetComponent<GUIItemButton>().setOn(PlayerPrefs.GetInt("MUSIC") == 0);
		else
		 GameObject.Find("music").transform.Find("music_OptionP").GetComponent<GUIItemButton>().setOn(PlayerPrefs.GetInt("MUSIC") == 0);	
		
		this.itemselected = 0;
							
	}
	#endregion
	
	
}
