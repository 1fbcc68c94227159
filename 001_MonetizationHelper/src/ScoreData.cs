/*
 * Serializable records, editable in Unity's Inspector, holding each scoring type's points and
 * multiplier and each combo level's values.
 */
using UnityEngine;


[System.Serializable]
public class ScoringType
{
	public string TypeofScoring;
	public ScoreMode scoremode;
	public int NormalScore;
	public int BonusScore;
	public int Multiplier;
}

[System.Serializable]
public class CombosType
{
	public string TypeofCombo;
	public int combosindex;
	public float countvalue;
	public float basketspeed;
	public int bonusmultipier;
	public int bonusscore;
}
