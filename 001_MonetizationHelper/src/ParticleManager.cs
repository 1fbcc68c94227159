/*
 * Spawns hit effects as a singleton. Each method instantiates one effect prefab at a position
 * built from the hit point and the prefab's own coordinates. Some also record where a HUD
 * transform sits in viewport space.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour {
	
	public static ParticleManager instance = null;
	
	void Awake()
	{
		// Later instances replace earlier ones as the shared instance.
		instance =this;
	}
	public GameObject GlowPartilce;
	public GameObject GoalEffect;
	public GameObject ScoreParticle;
	public GameObject MultiplierParticle;
	public GameObject ScoreParticle2;
	public GameObject CombosHitParticle;
	public GameObject TimeorLifeLeftParticle;
	public Vector3 GenerationPosition;
	
	public  Transform  ScoreCount;
	public Transform TimeCount;
	public Transform MultiplierCount;
	
	public  Vector3  ScoreCountPosition;
	public  Vector3  TimeCountPosition;
	public  Vector3  MultiplierCountPosition;
	
	void Start () {
	}

	public void BackBoardHit(Vector3 hitpos,Quaternion rotation)
	{
		Instantiate(GlowPartilce,hitpos,rotation);
	}
	public void GoalHit(Vector3 hitpos)
	{
		// Spawned 0.1 units below the hit point, with the prefab's rotation.
		Instantiate(GoalEffect,new Vector3(hitpos.x,hitpos.y-0.1f,hitpos.z),GoalEffect.transform.rotation);
	}
	public void DirectScoreHit(Vector3 hitpos)
	{
		// Only x follows the hit; y and z come from the prefab.
		Instantiate(MultiplierParticle,new Vector3(hitpos.x,MultiplierParticle.transform.position.y,MultiplierParticle.transform.position.z),MultiplierParticle.transform.rotation);
		// Viewport coordinates run from 0 to 1 across the camera view.
		MultiplierCountPosition = Camera.main.WorldToViewportPoint(MultiplierCount.position);
	}
	public void ScoreHit(Vector3 hitpos)
	{
		// Challenges spawns right at the hit; other modes offset by -0.1 in x and -0.02 in y.
		if(MainGameManager.instance.RunningMode == GameMode.Challenges)
		{
			Instantiate(ScoreParticle2,new Vector3(hitpos.x,hitpos.y,ScoreParticle2.transform.position.z),ScoreParticle2.transform.rotation);
			}
		else
		{
			Instantiate(ScoreParticle2,new Vector3(hitpos.x-0.1f,hitpos.y-0.02f,ScoreParticle2.transform.position.z),ScoreParticle2.transform.rotation);
		}
		
		ScoreCountPosition = Camera.main.WorldToViewportPoint(ScoreCount.position);
	}
	public void CombosHit(Vector3 hitpos)
	{
		Instantiate(CombosHitParticle,new Vector3(hitpos.x+0.1f,hitpos.y-0.02f,CombosHitParticle.transform.position.z),CombosHitParticle.transform.rotation);
		TimeCountPosition = Camera.main.WorldToViewportPoint(TimeCount.position);
	}
	
	public void TimeorLifeLeft()
	{
		// Fixed x 0.5 and y 0.75, with CombosHitParticle's depth and rotation.
		Instantiate(TimeorLifeLeftParticle,new Vector3(0.5f,0.75f,CombosHitParticle.transform.position.z),CombosHitParticle.transform.rotation);
	}
}
