/*
 * Plays ball-falling and ball-bounce clips through one AudioSource, but only while SoundOn is set.
 * Bounce clips are picked at random, and CheckBounceEffect turns the bounce count into a falling
 * volume.
 */
using UnityEngine;

public class SecondSoundManager : MonoBehaviour {
	
	public AudioClip BallFallingSound;
	public AudioClip[] BallBounceSound;
	public Camera Maincamera;
	
	public Vector3 SoundPosition;	
	public float bouncevloume;	
	public bool SoundOn = true;	
	public int counter;
	public AudioSource audiosource;
	// Set singleton reference
	public static SecondSoundManager instance = null;

	
	void Awake(){
		instance = this;
	}
	
	void  Start (){
		SoundPosition = Maincamera.transform.position;
	}
	// Play Sound for Ball Falling downwards
	public void BallFallingSoundEvent(){
		if(SoundOn)
		{
			if(BallFallingSound != null)
			{
				audiosource.PlayOneShot(BallFallingSound,0.8f);
			}
		}
	}
	// Play Sound for Ball Bouncing
	public void BallBounceSoundEvent(){
		
		// The int overload of Random.Range excludes its upper bound, so for a non-empty array indx
		// is always a valid index.
		int indx = Random.Range(0,BallBounceSound.Length);
		
		if(SoundOn)
		{
			if(BallBounceSound != null)
			{
				audiosource.PlayOneShot(BallBounceSound[indx],bouncevloume);
			}
		}
	}
	
	/// <summary>
	/// Counts 1 to 4 map to volumes 0.5 down to 0.2 in steps of 0.1; any other count plays nothing.
	/// </summary>
	public void CheckBounceEffect(){
		if(counter == 1){
			bouncevloume = 0.5f;
		BallBounceSoundEvent();
		}else if(counter == 2){
			bouncevloume =  0.4f;
		BallBounceSoundEvent();
		}else if(counter == 3){
			bouncevloume =  0.3f;
		BallBounceSoundEvent();
		}else if(counter == 4){
			bouncevloume =  0.2f;
		BallBounceSoundEvent();
		}
		
	}
	
	
}
