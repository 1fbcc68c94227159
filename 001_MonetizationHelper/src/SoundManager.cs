using UnityEngine;

/// <summary>
/// Singleton for ball and UI sounds. Every event plays nothing while SoundOn is false.
/// </summary>
public class SoundManager : MonoBehaviour {
	
	public AudioClip[] BallBounceSound;
	public AudioClip BallRingHitSound;
	public AudioClip[] BallGoalSound;
	
	public AudioClip[] CountDownsound;
	public AudioClip ButtonClickSound;
	public AudioClip PopupSound;
	
	public AudioClip CoinPurchaseSound;
	public AudioClip TimeorLifeOverSound;
	
	public GameObject source1 , source2;
	public bool SoundOn ;
	public Camera Maincamera;
	public Vector3 SoundPosition;
	public AudioSource audiosource;
		
	// Set singletone reference
	public static SoundManager instance = null;
	
	void Awake(){
		instance = this;
	}
	
	void  Start (){
		SoundPosition = Maincamera.transform.position;
	}
	
	// Play Sound for Ball Bouncing
	public void BallBounceSoundEvent(){
		
		// The upper bound is exclusive, so indx runs from 0 to Length-1.
		int indx = Random.Range(0,BallBounceSound.Length);
		
		if(SoundOn)
		{
			if(BallBounceSound != null)
			{
				// Bounce, ring hit and goal play at volumes 0.2, 0.3 and 0.5; the other clips play
				// at full volume.
				audiosource.PlayOneShot(BallBounceSound[indx],0.2f);
			}
		}
	}
	
	// Play Sound for glancing hit hit to the ring
	public void BallRingHitSoundEvent(){
		
		if(SoundOn)
		{
			if(BallRingHitSound != null)
			{
				audiosource.PlayOneShot(BallRingHitSound,0.3f);
			}
		}
	}

	// Play Sound for Ball got in Basket and got scored
	public void BallGoalSoundEvent(int index){	
		
		if(SoundOn)
		{
			if(BallGoalSound[index] != null)
			{
				audiosource.PlayOneShot(BallGoalSound[index],0.5f);
			}
		}
	}
	
	// Play Sound for CountDown for about 3 to 1
	public void CountDownSoundEvent(int index){
		
		if(SoundOn)
		{
			if(CountDownsound[index] != null)
			{
				audiosource.PlayOneShot(CountDownsound[index]);
			}
		}
	}
	
	// Play Sound for button Click
	public void ButtonClickSoundEvent(){
	
		if(SoundOn)
		{
			if(ButtonClickSound != null)
			{
				audiosource.PlayOneShot(ButtonClickSound);
			}
		}
	}
	
	// Play Sound for Coin Purchse in Game store 
	public void CoinPurchaseSoundEvent(){
		
		if(SoundOn)
		{
			if(CoinPurchaseSound != null)
			{
				audiosource.PlayOneShot(CoinPurchaseSound);
			}
		}
	}
	
	// Play Sound for popping Dialog box
	public void PopUpSoundEvent(){
		
		if(SoundOn)
		{
			if(PopupSound != null)
			{
				audiosource.PlayOneShot(PopupSound);
			}
		}
	}
	
	// Play Sound when Lifes or Timer reaches Zero and Game Over 
	public void TimeorLifeOverSoundEvent(){
		
		if(SoundOn)
		{
			if(TimeorLifeOverSound != null)
			{
				audiosource.PlayOneShot(TimeorLifeOverSound);
			}
		}
	}
		
}
