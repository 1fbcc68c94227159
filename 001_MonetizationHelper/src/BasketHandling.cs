using UnityEngine;

/// <summary>
/// Moves the basket sideways at currentspeed and puts it back at its start x on game start and game
/// over.
/// </summary>
public class BasketHandling : MonoBehaviour {
	
	private bool gootherdirection;
	public float startposition;
	
	// These varaibles are used for the checkpoint calc( to move the basket faster)
	public int[] Scorevalues;
	public float[] speedtomove;
	public float currentspeed;
	
	// Set singletone reference
	public static BasketHandling instance = null;
	
	void Awake(){
		instance = this;
		
		EventManager.OnGameStart += OnGameStart;
		EventManager.OnGameOver += OnGameOver;
	}
	
	void OnDestroy(){
		EventManager.OnGameStart -= OnGameStart;
		EventManager.OnGameOver -= OnGameOver;
		EventManager.OnPause -= OnPause;
		EventManager.OnResume -= OnResume;
	}
	
	void Start () {
		
		// startposition is a local x, while the turn bounds in MoveBasket are world x.
		startposition = transform.localPosition.x;
	}
	
	// Moves the Basket to the right and the Left
	public void MoveBasket(float speed){
		// The direction flips only after a bound is crossed, so the basket can pass ±0.38 by up to
		// one frame's move.
		if(gootherdirection){
			transform.Translate(-Vector3.right * Time.deltaTime * speed, Space.World);
		}else{
			transform.Translate(Vector3.right * Time.deltaTime * speed, Space.World);
		}
		
		if(transform.position.x > 0.38f ){
			gootherdirection = true;
		}else if(transform.position.x < -0.38f){
			gootherdirection = false;
		}
	}
	
	void OnGameStart()
	{	
		EventManager.OnPause += OnPause;
		EventManager.OnResume += OnResume;
		Vector3 thisrigidbodypos =  transform.localPosition;
		thisrigidbodypos.x = startposition;
		transform.localPosition = thisrigidbodypos;
		
		// With speed 0 the basket stays still until a combo sets basketspeed.
		currentspeed = 0f;
	}
	
	// Event triggered when game is PAUSED
	void OnPause()
	{	
		enabled = false;
	}
	
	// Event triggered when game is RESUMED
	void OnResume()
	{
		enabled = true;
	}
	
	//	Event triggered when game is OVER
	void OnGameOver(){
		
		Vector3 thisrigidbodypos =  transform.localPosition;			
		thisrigidbodypos.x = startposition;
		transform.localPosition = thisrigidbodypos;
		
		currentspeed = 0f;
	}
	
	// Call This when need to reset the Bakset position the the default.
	public void ResetBasket(){
		Vector3 thisrigidbodypos =  transform.localPosition;
		thisrigidbodypos.x = startposition;
		transform.localPosition = thisrigidbodypos;
		
		currentspeed = 0f;
		// Only ResetBasket restores the scale; OnGameOver leaves it as it is.
		transform.localScale = new Vector3(1.5f,1.5f,1.3f);
	}
}
