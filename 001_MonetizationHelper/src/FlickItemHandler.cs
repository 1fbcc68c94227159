/*
 * Controls one spawned basketball from its drop to scoring. Start adds the ball to the game
 * manager's ball lists and the event manager's active list. Update lets it fall under gravity
 * until it drops below PositionForFlick. Collisions choose the shot's scoreMode (wall, backboard
 * or direct) and reset the per-shot flags on the ground. Trigger hits on the score object or the
 * court award points, shake the camera and, depending on the game mode, reset combos or take
 * lives. Pause saves the velocity and resume restores it.
 */
using UnityEngine;

public class FlickItemHandler : MonoBehaviour
{
    /// <summary>
    /// Phase of the ball: Update moves it from Coming to Ready, and Flicked does nothing here.
    /// </summary>
    public States states;
    public Vector3 PositionForFlick;
    Vector3 currentvelocity;
    public Transform baskethoop;
    TrailRenderer trailRenderer;
    public bool wallside, backboard, checklife;
    /// <summary>
    /// OnGameStart sets this flag; until then, ground bounces are not counted for the bounce sound.
    /// </summary>
    bool startbounce;
    /// <summary>
    /// CheckScore makes a shot score only once: a score clears it, and touching the ground or court
    /// sets it again. checkhittimes makes the next ground hit add the ball back to
    /// CurrentBallsInGamePlay one time.
    /// </summary>
    public bool CheckScore = true, checkhittimes;

    /// <summary>
    /// Each Awake overwrites this, so when several balls exist it points at the newest one.
    /// </summary>
    public static FlickItemHandler instance = null;

    MainGameManager maingamemanager;
    ScoreManager scoremanager;
    ParticleManager particlemanager;
    InputManagers inputmanagers;

	void Awake () {
        instance = this;
	}
	
	void Start ()
    {
        // Each ball subscribes on its own, and OnGameOver removes the subscriptions.
        EventManager.OnGameStart += OnGameStart;
        EventManager.OnGameOver += OnGameOver;

        maingamemanager = MainGameManager.instance;
        scoremanager = ScoreManager.instance;
        // These are found by object name, so objects named GameManager and InputHandler must exist
        // when the ball starts.
        particlemanager = GameObject.Find("GameManager").GetComponent<ParticleManager>();
        inputmanagers = GameObject.Find("InputHandler").GetComponent<InputManagers>();
        FindObject();
     }

    void FindObject()
    {
        // The ball is added to three lists. The shared scoreMode is reset to Direct, so a new ball
        // counts as a direct shot until a collision changes the mode.
        maingamemanager.GeneratedBalls.Add(this.gameObject);
        maingamemanager.CurrentBallsInGamePlay.Add(this.gameObject);
        EventManager.ActiveObjectList.Add(this.gameObject);
        baskethoop = GameObject.Find("Target").transform;
        trailRenderer = this.gameObject.GetComponent<TrailRenderer>();
        scoremanager.scoreMode = ScoreMode.Direct;
    }

    /// <summary>
    /// Lets the ring sound play once per shot; a ground contact sets it again.
    /// </summary>
    bool ringhit = true;

	// Update is called once per frame
	void Update ()
    {
        switch (states)
        {
            case States.Coming:
                // While falling into position the ball has gravity and a visible trail; once it is
                // below PositionForFlick.y it becomes Ready and the trail turns off.
                GetComponent<Rigidbody>().useGravity = true;
                trailRenderer.enabled = true;
                if (this.transform.position.y < PositionForFlick.y)
                {
                    states = States.Ready;
                }
                break;

            case States.Ready:
                trailRenderer.enabled = false;
                break;

            case States.Flicked:
                break;
        }  
	}

    void OnCollisionEnter(Collision other)
    {
        // A wall hit counts only while wallside is set. It pushes the ball with force 30 along (0,
        // 0.1, hoop z minus 0.1) normalised and marks the shot WallSide. It then clears both
        // wallside and backboard so later contacts cannot change the mode.
        if (other.collider.tag == "WallSide" && wallside)
        {
            GetComponent<Rigidbody>().AddForce(new Vector3(0f, 0.1f, baskethoop.position.z - 0.1f).normalized * 30f);
            scoremanager.scoreMode = ScoreMode.WallSide;
            SoundManager.instance.BallBounceSoundEvent();
            backboard = false;
            wallside = false;
        }
        else if(other.collider.tag == "Back" && wallside)
        {
            scoremanager.scoreMode = ScoreMode.WallSide;
            SoundManager.instance.BallBounceSoundEvent();
            backboard = false;
            wallside = false;
        }

        else if (other.collider.tag == "GroundPart")
        {
            // A ground contact plays the hit effect at the first contact point and, once the game
            // has started, counts a bounce for the second sound manager.
            ContactPoint hitPoint = other.contacts[0];
            particlemanager.BackBoardHit(hitPoint.point, other.collider.transform.rotation);
            if (startbounce)
            {
                SecondSoundManager.instance.counter++;
                SecondSoundManager.instance.CheckBounceEffect(); 
            }
            
            // Resets the per-shot flags and moves the ball to the NonSelectedBall layer.
            ringhit = true;
            CheckScore = true;
            gameObject.layer = LayerMask.NameToLayer("NonSelectedBall");
            if (checkhittimes)
            {
                maingamemanager.CurrentBallsInGamePlay.Add(this.gameObject);
                checkhittimes = false;
            }
        }
        else if (other.collider.tag == "BackBoard")
        {
            ContactPoint hitPoint = other.contacts[0];
            particlemanager.BackBoardHit(hitPoint.point, other.collider.transform.rotation);
            SoundManager.instance.BallBounceSoundEvent();
            // A backboard hit marks the shot Normal only if an earlier wall hit has not already
            // cleared backboard.
            if (backboard)
            {
                scoremanager.scoreMode = ScoreMode.Normal;
                wallside = false;
                backboard = false;
            }
        }
        else if(other.collider.tag == "BasketRing" )
        {
            if (ringhit)
            {
                SoundManager.instance.BallRingHitSoundEvent();
                ringhit = false;
            }
        }
        else if(other.collider.tag == "Ball")
        {
            // When two balls touch, both stop dead.
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            other.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }

    /// <summary>
    /// A ScoreObject trigger scores only while CheckScore is true, and the Basketcourt trigger sets
    /// it again. A ball that passes through the hoop twice without landing therefore scores once.
    /// What a score or a landing does depends on RunningMode.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        switch (maingamemanager.RunningMode)
        {
            case GameMode.Arcade:
                if (other.GetComponent<Collider>().tag == "ScoreObject" && CheckScore == true)
                {
                    maingamemanager.BasketSinked++;
                    // Stores the score object's viewport position on particlemanager, where the
                    // effect calls read it.
                    particlemanager.GenerationPosition = Camera.main.WorldToViewportPoint(other.GetComponent<Collider>().transform.position);
                    scoremanager.CalculateMultiplierWithScore(scoremanager.scoreMode);
                    CameraShake.instance.DoShake();
                    // A direct shot gets an extra effect on top of the normal score effect.
                    if (scoremanager.scoreMode == ScoreMode.Direct)
                    {
                        particlemanager.DirectScoreHit(particlemanager.GenerationPosition);
                    }
                    particlemanager.ScoreHit(particlemanager.GenerationPosition);
                    // When the manager's isTriger flag is set, a score opens TimeorLifeUpScreen
                    // and clears the flag, so the screen opens only once.
                    if (maingamemanager.isTriger)
                    {
                        GameObject.Find("ScreenManager").GetComponent<ScreenManager>().LoadScreen("TimeorLifeUpScreen");
                        CheckScore = false; checklife = false;
                        maingamemanager.isTriger = false;
                    }
                    #region achievement
                    // Achievement 8 is updated only when Comboscounter is exactly 21; achievement
                    // 9 is updated on every Arcade score.
                    if (scoremanager.Comboscounter == 21)
                    {
                        scoremanager.UpdateAchievementList(8);
                    }
                    scoremanager.UpdateAchievementList(9);
                    #endregion
                    // Clearing checklife means that landing after a score does not reset the
                    // combo.
                    CheckScore = false; checklife = false;
                }
                if (other.GetComponent<Collider>().tag == "Basketcourt")
                {
                    gameObject.layer = LayerMask.NameToLayer("NonSelectedBall");
                    CheckScore = true;
                    // If checklife is still set on landing, the combo counter goes back to 0.
                    if (checklife)
                    {
                        scoremanager.Comboscounter = 0;
                        checklife = false;
                    }
                }
                break;

                case GameMode.SuddenDeath:
                if (other.GetComponent<Collider>().tag == "ScoreObject" && CheckScore)
                {
                    particlemanager.GenerationPosition = Camera.main.WorldToViewportPoint(other.GetComponent<Collider>().transform.position);
                    maingamemanager.BasketSinked++;
                    CameraShake.instance.DoShake();
                    scoremanager.CalculateMultiplierWithScore(scoremanager.scoreMode);
                    if (scoremanager.scoreMode == ScoreMode.Direct)
                    {
                        particlemanager.DirectScoreHit(particlemanager.GenerationPosition);
                    }
                    particlemanager.ScoreHit(particlemanager.GenerationPosition);
                    checklife = false;
                    CheckScore = false;
                }
                else if(other.GetComponent<Collider>().tag == "Basketcourt")
                {
                    gameObject.layer = LayerMask.NameToLayer("NonSelectedBall");
                    CheckScore = true;
                    // In SuddenDeath, a landing with checklife set costs a life and resets the
                    // combo. At 0 lives, TimeorLifeUpScreen opens, input is turned off, and every
                    // generated ball gets gravity and stops being kinematic, so all of them fall.
                    if (checklife)
                    {
                        maingamemanager.Life -= 1;
                        scoremanager.Comboscounter = 0;
                        if (maingamemanager.Life == 0)
                        {
                            GameObject.Find("ScreenManager").GetComponent<ScreenManager>().LoadScreen("TimeorLifeUpScreen");
                            inputmanagers.enabled = false;
                            foreach (GameObject G in maingamemanager.GeneratedBalls)
                            {
                                G.GetComponent<Rigidbody>().useGravity = true; G.GetComponent<Rigidbody>().isKinematic = false; 
                            }
                        }
                        else if (maingamemanager.Life == 1)
                        {
                            maingamemanager.timeorlifeleft = "1 Life Left";
                            particlemanager.TimeorLifeLeft();
                            #region achievement
                            scoremanager.UpdateAchievementList(2);
                            #endregion
                        }
                        checklife = false;
                    }
                }
                break;

                // Challenges score through CalculateChallengeScore with no direct-shot effect, and
                // a landing only clears checklife with no penalty.
                case GameMode.Challenges:
                    if (other.GetComponent<Collider>().tag == "ScoreObject" && CheckScore == true)
                    {
                        particlemanager.GenerationPosition = Camera.main.WorldToViewportPoint(other.GetComponent<Collider>().transform.position);
                        maingamemanager.BasketSinked++;
                        CameraShake.instance.DoShake();
                        scoremanager.CalculateChallengeScore(scoremanager.scoreMode);
                        particlemanager.ScoreHit(particlemanager.GenerationPosition);
                        if (maingamemanager.isTriger)
                        {
                            GameObject.Find("ScreenManager").GetComponent<ScreenManager>().LoadScreen("TimeorLifeUpScreen");
                            checklife = false; CheckScore = false;
                            maingamemanager.isTriger = false;
                        }
                        checklife = false;
                        CheckScore = false;
                    }
                    else if (other.GetComponent<Collider>().tag == "Basketcourt")
                    {
                        gameObject.layer = LayerMask.NameToLayer("NonSelectedBall");
                        CheckScore = true;
                        if (checklife == true)
                        {
                            checklife = false;
                        }
                    }
                break;
        }
    }

    void OnGameStart()
    {
        // The pause and resume handlers are hooked only after the game starts.
        EventManager.OnPause += OnPause;
        EventManager.OnResume += OnResume;

        startbounce = true;
    }

    void OnPause()
    {
        // The velocity is saved before the body sleeps, so OnResume can give it back after WakeUp.
        currentvelocity = gameObject.GetComponent<Rigidbody>().velocity;
        gameObject.GetComponent<Rigidbody>().Sleep();
    }

    void OnResume()
    {
        gameObject.GetComponent<Rigidbody>().WakeUp();
        gameObject.GetComponent<Rigidbody>().velocity = currentvelocity;
    }

    void OnGameOver()
    {
        // Unhooks every handler this ball subscribed, including this one, so later game events no
        // longer reach the ball.
        EventManager.OnGameStart -= OnGameStart;
        EventManager.OnPause -= OnPause;
        EventManager.OnResume -= OnResume;
        EventManager.OnGameOver -= OnGameOver;
    }
}
