/*
 * ValidationButton makes the sibling GUIItemButton ignore clicks for the given seconds, using a
 * coroutine that clears _RespondsToClick, waits, then restores it.
 */
using UnityEngine;
using System.Collections;

public class ClickHandler : MonoBehaviour {

	private GUIItemButton Ibtn;

    void Start()
    {
    }

	public void ValidationButton(float time)
	{
		Ibtn = GetComponent<GUIItemButton>();
		StartCoroutine(this.Wait(time));
	}
	
	IEnumerator Wait (float time) 
	{
		Ibtn._RespondsToClick = false;
		yield return new WaitForSeconds (time);
		Ibtn._RespondsToClick = true;
	}
}
