using UnityEngine;
using System.Collections;

public class Changetextcolor : MonoBehaviour {
	
	public Color[] colors;
	private GUIText thisobjecttext;
	
	public float timeinterval;
 	public float timegap;
	
	private int index = 1;
	
	// Use this for initialization
	void Start () {
		thisobjecttext = gameObject.GetComponent<GUIText>() as GUIText;
		timegap = timeinterval;
	}

	/// <summary>
	/// Each frame starts another coroutine, so many run at once, each acting after timeinterval+1
	/// seconds.
	/// </summary>
	void Update(){
		// changes the start color to the target color interpolating between them using variable timegap
		StartCoroutine(ChangeColor(timeinterval+1));
	}
	
	IEnumerator ChangeColor ( float time){
	
		yield return new WaitForSeconds( time );
		if(colors != null)
			thisobjecttext.color = Vector4.MoveTowards((Vector4)thisobjecttext.color, (Vector4)colors[ index ], timegap );
		yield return new WaitForSeconds( time );
		
		index ++ ;
		// index cycles 1, 2, 3, 0, so colors needs at least four entries.
		if(index > 3)
		{	
			index = 0;
			StartCoroutine(ChangeColor(timeinterval+1));
		}
	}
}
