using UnityEngine;

/// <summary>
/// Saves and loads the game's data in PlayerPrefs, one key a value. It lives on the scene object
/// "Handlers". The Update...DataInDevice methods load with true (0, 0f or "" when nothing is stored)
/// and store with false. It also applies the saved music choice to the in-game music player.
/// </summary>
public class GameSaveManager : MonoBehaviour
{
	public static GameSaveManager instance;

	/// <summary>
	/// The in-game music player.
	/// </summary>
	public Equalizer equilisier;

	/// <summary>
	/// Sprite-sheet animation of the music button; turned off when the music stops on resume.
	/// </summary>
	public Animation spritesheet;

	/// <summary>
	/// True: free coins open the "FreeCoinsScreen" screen. False: the "ProcessingScreen" popup runs
	/// the award straight away.
	/// </summary>
	public bool IsInternetConnectionRequired;

	/// <summary>
	/// The first run owns the first ball and the first arena and has them selected, set once as
	/// InGameCoinManager gives the first coins, before BallandEnvironmentManager reads the flags.
	/// </summary>
	void Awake()
	{
		instance = this;
		if (PlayerPrefs.GetInt("onetimeaddballandarena") != 1)
		{
			PlayerPrefs.SetInt("BallisAvailable0", 1);
			PlayerPrefs.SetInt("BallisSelected0", 1);
			PlayerPrefs.SetInt("EnvironmentisAvailable0", 1);
			PlayerPrefs.SetInt("EnvironmentisSelected0", 1);
			PlayerPrefs.SetInt("onetimeaddballandarena", 1);
		}
	}

	/// <summary>
	/// A music choice saved as off on an earlier run holds from the start.
	/// </summary>
	void Start()
	{
		if (PlayerPrefs.GetString("Music") == "MusicOff")
		{
			SoundState();
		}
	}

	public int UpdateIntDataInDevice(string pKey, int pValue, bool pLoad)
	{
		if (pLoad)
		{
			return PlayerPrefs.GetInt(pKey);
		}
		PlayerPrefs.SetInt(pKey, pValue);
		return pValue;
	}

	public float UpdateFloatDataInDevice(string pKey, float pValue, bool pLoad)
	{
		if (pLoad)
		{
			return PlayerPrefs.GetFloat(pKey);
		}
		PlayerPrefs.SetFloat(pKey, pValue);
		return pValue;
	}

	public string UpdateStringDataInDevice(string pKey, string pValue, bool pLoad)
	{
		if (pLoad)
		{
			return PlayerPrefs.GetString(pKey);
		}
		PlayerPrefs.SetString(pKey, pValue);
		return pValue;
	}

	/// <summary>
	/// Writes the challenge progress under the keys ScoreManager.GetChallengeValues reads back.
	/// </summary>
	public void SetChallengeModeData()
	{
		ScoreManager aScoreManager = ScoreManager.instance;
		PlayerPrefs.SetInt("TargetScore", aScoreManager.TargetScore);
		PlayerPrefs.SetInt("ChallengeScore", MainGameManager.instance.ChallengeModeScore);
		PlayerPrefs.SetInt("ScoreCounter", aScoreManager.Scorecounter);
		PlayerPrefs.SetInt("TimeCounter", aScoreManager.Timecounter);
		PlayerPrefs.SetInt("ChallengeTime", aScoreManager.Timeindex);
		PlayerPrefs.SetInt("CheckIndex", aScoreManager.CheckPointIndex);
		PlayerPrefs.SetInt("CheckValue", aScoreManager.checkpointvalue);
	}

	/// <summary>
	/// The saved language's English name, e.g. "German (Germany)"; empty until one is saved.
	/// </summary>
	public string GetLanguage()
	{
		return PlayerPrefs.GetString("Language");
	}

	public void SetLanguage(string pLanguage)
	{
		PlayerPrefs.SetString("Language", pLanguage);
	}

	/// <summary>
	/// Reward videos watched for one store item: the 1-based page of the item screen
	/// ("BallSelectionScreen", "EnvionmentSelectionScreen" or "AddupsSelectionScreen").
	/// </summary>
	public int GetVideoCount(int pPageNo, string pScreenName)
	{
		return PlayerPrefs.GetInt(pScreenName + "VideoCount" + pPageNo);
	}

	/// <summary>
	/// Adds pCount to the videos watched for that item.
	/// </summary>
	public void SetVideoCount(int pCount, int pPageNo, string pScreenName)
	{
		PlayerPrefs.SetInt(pScreenName + "VideoCount" + pPageNo, GetVideoCount(pPageNo, pScreenName) + pCount);
	}

	/// <summary>
	/// Applies the "Music" choice the caller has just saved: "MusicOff" pauses the music player,
	/// anything else lets it play. A player already playing is left alone, so it does not restart
	/// its track.
	/// </summary>
	public void SoundState()
	{
		if (PlayerPrefs.GetString("Music") == "MusicOff")
		{
			equilisier.PauseGame(true);
		}
		else if (!equilisier.GetComponent<AudioSource>().isPlaying)
		{
			equilisier.PauseGame(false);
		}
	}
}
