/*
 * Runs the round countdown for Arcade and Challenges modes. Start reads the mode from
 * MainGameManager and picks the starting count: 60 seconds in Arcade, the saved Timeindex in
 * Challenges. Each Update subtracts the time elapsed since timer and, by band, drives the side-bar
 * blink colour and speed through ChangeEnvironmentColor, and in Arcade the ring size too. Pause
 * and resume shift timer so paused time isn't counted, and when the count drops below zero the
 * round ends and the component disables itself.
 */
using UnityEngine;

public class TimeManaging : MonoBehaviour {
	
	private MainGameManager maingamemanager;
	private InputManagers inputmanagers;
	private ScoreManager scoremanager;
	

	public float countdown, timer, count, countdowntime, elaspsedtime;
	
	private ChangeEnvironmentColor changeenvcolor;
	
	private bool checkparticle = true;
	
	// Set singleton reference
	public static TimeManaging instance = null;
			
	void  Awake (){
	
		instance = this;
		
		EventManager.OnPause += OnPause;
		EventManager.OnResume += OnResume;	
		EventManager.OnGameOver += OnGameOver;
	}

	void  Start (){	
		
		maingamemanager = MainGameManager.instance;
		inputmanagers = GameObject.Find ("InputHandler").GetComponent<InputManagers>();
		scoremanager = ScoreManager.instance;
		changeenvcolor = ChangeEnvironmentColor.instance;
		
		EventManager.ActiveObjectList.Add( gameObject );
		
		timer = Time.time;
		
		switch(maingamemanager.RunningMode){
		case GameMode.Arcade:		
			count = 60f;			
			scoremanager.BasketRing.transform.localScale = new Vector3(1.5f,1.5f,1.3f); 			
			break;
		case GameMode.Challenges:
			// CheckPoint runs before GetChallengeValues, so it compares the checkpoint values
			// ScoreManager already held, not the freshly loaded ones.
			scoremanager.CheckPoint();
			scoremanager.GetChallengeValues();
			count  = scoremanager.Timeindex;
			break;
		}
		
	}
	
	void Update(){

		switch(maingamemanager.RunningMode){			
			case GameMode.Arcade:			
				// Elapsed time is measured from timer, which OnResume moves forward by each paused
				// span. For example, with count 60, a start at 5 s and the time now 20 s,
				// countdown is 45, inside the first band.
				countdowntime = Time.time  - timer;
				countdown = count - countdowntime;
			
				// A countdown of exactly 10 or 0, or of 60 and above, matches no band, so that
				// frame changes nothing.
				if(countdown < 60 && countdown >= 30)
				{
					changeenvcolor.enabled = true;
					changeenvcolor.BLinkSideBarColor(changeenvcolor.bluevalue,Color.white);
					changeenvcolor.duration = 0.25f;
					scoremanager.BasketRing.transform.localScale = new Vector3(1.5f,1.5f,1.3f);
				}
				else if(countdown < 30 && countdown > 10 )
				{
					changeenvcolor.BLinkSideBarColor(changeenvcolor.yellowvalue,Color.yellow);
					changeenvcolor.duration = 0.15f;
					scoremanager.BasketRing.transform.localScale = new Vector3(1.4f,1.4f,1.3f);;
				}
				else if(countdown < 10 && countdown >  0)
				{	
					// checkparticle makes the 10-second notice fire once per round; it is set back
					// to true when the round ends.
					if(checkparticle)
					{	
						maingamemanager.timeorlifeleft = "10 Sec Left";
						ParticleManager.instance.TimeorLifeLeft();
						checkparticle = false;
					}
					changeenvcolor.BLinkSideBarColor(changeenvcolor.redvalue,Color.red);
					scoremanager.BasketRing.transform.localScale = new Vector3(1.3f,1.3f,1.3f);
					changeenvcolor.duration = 0.05f;
				}
				else if(countdown < 0)
				{
			
					// When time runs out, input stops and the timer is paused through
					// CheckWhileGameOver. Every generated ball is given gravity and made
					// non-kinematic so it falls, and disabling the component stops further
					// countdown checks.
					maingamemanager.isTriger = true;
					maingamemanager.startTime = Time.time;
					inputmanagers.enabled = false;
					CheckWhileGameOver(true);	
					changeenvcolor.SetRed();				
					maingamemanager.ResetTextValue();
				
					foreach(GameObject ga in maingamemanager.GeneratedBalls)
					{
						ga.GetComponent<Rigidbody>().useGravity = true;
						ga.GetComponent<Rigidbody>().isKinematic = false;
					}
					checkparticle = true;
					enabled = false;	
				}
					
			break;
			
			case GameMode.Challenges:
				countdowntime = Time.time  - timer;
				countdown= count - countdowntime;
			
			if(countdown < 60 && countdown >= 30)
				{
					changeenvcolor.enabled = true;
					changeenvcolor.BLinkSideBarColor(changeenvcolor.bluevalue,Color.white);
					changeenvcolor.duration = 0.25f;
				}
				else if(countdown < 30 && countdown > 10 )
				{
					changeenvcolor.BLinkSideBarColor(changeenvcolor.yellowvalue,Color.yellow);
					changeenvcolor.duration = 0.15f;
				}
				else if(countdown < 10 && countdown >  0)
				{	
					changeenvcolor.BLinkSideBarColor(changeenvcolor.redvalue,Color.red);
					changeenvcolor.duration = 0.05f;
				}
				else if(countdown < 0)
				{
			
					maingamemanager.isTriger = true;
					maingamemanager.startTime = Time.time;
					inputmanagers.enabled = false;			
					// Challenges mode instead resets the basket to the first entry of speedtomove,
					// and it neither pauses the timer nor calls SetRed.
					BasketHandling.instance.currentspeed = BasketHandling.instance.speedtomove[0];
				
					foreach(GameObject ga in maingamemanager.GeneratedBalls)
					{
						ga.GetComponent<Rigidbody>().useGravity = true;
						ga.GetComponent<Rigidbody>().isKinematic = false;
					}
					checkparticle = true;
					enabled = false;	
				}
					
			break;
		}
	}
	
	void OnPause()
	{	
		elaspsedtime = Time.time;
		enabled = false;
	}

	// Event triggered when game is resumed
	void OnResume()
	{
		// The pause length is added to timer: pausing at 20 s and resuming at 25 s moves timer 5 s
		// later, so the countdown continues where it stopped.
		elaspsedtime = Time.time - elaspsedtime;
		timer = timer + elaspsedtime;
		enabled = true;
	}
	
	// Event triggered when game is OVER
	void OnGameOver()
	{
		// Destroy takes effect at the end of the frame, so the unsubscriptions below still run.
		Destroy(gameObject);
		
		EventManager.OnPause -= OnPause;
		EventManager.OnResume -= OnResume;
		EventManager.OnGameOver -= OnGameOver;
	}
	
	// Call this if Life is Lost to the Player
	public void CheckWhileGameOver(bool isTrue){
	
		// True pauses the countdown and false resumes it, reusing the event handlers directly.
		if(isTrue){
			OnPause();
		}else{
			OnResume();
		}
	}
}
