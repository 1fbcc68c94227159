/*
 * Removes its own game object destroytime seconds after the component starts.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {
	
	public float destroytime;
	
	void  Start (){
	Destroy(gameObject,destroytime);
	}
}
