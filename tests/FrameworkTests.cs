/*
 * Runs the started game through GameHost to check the framework rules. Clicks wait until a screen
 * has settled and need an enabled button that responds to clicks. An unknown screen name leaves
 * the current screen in place. Saves read zero, 0f or empty until stored, and they survive a
 * restart on the same prefs file. Challenge progress round-trips through the score manager, and
 * native answers arrive a frame later.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: the screen framework, the save manager and the native bridge, each
/// through the start's scene.
/// </summary>
public class FrameworkTests
{
	[Fact]
	public void ClicksReachAScreenOnlyOnceItHasSettledAndThroughAnEnabledButton()
	{
		GameHost host = TestGame.Start();
		// Start returns before the main menu exists, so step frame by frame until its clone
		// appears.
		while (!TestGame.ScreenNames(host).Contains("MainMenu_1(Clone)"))
			host.Step();
		// The click finds the button and returns true, but the menu has only just appeared, so no
		// stats screen opens.
		Assert.True(host.Click("Stats"));
		host.Wait(1);
		Assert.DoesNotContain("StatsScreen(Clone)", TestGame.ScreenNames(host));

		GUIItemButton stats = host.FindItem("Stats").GetComponent<GUIItemButton>();
		// A disabled button and one with _RespondsToClick cleared must both swallow the click.
		stats.setDisabled(true);
		host.Click("Stats");
		stats.setDisabled(false);
		stats._RespondsToClick = false;
		host.Click("Stats");
		host.Wait(1);
		Assert.DoesNotContain("StatsScreen(Clone)", TestGame.ScreenNames(host));

		stats._RespondsToClick = true;
		host.Click("Stats");
		host.Wait(1);
		// Exactly one stats clone shows that the blocked clicks queued nothing.
		Assert.Equal(new[] { "StatsScreen(Clone)" }, TestGame.ScreenNames(host).FindAll(n => n.StartsWith("StatsScreen")));
		Assert.DoesNotContain("MainMenu_1(Clone)", TestGame.ScreenNames(host));
	}

	[Fact]
	public void AnUnknownScreenNameKeepsTheCurrentScreen()
	{
		GameHost host = TestGame.AtMainMenu();
		GameObject.Find("ScreenManager").GetComponent<ScreenManager>().LoadScreen("NoSuchScreen");
		host.Wait(1);
		Assert.Contains("MainMenu_1(Clone)", TestGame.ScreenNames(host));
	}

	[Fact]
	public void SavesReadZeroUntilStoredAndVideoCountsAdd()
	{
		string prefs = TestGame.NewPrefs();
		TestGame.AtMainMenu(prefs: prefs);
		GameSaveManager save = GameSaveManager.instance;
		// With true the call only reads: it returns the stored value and ignores the one passed.
		// The later read that passes 0 and gets 1 shows this, while false stores the value.
		Assert.Equal(0, save.UpdateIntDataInDevice("BallisAvailable3", 1, true));
		Assert.Equal(0f, save.UpdateFloatDataInDevice("TimeAttackTotalSession", 2f, true));
		Assert.Equal("", save.UpdateStringDataInDevice("InputName", "Tom", true));
		Assert.Equal("", save.GetLanguage());
		save.UpdateIntDataInDevice("BallisAvailable3", 1, false);
		// Counts are kept per page and per screen: two calls for page 2 give 2, and one call for
		// page 3 gives 1.
		save.SetVideoCount(1, 2, "BallSelectionScreen");
		save.SetVideoCount(1, 2, "BallSelectionScreen");
		save.SetVideoCount(1, 3, "BallSelectionScreen");

		TestGame.AtMainMenu(prefs: prefs);
		save = GameSaveManager.instance;
		Assert.Equal(1, save.UpdateIntDataInDevice("BallisAvailable3", 0, true));
		Assert.Equal(2, save.GetVideoCount(2, "BallSelectionScreen"));
		Assert.Equal(1, save.GetVideoCount(3, "BallSelectionScreen"));
		Assert.Equal(0, save.GetVideoCount(2, "EnvionmentSelectionScreen"));
	}

	[Fact]
	public void ChallengeProgressSavedIsReadBackByTheScoreManager()
	{
		TestGame.AtMainMenu();
		ScoreManager scores = ScoreManager.instance;
		scores.ResetChallengeModeValues();
		scores.CheckPointIndex = 4;
		scores.CheckPoint();
		// Zeroing these fields first proves that GetChallengeValues reloads what CheckPoint saved
		// for index 4 instead of leaving old values.
		scores.TargetScore = 0;
		scores.checkpointvalue = 0;
		scores.GetChallengeValues();
		Assert.Equal(20, scores.TargetScore);
		Assert.Equal(5, scores.Scorecounter);
		Assert.Equal(8, scores.checkpointvalue);
		Assert.Equal(4, scores.CheckPointIndex);
		Assert.Equal(40, scores.Timeindex);
	}

	[Fact]
	public void ANativeAnswerReachesTheCallbackOnTheNextFrame()
	{
		GameHost host = TestGame.AtMainMenu();
		List<string> answers = new List<string>();
		// A request that gets no answer, here MoreGames, never reaches its callback.
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, "", (type, id, status) => answers.Add(type + " " + status));
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.MoreGames, "", (type, id, status) => answers.Add(type + " " + status));
		Assert.Empty(answers);
		host.Step();
		host.Step();
		Assert.Equal(new[] { "Show_Video_Ads true" }, answers);
	}
}
