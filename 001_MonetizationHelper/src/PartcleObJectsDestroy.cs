/*
 * Animates and removes a short-lived effect object whose type is chosen by boolean flags checked
 * in a fixed order: Normal, Scoring, Combos, Multiplier, then TimeorLifeLeft. Start fills the
 * GUIText for text types and takes a target position from ParticleManager. Update grows the font
 * size until it reaches targetfontsize, then moves and fades the text and destroys the object once
 * alpha falls below 0.2. Scoring text adds its value to the current mode's score as it vanishes,
 * and combo text adds to TimeManaging.count. With none of the checked flags set, Start and Update
 * do nothing.
 */
using UnityEngine;

public class PartcleObJectsDestroy : MonoBehaviour
{
  public float delaytime;
  float defaultfontsize;
  float targetfontsize;
  public GUIText scoringobject;
  Vector3 targetPosition;
  /// <summary>
  /// Only the first true flag in the checked order takes effect, so an object with two flags set
  /// behaves as the earlier one.
  /// </summary>
  public bool NormalParticle;
  public bool ScoringParticle;
  public bool CombosParticle;
  public bool MultiplierParticle;
  public bool ShurikenParticle;
  public bool TimeorLifeLeft;

  
  MainGameManager maingamemanager;
  ScoreManager scoremanager;
  ParticleManager particlemanager;
  TimeManaging timemanaging;
  /// <summary>
  /// Grows by 4 per second and is truncated to int when added, so the font only starts growing once
  /// tempSize reaches 1, about 0.25 seconds in. After that each frame's step gets larger.
  /// </summary>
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
    
    if (NormalParticle)
    {
      scoringobject = null;
      defaultfontsize = 0;
      targetfontsize = 0;
      }
    else if (ScoringParticle)
    {
      scoringobject = gameObject.GetComponent<GUIText>();
        defaultfontsize = 10;
      targetfontsize = 40;

      if (scoringobject == null)
      {
        return;
      }

      // The value at Start is kept in shownscore, and Update credits this copy when the text
      // fades.
      shownscore = scoremanager.GeneratedScore;
      scoringobject.text = "+" + scoremanager.GeneratedScore;
      targetPosition = new Vector3
        (particlemanager.ScoreCountPosition.x, particlemanager.ScoreCountPosition.y, 0);
    }
    else if (CombosParticle)
    {
      scoringobject = gameObject.GetComponent<GUIText>();
        defaultfontsize = 10;
      targetfontsize = 40;

      if (scoringobject == null)
      {
        return;
      }

      shownscore = scoremanager.Generatedcount;
      scoringobject.text = "+" + scoremanager.Generatedcount;
      targetPosition = new Vector3
        (particlemanager.TimeCountPosition.x, particlemanager.TimeCountPosition.y, 0);
    }
    else if (MultiplierParticle)
    {
      scoringobject = gameObject.GetComponent<GUIText>();
        defaultfontsize = 10;
      targetfontsize = 40;

      if (scoringobject == null)
      {
        return;
      }

      scoringobject.text = "+" + 1;
      targetPosition = new Vector3
        (particlemanager.MultiplierCountPosition.x, particlemanager.MultiplierCountPosition.y, 0);
    }
    else if (TimeorLifeLeft)
    {
      scoringobject = gameObject.GetComponent<GUIText>();
      defaultfontsize = 20;
      targetfontsize = 50;

      if (scoringobject == null)
      {
        return;
      }

      scoringobject.text = maingamemanager.timeorlifeleft;
    }
    
  }
	
	// Update is called once per frame
	void Update ()
  {
    if (NormalParticle)
    {
      
      Color colorVal = GetComponent<Renderer>().material.GetColor("_TintColor");
      colorVal.a =  Mathf.Lerp(colorVal.a, 0.0f, 4.0f * Time.deltaTime);
      GetComponent<Renderer>().material.SetColor("_TintColor", colorVal);

      if (colorVal.a < 0.03f)
      {
        Destroy(gameObject);
      }

    }
    else if (ScoringParticle)
    {
      tempSize += 4.0f * Time.deltaTime;
      
      // tempSize keeps growing even without a GUIText; the method returns before touching the
      // text.
      if (scoringobject == null)
      {
        return;
      }

      if (scoringobject.fontSize < targetfontsize)
      {
        // Example at 60 fps: tempSize passes 1 after 15 frames, and from then each frame adds 1,
        // later 2 and more. The size can therefore pass 40 by up to the last step.
        scoringobject.fontSize += (int)tempSize;
      }

      // Checked again right after growing, so the frame that reaches the target size also starts
      // moving and fading.
      if (scoringobject.fontSize >= targetfontsize)
      {
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, 1.0f * Time.deltaTime);

        
        Color colorValue = scoringobject.color;

        colorValue.a = Mathf.MoveTowards(colorValue.a, 0, 2.5f * Time.deltaTime);
        scoringobject.color = colorValue;

        if (scoringobject.color.a < 0.2f)
        {
          // The score goes into the field for the current RunningMode; a mode not listed here adds
          // nothing.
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

    }
    else if (CombosParticle)
    {

      tempSize += 4.0f * Time.deltaTime;

      if (scoringobject == null)
      {
        return;
      }

      if (scoringobject.fontSize < targetfontsize)
      {
        scoringobject.fontSize += (int)tempSize;
      }

      if (scoringobject.fontSize >= targetfontsize)
      {
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, 1.0f * Time.deltaTime);

        
        Color colorValue = scoringobject.color;

        colorValue.a = Mathf.MoveTowards(colorValue.a, 0, 2.5f * Time.deltaTime);
        scoringobject.color = colorValue;

        if (scoringobject.color.a < 0.2f)
        {
          // Combo text adds its stored count to the time manager's count just before it is
          // destroyed.
          timemanaging.count = timemanaging.count + shownscore;
          Destroy(gameObject);
        }
      }
    }
    else if (MultiplierParticle)
    {
      tempSize += 4.0f * Time.deltaTime;

      if (scoringobject == null)
      {
        return;
      }

      if (scoringobject.fontSize < targetfontsize)
      {
        scoringobject.fontSize += (int)tempSize;
      }

      if (scoringobject.fontSize >= targetfontsize)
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

    }
    else if (TimeorLifeLeft)
    {

      tempSize += 4.0f * Time.deltaTime;

      if (scoringobject == null)
      {
        return;
      }

      if (scoringobject.fontSize < targetfontsize)
      {
        scoringobject.fontSize += (int)tempSize;
      }

      
      // Time or life text never moves; once it has grown to 50 it fades in place.
      if (scoringobject.fontSize >= targetfontsize)
      {
        Color colorValue = scoringobject.color;
        
        colorValue.a = Mathf.MoveTowards(colorValue.a, 0, 2.5f * Time.deltaTime);
        scoringobject.color = colorValue;
        
        if (scoringobject.color.a < 0.2f)
        {
          Destroy(gameObject);
        }
      }
    }
    
  }
}
