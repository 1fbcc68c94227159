using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The three modes played from the start's scene with the typed commands' calls: flicks at the balls
/// the HUD shows, scoring, lives, time up, the offers, pause and game over.
/// </summary>
public class PlayTests
{
	/// <summary>From the main menu through the selection screen and the countdown into play.</summary>
	static GameHost Playing(string mode, string prefs = null, List<string> printed = null)
	{
		GameHost host = TestGame.Start(prefs: prefs, printed: printed);
		host.Wait(9);
		Assert.True(host.Click(mode));
		host.Wait(1);
		Assert.True(host.Click("PlayBG"));
		host.Wait(1);
		if (mode == "Challenge")
		{
			Assert.True(host.Click("ChallengeDetailBG"));
			host.Wait(1);
		}
		WaitFor(host, "GameplayScreen(Clone)", 6);
		return host;
	}

	/// <summary>Runs frames until the screen is open and settled (its buttons take clicks).</summary>
	static void WaitFor(GameHost host, string screen, float seconds)
	{
		for (float t = 0f; t < seconds; t += 0.5f)
		{
			GameObject open = host.Screens().Find(s => s.name == screen);
			if (open != null && open.GetComponent<GUIItemsManager>().meState == eGUI_ITEMS_MANAGER_STATE.Settled)
				return;
			host.Wait(0.5f);
		}
		Assert.Fail(screen + " did not open; open: " + string.Join(", ", TestGame.ScreenNames(host)));
	}

	/// <summary>
	/// The ball nearest the middle of those Show reports at the stop and still over half a second (one
	/// by a side wall is the hardest to throw), waiting for one when none is.
	/// </summary>
	static Vector2 RestingBall(GameHost host)
	{
		List<Vector2> before = Balls(host);
		for (int i = 0; i < 40; i++)
		{
			host.Wait(0.5f);
			List<Vector2> now = Balls(host);
			List<Vector2> resting = now.FindAll(p => p.y < 170f && before.Exists(q => Math.Abs(q.x - p.x) <= 3f && Math.Abs(q.y - p.y) <= 3f));
			if (resting.Count > 0)
			{
				resting.Sort((a, b) => Math.Abs(a.x - 320f).CompareTo(Math.Abs(b.x - 320f)));
				return resting[0];
			}
			before = now;
		}
		throw new Exception("no ball came to rest at the stop");
	}

	static List<Vector2> Balls(GameHost host)
	{
		List<Vector2> balls = new List<Vector2>();
		string at = TestGame.Shown(host, "balls at");
		if (at != null)
			foreach (string ball in at.Split(", "))
			{
				string[] xy = ball.Split(' ');
				balls.Add(new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
			}
		return balls;
	}

	/// <summary>Swipes a resting ball toward the hoop (about 320 760 on screen), length pixels long, and lets it land.</summary>
	static void Throw(GameHost host, float length, float land = 3.5f)
	{
		Vector2 b = RestingBall(host);
		float dx = 320f - b.x, dy = 760f - b.y, n = (float)Math.Sqrt(dx * dx + dy * dy);
		host.Swipe(b.x, b.y, b.x + dx / n * length + 2f, b.y + dy / n * length);
		host.Wait(land);
	}

	/// <summary>Swipes a resting ball away to the side of the court.</summary>
	static void Miss(GameHost host)
	{
		Vector2 b = RestingBall(host);
		host.Swipe(b.x, b.y, b.x < 320f ? b.x - 90f : b.x + 90f, b.y + 100f);
		host.Wait(4);
	}

	/// <summary>The value stored under key in the PlayerPrefs file ("type, key, value" a line).</summary>
	static string Saved(string prefs, string key)
	{
		foreach (string line in File.ReadAllLines(prefs))
		{
			string[] parts = line.Split('\t');
			if (parts[1] == key)
				return parts[2];
		}
		return null;
	}

	static string PrefsWith(string lines)
	{
		string prefs = TestGame.NewPrefs();
		File.WriteAllText(prefs, lines);
		return prefs;
	}

	[Fact]
	public void TimeAttackScoresBuysTimeAndEndsWithGoldAndHighScore()
	{
		// A player with the first coin upgrade (10 gold on top of a quarter of the score).
		string prefs = PrefsWith("int\tCoinUpgrades\t1\n");
		List<string> printed = new List<string>();
		GameHost host = Playing("TImeAttack", prefs, printed);
		Assert.Equal(new[] { "[screen] CountDown3(Clone)", "[screen] CountDown2(Clone)", "[screen] CountDown1(Clone)", "[screen] CountDownGO(Clone)", "[screen] GameplayScreen(Clone)" },
			printed.FindAll(l => l.StartsWith("[screen] CountDown") || l.StartsWith("[screen] Gameplay")));
		Assert.Equal("0", TestGame.Shown(host, "ScoreCount"));

		Throw(host, 250);
		Assert.Equal("3", TestGame.Shown(host, "ScoreCount"));
		Throw(host, 250);
		Assert.Equal("9", TestGame.Shown(host, "ScoreCount"));
		Assert.Equal(2, ScoreManager.instance.Comboscounter);
		Miss(host);
		Assert.Equal(0, ScoreManager.instance.Comboscounter);
		Assert.Equal("9", TestGame.Shown(host, "ScoreCount"));

		WaitFor(host, "GetMoreTimesScreen(Clone)", 60);
		Assert.Contains("[screen] TimeorLifeUpScreen(Clone)", printed);
		Assert.Equal("100", TestGame.Shown(host, "CoinValue1"));
		Assert.True(host.Click("GetNow1"));
		host.Wait(1);
		Assert.Equal("+10", TestGame.Shown(host, "TimeOrLifeText"));
		Assert.Equal("400", TestGame.Shown(host, "TotalCoinText"));
		WaitFor(host, "GameplayScreen(Clone)", 8);
		Assert.InRange(int.Parse(TestGame.Shown(host, "TimerCount")), 8, 10);
		// Only balls in flight at time up stopped counting: a ball resting at the stop scores again.
		Throw(host, 250);
		Assert.Equal("18", TestGame.Shown(host, "ScoreCount"));

		// Time up again: the next purchase costs double; skipping ends the round.
		WaitFor(host, "GetMoreTimesScreen(Clone)", 14);
		Assert.Equal("200", TestGame.Shown(host, "CoinValue1"));
		Assert.True(host.Click("SkipBG"));
		WaitFor(host, "GameOverScreen(Clone)", 3);
		Assert.Equal("18", TestGame.Shown(host, "Area4Value"));
		Assert.Equal("GOLD GAINED : 14", TestGame.Shown(host, "GoldGainedText"));
		Assert.Equal("414", TestGame.Shown(host, "TotalGoldTextMiddle"));

		host = TestGame.Start(prefs: prefs);
		host.Wait(9);
		Assert.True(host.Click("Stats"));
		host.Wait(2);
		Assert.Equal("18", TestGame.Shown(host, "TimeAttackHighScoreValue"));
		Assert.Equal("414", Saved(prefs, "TotalAvailableCoin"));
	}

	[Fact]
	public void SuddenDeathCountsLivesDownSellsLivesAndEnds()
	{
		string prefs = TestGame.NewPrefs();
		GameHost host = Playing("SuddenDeath", prefs);
		Assert.Equal("LIVES LEFT", TestGame.Shown(host, "TimeLeftText"));
		Assert.Equal("5", TestGame.Shown(host, "TimerCount"));
		Throw(host, 250);
		Assert.Equal("3", TestGame.Shown(host, "ScoreCount"));
		Assert.Equal("5", TestGame.Shown(host, "TimerCount"));
		for (int lives = 4; lives >= 0; lives--)
		{
			Miss(host);
			Assert.Equal(lives.ToString(), TestGame.Shown(host, "TimerCount"));
		}

		WaitFor(host, "GetMoreTimesScreen(Clone)", 4);
		Assert.Equal("No lives left!", TestGame.Shown(host, "HeadingText"));
		Assert.Equal("+2", TestGame.Shown(host, "Extra1Text"));
		Assert.True(host.Click("GetNow1"));
		host.Wait(1);
		Assert.Equal("+2", TestGame.Shown(host, "TimeOrLifeText"));
		Assert.Equal("400", TestGame.Shown(host, "TotalCoinText"));
		WaitFor(host, "GameplayScreen(Clone)", 8);
		Assert.Equal("2", TestGame.Shown(host, "TimerCount"));
		Miss(host);
		Miss(host);

		// The back key on the offer ends the round as skipping does: score posted, high score kept.
		WaitFor(host, "GetMoreTimesScreen(Clone)", 4);
		List<string> native = TestGame.Native(() =>
		{
			host.Key("Escape");
			WaitFor(host, "GameOverScreen(Clone)", 3);
		});
		Assert.Contains("[native] Send_Score 2_3", native);
		Assert.Equal("3", TestGame.Shown(host, "Area4Value"));
		Assert.Equal("GOLD GAINED : 0", TestGame.Shown(host, "GoldGainedText"));
		Assert.Equal("400", TestGame.Shown(host, "TotalGoldTextMiddle"));
		Assert.Equal("3", Saved(prefs, "SuddenDeathHighScore"));
	}

	[Fact]
	public void ChallengeClearedInTimeSavesTheNextStageAndAMissedTargetEndsIt()
	{
		string prefs = TestGame.NewPrefs();
		List<string> printed = new List<string>();
		GameHost host = Playing("Challenge", prefs, printed);
		Assert.Equal("20", TestGame.Shown(host, "CenterValue"));
		Assert.Equal("STAGE 1", TestGame.Shown(host, "CenterText1"));
		while (int.Parse(TestGame.Shown(host, "ScoreCount")) < 20 && int.Parse(TestGame.Shown(host, "TimerCount")) > 2)
			Throw(host, 250, 1.5f);

		WaitFor(host, "ChallengeModeDetails(Clone)", 40);
		Assert.Equal("Stage 2", TestGame.Shown(host, "StageText"));
		Assert.Equal("45", TestGame.Shown(host, "TargetValueText"));
		Assert.Equal("1", Saved(prefs, "CheckIndex"));
		Assert.Equal("45", Saved(prefs, "TargetScore"));
		Assert.Equal("35", Saved(prefs, "ChallengeTime"));

		Assert.True(host.Click("ChallengeDetailBG"));
		WaitFor(host, "GameplayScreen(Clone)", 6);
		Assert.Equal("45", TestGame.Shown(host, "CenterValue"));
		Assert.Equal("STAGE 2", TestGame.Shown(host, "CenterText1"));
		WaitFor(host, "GameOverScreen(Clone)", 40);
		Assert.Equal("1", TestGame.Shown(host, "Area2Value"));

		// Retry loads the countdown and then the stage details in one frame: only the details open.
		printed.Clear();
		Assert.True(host.Click("RetryButtonBG"));
		WaitFor(host, "ChallengeModeDetails(Clone)", 2);
		Assert.True(host.Click("ChallengeDetailBG"));
		WaitFor(host, "GameplayScreen(Clone)", 6);
		Assert.Single(printed, "[screen] CountDown3(Clone)");
		Assert.Equal(3, Balls(host).Count);

		// The restart gives the ring back its full size, so the stage cleared after it shrinks it one step.
		while (int.Parse(TestGame.Shown(host, "ScoreCount")) < 20 && int.Parse(TestGame.Shown(host, "TimerCount")) > 2)
			Throw(host, 250, 1.5f);
		WaitFor(host, "ChallengeModeDetails(Clone)", 40);
		Assert.Equal(1.45f, ScoreManager.instance.BasketRing.transform.localScale.x, 3);
	}

	[Fact]
	public void AChallengeAtACheckpointContinuesForCoinsAndSavesTheNextCheckpoint()
	{
		// Saved as SetChallengeModeData leaves it after four stages cleared.
		string prefs = PrefsWith("int\tTargetScore\t150\nint\tChallengeScore\t112\nint\tScoreCounter\t25\nint\tTimeCounter\t5\n"
			+ "int\tChallengeTime\t20\nint\tCheckIndex\t4\nint\tCheckValue\t4\n");
		GameHost host = TestGame.Start(prefs: prefs);
		host.Wait(9);
		Assert.True(host.Click("Challenge"));
		host.Wait(1);
		Assert.True(host.Click("PlayBG"));
		WaitFor(host, "CheckPointScreen(Clone)", 3);
		Assert.Equal("Stage 5", TestGame.Shown(host, "YesStageText"));
		Assert.Equal("150", TestGame.Shown(host, "YesTargetValueText"));
		Assert.True(host.Click("YesButton"));
		WaitFor(host, "GameplayScreen(Clone)", 6);
		Assert.Equal("150", TestGame.Shown(host, "CenterValue"));
		Assert.Equal("112", TestGame.Shown(host, "ScoreCount"));
		Assert.InRange(int.Parse(TestGame.Shown(host, "TimerCount")), 18, 20);
		Assert.Equal("400", Saved(prefs, "TotalAvailableCoin"));
		Assert.Equal("8", Saved(prefs, "CheckValue"));
	}

	[Fact]
	public void PauseHoldsTheTimerChangesTracksAndAsksBeforeRestartOrMenu()
	{
		string prefs = TestGame.NewPrefs();
		List<string> printed = new List<string>();
		GameHost host = Playing("TImeAttack", prefs, printed);
		Throw(host, 250);
		Assert.Equal("3", TestGame.Shown(host, "ScoreCount"));
		Assert.True(host.Click("PauseBG"));
		WaitFor(host, "PauseScreen(Clone)", 2);
		string left = TestGame.Shown(host, "Area4Value");
		host.Wait(5);
		Assert.Equal(left, TestGame.Shown(host, "TimerCount"));
		string track = TestGame.Shown(host, "Equalizer clip");
		Assert.True(host.Click("NextButton(Game)"));
		string next = TestGame.Shown(host, "Equalizer clip");
		Assert.NotEqual(track, next);
		Assert.True(host.Click("PreviousButton(Game)"));
		Assert.Equal(track, TestGame.Shown(host, "Equalizer clip"));
		Assert.True(host.Click("ResumeButtonBG"));
		host.Wait(2);
		Assert.InRange(int.Parse(TestGame.Shown(host, "TimerCount")), int.Parse(left) - 3, int.Parse(left) - 1);

		Assert.True(host.Click("PauseBG"));
		WaitFor(host, "PauseScreen(Clone)", 2);
		Assert.True(host.Click("RetryButtonBG"));
		WaitFor(host, "Are You Sure(Clone)", 2);
		printed.Clear();
		int gameOvers = 0;
		EventManager.OnGameOver += delegate { gameOvers++; };
		Assert.True(host.Click("Yes"));
		WaitFor(host, "GameplayScreen(Clone)", 8);
		Assert.InRange(int.Parse(TestGame.Shown(host, "TimerCount")), 57, 60);
		// The restart ends the round once and starts one countdown: one set of balls.
		Assert.Equal(1, gameOvers);
		Assert.Single(printed, "[screen] CountDown3(Clone)");
		Assert.Equal(3, Balls(host).Count);
		// Each basket counts once in the stats, however often the player paused.
		Assert.Equal("1", Saved(prefs, "TimeAttackTotalBallSinked"));

		Assert.True(host.Click("PauseBG"));
		WaitFor(host, "PauseScreen(Clone)", 2);
		Assert.True(host.Click("MenuButtonBG"));
		WaitFor(host, "Are You Sure(Clone)", 2);
		Assert.True(host.Click("No"));
		host.Wait(1);
		Assert.DoesNotContain("Are You Sure(Clone)", TestGame.ScreenNames(host));
		Assert.True(host.Click("MenuButtonBG"));
		WaitFor(host, "Are You Sure(Clone)", 2);
		Assert.True(host.Click("Yes"));
		WaitFor(host, "MainMenu_1(Clone)", 3);
	}

	[Fact]
	public void TheFreeOfferRunsThePickedShareAndGivesTheTimeOnce()
	{
		// The start's seed picks the Twitter share.
		string prefs = TestGame.NewPrefs();
		List<string> printed = new List<string>();
		GameHost host = Playing("TImeAttack", prefs, printed);
		WaitFor(host, "GetMoreTimesScreen(Clone)", 64);
		Assert.Equal("+10", TestGame.Shown(host, "Extra3Text"));
		List<string> native = TestGame.Native(() =>
		{
			host.Click("GetNow3");
			host.Wait(1);
		});
		Assert.Contains("[screen] ProcessingScreen(Clone)", printed);
		Assert.Contains("[native] TwitterShare", native);
		Assert.Contains("[native] GoogleAnalyticsEvent Social_GameShare_TwitterShare", native);
		Assert.Equal("+10", TestGame.Shown(host, "TimeOrLifeText"));
		Assert.Equal("500", TestGame.Shown(host, "TotalCoinText"));
		WaitFor(host, "GameplayScreen(Clone)", 8);
		Assert.InRange(int.Parse(TestGame.Shown(host, "TimerCount")), 8, 10);

		// The share done is not offered again, in this run or the next.
		Assert.False(FreeCoinsAwardManager.Instance.totalinternetsharingevents[1].IsAvailable);
		TestGame.AtMainMenu(prefs: prefs);
		Assert.False(FreeCoinsAwardManager.Instance.totalinternetsharingevents[1].IsAvailable);
		Assert.True(FreeCoinsAwardManager.Instance.totalinternetsharingevents[0].IsAvailable);
	}

	[Fact]
	public void ABoardShotScoresOneAndThreeDirectBasketsInARowGiveTheComboBonus()
	{
		List<string> printed = new List<string>();
		GameHost host = Playing("TImeAttack", printed: printed);
		Throw(host, 400);
		Assert.Equal(ScoreMode.Normal, ScoreManager.instance.scoreMode);
		Assert.Equal("1", TestGame.Shown(host, "ScoreCount"));
		Throw(host, 250);
		Throw(host, 250);
		Assert.Equal("10", TestGame.Shown(host, "ScoreCount"));
		Assert.DoesNotContain("[screen] Popups(Clone)", printed);
		// The third Direct in a row: 3 points times the multiplier 3, plus the 3-combo bonus of 5.
		Throw(host, 250);
		Assert.Equal("24", TestGame.Shown(host, "ScoreCount"));
		Assert.Contains("[screen] Popups(Clone)", printed);
	}

	[Fact]
	public void TwoBasketsScoredTogetherEachAddTheAmountTheyShow()
	{
		GameHost host = Playing("TImeAttack");
		RestingBall(host);
		List<Vector2> balls = Balls(host);
		balls.Sort((a, b) => a.x.CompareTo(b.x));
		// A direct shot from the right (+3) and a board shot from the middle (+1), flicked together.
		host.Swipe(balls[2].x, balls[2].y, balls[2].x - 87f, balls[2].y + 234f);
		host.Swipe(balls[1].x, balls[1].y, balls[1].x + 2f, balls[1].y + 400f);
		host.Wait(3);
		Assert.Equal("4", TestGame.Shown(host, "ScoreCount"));
	}
}
