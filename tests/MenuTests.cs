/*
 * Plays the started game from its main menu with clicks, Escape presses, waits and app pause
 * events. It then checks screens by clone name, PlayerPrefs values, component state and the lines
 * TestGame.Native collects from the native bridge. PlayRoundToGameOver plays a Time Attack round
 * until its skip button appears and lands on a game over screen, and Screen finds a live screen by
 * prefab name. Tests that need saves to survive a restart pass the same NewPrefs path to each
 * start, because PlayerPrefs reads its file again when the path changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Credits, the settings popup, music and effects, the free-ball offer and the game over ball
/// offer, the back key, app pause and resume, the build variants, the native requests and the image
/// loader, each from the main menu of the start's scene with the typed commands' calls.
/// </summary>
public class MenuTests
{
	/// <summary>A Time Attack round from the main menu, let run out and skipped to game over.</summary>
	static void PlayRoundToGameOver(GameHost host, string gameOver = "GameOverScreen(Clone)")
	{
		host.Click("TImeAttack");
		host.Wait(1);
		host.Click("PlayBG");
		// Steps until SkipBG appears, capped at 2100 steps, so a round that never ends fails on
		// the click below instead of hanging.
		for (int i = 0; i < 70 * 30 && host.FindItem("SkipBG") == null; i++)
			host.Step();
		// The extra half second lets the new button settle, since clicks on a screen that has just
		// appeared are ignored.
		host.Wait(0.5f);
		Assert.True(host.Click("SkipBG"));
		host.Wait(1);
		Assert.Contains(gameOver, TestGame.ScreenNames(host));
	}

	static GameObject Screen(string name)
	{
		// Screens are instantiated from prefabs, so their objects carry the "(Clone)" suffix.
		return GameObject.Find(name + "(Clone)");
	}

	[Fact]
	public void CreditsOpenFromTheMainMenuAndBackReturns()
	{
		GameHost host = TestGame.AtMainMenu();
		host.Click("CreditsButton");
		host.Wait(1);
		// ScreenNames lists every open screen, so an exact match also shows that the main menu has
		// gone.
		Assert.Equal(new[] { "CreditsPage(Clone)" }, TestGame.ScreenNames(host));
		host.Click("BackBG");
		host.Wait(1);
		Assert.Equal(new[] { "MainMenu_1(Clone)" }, TestGame.ScreenNames(host));
	}

	[Fact]
	public void SettingsPopupLocksTheMainMenuUntilItCloses()
	{
		GameHost host = TestGame.AtMainMenu();
		host.Click("SettingBtn");
		host.Wait(1);
		Assert.Equal(new[] { "MainMenu_1(Clone)", "MicStatusPoUp(Clone)" }, TestGame.ScreenNames(host));
		GUIToggleButton effects = host.FindItem("SFXBtn").GetComponent<GUIToggleButton>();
		// These three clicks land on main menu buttons under the popup and must all be ignored: no
		// credits page opens, no music setting is saved, and the effects button gets no texture.
		host.Click("CreditsButton");
		host.Click("MusicOff");
		host.Click("SFXBtn");
		host.Wait(1);
		Assert.Equal(new[] { "MainMenu_1(Clone)", "MicStatusPoUp(Clone)" }, TestGame.ScreenNames(host));
		Assert.Equal("", PlayerPrefs.GetString("Music"));
		Assert.Null(effects.GetComponent<GUITexture>().texture);

		// Escape closes the popup and does not quit; the menu answers again once it has gone.
		host.Key("Escape");
		host.Wait(1);
		// The popup consumes this Escape; Escape quits only from the bare main menu.
		Assert.False(host.Quit);
		Assert.Equal(new[] { "MainMenu_1(Clone)" }, TestGame.ScreenNames(host));
		Assert.False(MainScreenGUIItemsManager.instance.IsMicScreen);
		host.Click("SFXBtn");
		// Clicking the effects button now swaps in its selected texture, which proves the menu
		// takes clicks again.
		Assert.Equal(effects._texSelectedState, effects.GetComponent<GUITexture>().texture);
		// Only what the popup took is given back: the music selection, off in the menu, stays off.
		host.Click("MusicSelection");
		host.Wait(1);
		Assert.Equal(new[] { "MainMenu_1(Clone)" }, TestGame.ScreenNames(host));
		host.Click("CreditsButton");
		host.Wait(1);
		Assert.Equal(new[] { "CreditsPage(Clone)" }, TestGame.ScreenNames(host));
	}

	[Fact]
	public void MusicAndEffectsButtonsOnTheMainMenuSwitchThemOffAndOn()
	{
		GameHost host = TestGame.AtMainMenu();
		AudioSource music = GameSaveManager.instance.equilisier.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.Equal("Track1", TestGame.Shown(host, "Equalizer clip"));
		// MusicOff stops the track and saves "MusicOff" under the Music key; MusicOn starts the
		// track again.
		host.Click("MusicOff");
		Assert.False(music.isPlaying);
		Assert.Equal("MusicOff", PlayerPrefs.GetString("Music"));
		host.Click("MusicOn");
		Assert.True(music.isPlaying);
		// The effects buttons switch both sound managers together.
		host.Click("SFXOn");
		Assert.False(SoundManager.instance.SoundOn);
		Assert.False(SecondSoundManager.instance.SoundOn);
		host.Click("SFXOff");
		Assert.True(SoundManager.instance.SoundOn);
		Assert.True(SecondSoundManager.instance.SoundOn);
		// The next track starts when the first one (three minutes) has ended.
		host.Wait(165);
		Assert.Equal("Track1", TestGame.Shown(host, "Equalizer clip"));
		host.Wait(10);
		Assert.Equal("Track2", TestGame.Shown(host, "Equalizer clip"));
		Assert.True(music.isPlaying);

		// The equaliser's sprite sheet (4 x 4 tiles) shows whole tiles: frame 9 is column 1, row 2.
		Animation sheet = GameSaveManager.instance.spritesheet;
		// Waits until the frame is outside column 0, so the x offset check below cannot pass on a
		// zero by chance.
		while (sheet.mainIndex % 4 == 0)
			host.Wait(0.1f);
		Vector2 offset = sheet.GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
		// The column is mainIndex % 4 and the row is the integer mainIndex / 4, with rows counting
		// down from 0.75. Frame 6 gives x 0.5 and y 0.5, compared to three decimals.
		Assert.Equal(sheet.mainIndex % 4 * 0.25f, offset.x, 3);
		Assert.Equal(0.75f - sheet.mainIndex / 4 * 0.25f, offset.y, 3);
	}

	[Fact]
	public void MusicSavedOffStaysOffOnTheNextStart()
	{
		string prefs = TestGame.NewPrefs();
		GameHost host = TestGame.AtMainMenu(prefs: prefs);
		host.Click("MusicOff");
		// A second start on the same prefs file reads the saved MusicOff, so the music starts
		// stopped.
		host = TestGame.AtMainMenu(prefs: prefs);
		Assert.False(GameSaveManager.instance.equilisier.GetComponent<AudioSource>().isPlaying);
		host.Wait(5);
		Assert.Equal("Track1", TestGame.Shown(host, "Equalizer clip"));
	}

	[Fact]
	public void TheFreeBallIsOfferedAtTheIntervalAndGivesTheBall()
	{
		GameHost host = TestGame.Start();
		// With the round counter set to 2, the next game over reaches the free-ball offer, and the
		// counter then starts again at 0.
		PlayerPrefs.SetInt("CurrentGamePlayIndex", 2);
		host.Wait(9);
		PlayRoundToGameOver(host);
		Assert.Equal(new[] { "GameOverScreen(Clone)", "GetFreeBall(Clone)" }, TestGame.ScreenNames(host));
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentGamePlayIndex"));
		BallHandling[] balls = BallandEnvironmentManager.instance.TotalBallsinGame;
		// The offered ball is taken to be the first one not yet available, which the video then
		// unlocks.
		int offered = Array.FindIndex(balls, b => !b.isAvailable);

		// The game over screen under the popup takes neither clicks nor the back key meanwhile.
		host.Key("Escape");
		host.Click("MenuButtonBG");
		host.Wait(1);
		Assert.Equal(new[] { "GameOverScreen(Clone)", "GetFreeBall(Clone)" }, TestGame.ScreenNames(host));

		// A second tap while the video runs is not taken.
		List<string> native = TestGame.Native(() =>
		{
			host.Click("FreeButton");
			host.Click("FreeButton");
			host.Wait(2);
		});
		Assert.Equal(new[] { "[native] Show_Video_Ads" }, native);
		Assert.True(balls[offered].isAvailable);
		host.Click("SelectButton");
		host.Wait(1);
		Assert.Equal(new[] { "GameOverScreen(Clone)" }, TestGame.ScreenNames(host));
		Assert.True(balls[offered].isSelected);
		// Selecting the ball stores 1 under BallisSelected plus the ball's index.
		Assert.Equal(1, PlayerPrefs.GetInt("BallisSelected" + offered));
		host.Click("MenuButtonBG");
		host.Wait(1);
		Assert.Equal(new[] { "MainMenu_1(Clone)" }, TestGame.ScreenNames(host));
	}

	[Fact]
	public void RoundsBelowTheIntervalAreCountedAndSavedWithoutAnOffer()
	{
		GameHost host = TestGame.Start();
		PlayerPrefs.SetInt("CurrentGamePlayIndex", 1);
		host.Wait(9);
		PlayRoundToGameOver(host);
		host.Wait(1);
		Assert.Equal(new[] { "GameOverScreen(Clone)" }, TestGame.ScreenNames(host));
		// The counter rises from 1 to 2 at game over without reaching the offer.
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentGamePlayIndex"));

		// Back from the store shows game over again, but no round was played.
		Assert.True(host.Click("StoreBG"));
		host.Wait(1);
		Assert.True(host.Click("BackBG"));
		host.Wait(2);
		Assert.Equal(new[] { "GameOverScreen(Clone)" }, TestGame.ScreenNames(host));
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentGamePlayIndex"));
	}

	[Fact]
	public void GameOverSuggestsALockedBallForVideosOrGold()
	{
		// A fresh save owns the first ball, so the offer is a ball that takes several videos.
		GameHost host = TestGame.Start();
		host.Wait(9);
		// The expected balance after buying is 5500 minus the ball price, so the fresh save and
		// the round together account for 500 coins beside these 5000.
		InGameCoinManager.instance.UpdateTotalCoinValue(5000);
		PlayRoundToGameOver(host);
		GameObject over = Screen("GameOverScreen");
		// The suggested ball is identified by matching its BallValue to the BallPrice text.
		BallHandling suggested = Array.Find(BallandEnvironmentManager.instance.TotalBallsinGame,
			b => b.BallValue.ToString() == over.transform.Find("BallPrice").GetComponent<GUIText>().text);
		Assert.False(suggested.isAvailable);
		GUIText videos = over.transform.Find("ReqVideoText").GetComponent<GUIText>();
		// The number of videos needed comes from BallTotalCountValue, indexed by the ball's page
		// number minus one because pages count from 1.
		int needed = MainGameManager.instance.BallTotalCountValue[suggested.PageNo - 1];
		Assert.Equal("Watch " + needed, videos.text);

		// Each watched video lowers the count shown and records one view for that page in the save
		// manager.
		host.Click("WatchVideoBtn");
		host.Wait(1);
		Assert.Equal("Watch " + (needed - 1), videos.text);
		Assert.Equal(1, GameSaveManager.instance.GetVideoCount(suggested.PageNo, "BallSelectionScreen"));

		host.Click("BuyBtn");
		host.Wait(1);
		Assert.True(suggested.isAvailable);
		Assert.Equal(5500 - suggested.BallValue, InGameCoinManager.instance.TotalCoinsInGame);
		Assert.Equal((5500 - suggested.BallValue).ToString(), over.transform.Find("TotalGoldTextMiddle").GetComponent<GUIText>().text);
		Assert.Null(host.FindItem("BuyBtn"));
	}

	[Fact]
	public void EscapeLeadsBackFromEveryScreenThatHandlesItAndQuitsFromTheMainMenu()
	{
		GameHost host = TestGame.AtMainMenu();
		PlayerPrefs.SetInt("CheckIndex", 4);
		string[][] menus =
		{
			new[] { "CreditsButton", "CreditsPage(Clone)" },
			new[] { "CharacterSelect", "AvatarSelectionScreen(Clone)" },
			new[] { "LanguageBtn", "LanguageSelection(Clone)" },
			new[] { "Stats", "StatsScreen(Clone)" },
			new[] { "Store", "ShopScreen_1(Clone)" },
			new[] { "AddCoins", "CoinPurchase(Clone)" },
			new[] { "SuddenDeath", "SelectionScreen(Clone)" },
		};
		// Each pair is a main menu button and the screen it opens; Escape from each screen must
		// return to the bare main menu.
		foreach (string[] menu in menus)
		{
			host.Click(menu[0]);
			host.Wait(1);
			Assert.Contains(menu[1], TestGame.ScreenNames(host));
			host.Key("Escape");
			host.Wait(1);
			Assert.Equal(new[] { "MainMenu_1(Clone)" }, TestGame.ScreenNames(host));
		}

		// A challenge from the fifth stage on starts at the check point screen; back is the selection.
		host.Click("Challenge");
		host.Wait(1);
		host.Click("PlayBG");
		host.Wait(1);
		Assert.Equal(new[] { "CheckPointScreen(Clone)" }, TestGame.ScreenNames(host));
		host.Key("Escape");
		host.Wait(1);
		Assert.Equal(new[] { "SelectionScreen(Clone)" }, TestGame.ScreenNames(host));
		host.Key("Escape");
		host.Wait(1);

		// In play: pause and back, the leave alert and back, the time offer and game over.
		host.Click("TImeAttack");
		host.Wait(1);
		host.Click("PlayBG");
		// Five seconds let the round get under way before Escape opens the pause screen.
		host.Wait(5);
		host.Key("Escape");
		host.Wait(1);
		Assert.Equal(new[] { "PauseScreen(Clone)" }, TestGame.ScreenNames(host));
		host.Click("MenuButtonBG");
		host.Wait(1);
		Assert.Contains("Are You Sure(Clone)", TestGame.ScreenNames(host));
		host.Key("Escape");
		host.Wait(1);
		Assert.Equal(new[] { "PauseScreen(Clone)" }, TestGame.ScreenNames(host));
		host.Key("Escape");
		host.Wait(1);
		Assert.Equal(new[] { "GameplayScreen(Clone)" }, TestGame.ScreenNames(host));
		// Waiting past the round's time ends the round and brings up the offer of more time;
		// Escape there declines it and goes to game over.
		host.Wait(62);
		Assert.Equal(new[] { "GetMoreTimesScreen(Clone)" }, TestGame.ScreenNames(host));
		host.Key("Escape");
		host.Wait(1);
		Assert.Equal(new[] { "GameOverScreen(Clone)" }, TestGame.ScreenNames(host));
		host.Key("Escape");
		host.Wait(1);
		Assert.Equal(new[] { "MainMenu_1(Clone)" }, TestGame.ScreenNames(host));

		// Escape on the bare main menu sends ApplicationQuit to the native layer and ends the run.
		List<string> native = TestGame.Native(() => host.Key("Escape"));
		Assert.Equal(new[] { "[native] ApplicationQuit" }, native);
		Assert.True(host.Quit);
	}

	[Fact]
	public void ResumingTheAppPutsThePlayTextureBackOnTheMusicButton()
	{
		GameHost host = TestGame.AtMainMenu();
		host.Click("SuddenDeath");
		host.Wait(1);
		host.Click("PlayBG");
		host.Wait(5);
		host.Click("PauseBG");
		host.Wait(1);
		PauseScreenGUIItemsManager pause = Screen("PauseScreen").GetComponent<PauseScreenGUIItemsManager>();
		GUITexture picture = pause.PlayPauseButton.GetComponent<GUITexture>();
		// Sending the app to the background changes the play/pause picture away from PlayTexture.
		host.AppPause(true);
		Assert.NotEqual(pause.PlayTexture, picture.texture);
		// A paused app gets no frames.
		float pausedAt = Time.time;
		host.Wait(3);
		Assert.Equal(pausedAt, Time.time);
		// Back from the background over the pause screen, the app shows a full-screen ad.
		Assert.Contains("[native] Show_FullScreen_Ads", TestGame.Native(() => host.AppPause(false)));
		// Resuming puts PlayTexture back on the picture and on both button states, and leaves the
		// equaliser sprite sheet disabled.
		Assert.Equal(pause.PlayTexture, picture.texture);
		Assert.Equal(pause.PlayTexture, pause.PlayPauseButton._texNormalState);
		Assert.Equal(pause.PlayTexture, pause.PlayPauseButton._texSelectedState);
		Assert.False(GameSaveManager.instance.spritesheet.enabled);

		// During play it shows none.
		host.Click("ResumeButtonBG");
		host.Wait(1);
		host.AppPause(true);
		Assert.DoesNotContain("[native] Show_FullScreen_Ads", TestGame.Native(() => host.AppPause(false)));
	}

	[Fact]
	public void ThePremiumBuildHidesRemoveAds()
	{
		// The argument picks the build variant the game starts as.
		GameHost host = TestGame.AtMainMenu("Premium");
		Assert.Null(host.FindItem("RemoveAds"));
		Assert.NotNull(host.FindItem("SettingBtn"));
		Assert.NotNull(host.FindItem("Achievement"));
		host.Click("AddCoins");
		host.Wait(1);
		// The coin purchase screen shows no remove-ads message in this build either.
		Assert.Null(TestGame.Shown(host, "RemoveAddsMessage"));
	}

	[Fact]
	public void TheCustomBuildUsesItsOwnMenuShopCoinAndGameOverScreens()
	{
		GameHost host = TestGame.AtMainMenu("Custom");
		// This variant's main menu is a different prefab, with no remove-ads, settings or
		// achievements buttons.
		Assert.Equal(new[] { "MainMenu(ForAndroid)(Clone)" }, TestGame.ScreenNames(host));
		Assert.Null(host.FindItem("RemoveAds"));
		Assert.Null(host.FindItem("SettingBtn"));
		Assert.Null(host.FindItem("Achievement"));
		host.Click("Store");
		host.Wait(1);
		Assert.Contains("ShopScreen(Clone)", TestGame.ScreenNames(host));
		host.Key("Escape");
		host.Wait(1);
		host.Click("AddCoins");
		host.Wait(1);
		Assert.Equal(new[] { "CoinPurchaseforSystem(Clone)" }, TestGame.ScreenNames(host));
		Assert.NotNull(Screen("CoinPurchaseforSystem").GetComponent<CoinPurchageForSystem>());
		host.Key("Escape");
		host.Wait(1);
		Assert.Equal(new[] { "MainMenu(ForAndroid)(Clone)" }, TestGame.ScreenNames(host));
		// Game over in this variant is its own prefab too, and its menu button returns to this
		// variant's main menu.
		PlayRoundToGameOver(host, "GameOverScreen2(Clone)");
		host.Click("MenuButtonBG");
		host.Wait(1);
		Assert.Equal(new[] { "MainMenu(ForAndroid)(Clone)" }, TestGame.ScreenNames(host));
	}

	[Fact]
	public void AchievementsAnalyticsAndAdsReachTheNativeLayer()
	{
		GameHost host = null;
		List<string> native = TestGame.Native(() =>
		{
			// Starting the host inside the capture also records the home page analytics sent on
			// reaching the main menu.
			host = TestGame.AtMainMenu();
			host.Click("Achievement");
			host.Click("Games++");
			host.Click("CreditsButton");
			host.Wait(1);
			host.Click("BackBG");
			host.Wait(1);
			host.Click("FreeCoinBtn");
			host.Click("SuddenDeath");
			host.Wait(1);
			host.Click("PlayBG");
			host.Wait(5);
			host.Click("PauseBG");
			host.Wait(1);
		});
		// Each expected line must appear somewhere in the capture; their order is not checked.
		foreach (string line in new[] { "GoogleAnalyticsScreen HomePage", "Show_Achievement Achievement", "MoreGames", "Send_Achievement 5",
			"Send_Flurry CreditsPage", "Send_Achievement 4", "GoogleAnalyticsScreen Credits", "Show_Video_Ads", "Send_Flurry PlaySuddenDeath",
			"GoogleAnalyticsEvent Mode_SuddenDeath_PlayStart", "Show_Banner_Top_Ads", "Show_FullScreen_Ads 2", "Hide_Banner_Ads" })
			Assert.Contains("[native] " + line, native);
	}

	[Fact]
	public void TheImageLoaderPutsTheFileAtTheUrlOnItsTexture()
	{
		GameHost host = TestGame.AtMainMenu();
		// A random temp file name keeps repeated or parallel runs apart.
		string file = Path.Combine(Path.GetTempPath(), "flick-test-" + Path.GetRandomFileName() + ".png");
		// A PNG's signature and header: 300 x 20 pixels.
		byte[] image = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 1, 44, 0, 0, 0, 20 };
		File.WriteAllBytes(file, image);
		try
		{
			GameObject banner = new GameObject("Banner");
			GUITexture picture = banner.AddComponent<GUITexture>();
			banner.AddComponent<MonetizationHelper.ImageLoader>().LoadFromURL(new Uri(file).AbsoluteUri);
			host.Step();
			Assert.Equal(300, picture.texture.width);
			Assert.Equal(20, picture.texture.height);
		}
		finally
		{
			// The temp file is deleted even when an assertion fails.
			File.Delete(file);
		}
	}
}
