/*
 * Animates and removes a short-lived effect object whose behavior is chosen by the particletypes
 * enum set on it. Start caches the game singletons. For the text types it also fills the GUIText
 * with the value just generated and takes a target screen position from ParticleManager. Update
 * grows the type's scale object, and after 0.3 seconds moves the text toward its target while
 * fading it. Once alpha drops below 0.2 the object destroys itself; scoring and combo types first
 * add shownscore to the mode score or to the time count. Normal particles fade their material tint
 * instead, and shuriken particles are destroyed after delaytime.
 */
using UnityEngine;

public class PartcleObJectDestroy : MonoBehaviour
{
  public float delaytime;
  float defaultfontsize;
  float targetfontsize;
  public GUIText scoringobject;
  Vector3 targetPosition;
  /// <summary>
  /// Time.time when Start ran; Update compares against it to keep the text from moving or fading
  /// for the first 0.3 seconds.
  /// </summary>
  float startTime;

  public  enum ParticleTypes
  {
    NormalParticle,
    ScoringParticle,
    CombosParticle,
    MultiplierParticle,
    ShurikenParticle,
    TimeorLifeLeft
  }
  public ParticleTypes particletypes;
  
  MainGameManager maingamemanager;
  ScoreManager scoremanager;
  ParticleManager particlemanager;
  TimeManaging timemanaging;

    GameObject scoreobject;
    /// <summary>
    /// Text objects start at startScale and move toward targetScale at 1 unit per second. The
    /// change of 0.07 in both x and y is about 0.1 in length, so it takes about 0.1 seconds.
    /// </summary>
    Vector3 startScale = new Vector3(0.1f, 0.05f, 1f);
    Vector3 targetScale = new Vector3(0.17f, 0.12f, 1f);
    public GameObject scoreobj;
    public GameObject comboobj;
    public GameObject multiplierobj;
    public GameObject TimeLifeLeft;
    float tempSize;
    // The amount shown, added when the text fades.
    int shownscore;
  // Use this for initialization
  void Start ()
  {
    maingamemanager = MainGameManager.instance;
    scoremanager = ScoreManager.instance;
    timemanaging = TimeManaging.instance;
    particlemanager = ParticleManager.instance;
        startTime = Time.time;
    switch(particletypes)
    {
      case ParticleTypes.NormalParticle:
        // Normal and shuriken types show no text, so scoringobject is cleared.
        scoringobject = null;
        defaultfontsize = 0;
        targetfontsize = 0;
        break;
      
      case ParticleTypes.ScoringParticle:
        scoringobject = gameObject.GetComponent<GUIText>();
                scoreobject = scoreobj;

                // The other object references are cleared; this type's Update scales scoreobj
                // only.
                comboobj = null;
                multiplierobj = null;
                TimeLifeLeft = null;
                scoreobj.transform.localScale = startScale;
        defaultfontsize = 20;
        targetfontsize = 60;

        // Without a GUIText the method returns before shownscore and targetPosition are set,
        // leaving shownscore at 0 and the target at the origin.
        if (scoringobject == null)
        {
          return;
        }

        // The value at Start is kept in shownscore, and that copy, not the live GeneratedScore, is
        // what Update credits when the text fades.
        shownscore = scoremanager.GeneratedScore;
        scoringobject.text = "+" + scoremanager.GeneratedScore;
        targetPosition = new Vector3
          (particlemanager.ScoreCountPosition.x, particlemanager.ScoreCountPosition.y, 0);
        break;

      case ParticleTypes.CombosParticle:
        scoringobject = gameObject.GetComponent<GUIText>();
                scoreobject = comboobj;
                scoreobj = null;
                multiplierobj = null;
                TimeLifeLeft = null;
                comboobj.transform.localScale = startScale;
                defaultfontsize = 20;
        targetfontsize = 60;

        if (scoringobject == null)
        {
          return;
        }

        // Combo text flies toward TimeCountPosition and, when it fades, adds its count to
        // TimeManaging.count.
        shownscore = scoremanager.Generatedcount;
        scoringobject.text = "+" + scoremanager.Generatedcount;
        targetPosition = new Vector3
          (particlemanager.TimeCountPosition.x, particlemanager.TimeCountPosition.y, 0);
        break;

      case ParticleTypes.MultiplierParticle:
        scoringobject = gameObject.GetComponent<GUIText>();
                comboobj = null;
                scoreobj = null;
                TimeLifeLeft = null;
                multiplierobj.transform.localScale = startScale;
                defaultfontsize = 20;
        targetfontsize = 60;

        if (scoringobject == null)
        {
          return;
        }

        // Multiplier text always shows +1 and credits nothing when it fades.
        scoringobject.text = "+" + 1;
        targetPosition = new Vector3
          (particlemanager.MultiplierCountPosition.x, particlemanager.MultiplierCountPosition.y, 0);
        break;
        
      case ParticleTypes.ShurikenParticle:
        scoringobject = null;
        defaultfontsize = 0;
        targetfontsize = 0;
        break;

      case ParticleTypes.TimeorLifeLeft:
        scoringobject = gameObject.GetComponent<GUIText>();
        defaultfontsize = 20;
        targetfontsize = 60;
                // This type clears no other references and sets no target, because its Update only
                // scales and fades in place.
                TimeLifeLeft.transform.localScale = startScale;

                if (scoringobject == null)
        {
          return;
        }

        scoringobject.text = maingamemanager.timeorlifeleft;
        break;
        

    }
	
	}
	
	// Update is called once per frame
	void Update ()
  {
    switch(particletypes)
    {
      case ParticleTypes.NormalParticle:
        Color colorVal = GetComponent<Renderer>().material.GetColor("_TintColor");
        // Lerp with 4 * deltaTime removes that fraction of the remaining alpha each frame. At 60
        // fps an alpha of 1.0 becomes about 0.93 after one frame, and the object is destroyed once
        // alpha falls under 0.03.
        colorVal.a =  Mathf.Lerp(colorVal.a, 0.0f, 4.0f * Time.deltaTime);
        GetComponent<Renderer>().material.SetColor("_TintColor", colorVal);
        
        if (colorVal.a < 0.03f)
        {
          Destroy(gameObject);
        }
        break;

      case ParticleTypes.ScoringParticle:
                scoreobj.transform.localScale = Vector3.MoveTowards(scoreobj.transform.localScale, targetScale, 1.0f * Time.deltaTime);
                // For the first 0.3 seconds the text only scales; moving and fading start after
                // that.
                if (Time.time - startTime > 0.3f)
                {
                    transform.position = Vector3.MoveTowards(transform.position, targetPosition, 1.0f * Time.deltaTime);

                
                    Color colorValue = scoringobject.color;
                
                    // Alpha falls at 2.5 per second, so from a full alpha of 1 it crosses 0.2
                    // after about 0.32 seconds, roughly 0.62 seconds after spawn.
                    colorValue.a = Mathf.MoveTowards(colorValue.a, 0, 2.5f * Time.deltaTime);
                    scoringobject.color = colorValue;
                

                    if (scoringobject.color.a < 0.2f)
                    {
                        // The score goes into the field for the current RunningMode; a mode not
                        // listed here adds nothing before the object is destroyed.
                        switch (maingamemanager.RunningMode)
                        {
                            case GameMode.Arcade:
                                maingamemanager.TimeAttackScore = shownscore + maingamemanager.TimeAttackScore;
                                break;
                            case GameMode.Challenges:
                                maingamemanager.ChallengeModeScore = shownscore + maingamemanager.ChallengeModeScore;
                                break;
                            case GameMode.SuddenDeath:
                                maingamemanager.SuddenDeathScore = shownscore + maingamemanager.SuddenDeathScore;
                                break;
                        }

                        Destroy(gameObject);
                    }
                }
        break;

      case ParticleTypes.CombosParticle:
                comboobj.transform.localScale = Vector3.MoveTowards(comboobj.transform.localScale, targetScale, 1.0f * Time.deltaTime);
                if (Time.time - startTime > 0.3f)
                {
                    transform.position = Vector3.MoveTowards(transform.position, targetPosition, 1.0f * Time.deltaTime);

                
                    Color colorValue = scoringobject.color;
                
                    colorValue.a = Mathf.MoveTowards(colorValue.a, 0, 2.5f * Time.deltaTime);
                    scoringobject.color = colorValue;
                
                    if (scoringobject.color.a < 0.2f)
                    {
                        timemanaging.count = timemanaging.count + shownscore;
                        Destroy(gameObject);
                    }
                }
               
        break;

      case ParticleTypes.MultiplierParticle:
                multiplierobj.transform.localScale = Vector3.MoveTowards(multiplierobj.transform.localScale, targetScale, 1.0f * Time.deltaTime);
                if (Time.time - startTime > 0.3f)
                {
                    transform.position = Vector3.MoveTowards(transform.position, targetPosition, 1.0f * Time.deltaTime);

                
                    Color colorValue = scoringobject.color;
                
                    colorValue.a = Mathf.MoveTowards(colorValue.a, 0, 2.5f * Time.deltaTime);
                    scoringobject.color = colorValue;
                
                    if (scoringobject.color.a < 0.2f)
                    {
                        Destroy(gameObject);
                    }
                }
               
        break;
        
      case ParticleTypes.ShurikenParticle:
        // Schedules destruction delaytime seconds after the call, and this case calls it again on
        // every frame.
        Destroy(gameObject, delaytime);
        break;

      case ParticleTypes.TimeorLifeLeft:

                // This type never moves; it only scales and fades where it spawned.
                TimeLifeLeft.transform.localScale = Vector3.MoveTowards(TimeLifeLeft.transform.localScale, targetScale, 1.0f * Time.deltaTime);
                if (Time.time - startTime > 0.3f)
                {
                    Color colorValue = scoringobject.color;

                    colorValue.a = Mathf.MoveTowards(colorValue.a, 0, 2.5f * Time.deltaTime);
                    scoringobject.color = colorValue;

                    if (scoringobject.color.a < 0.2f)
                    {
                        Destroy(gameObject);
                    }
                }
               
        break;
    }


    }
}
