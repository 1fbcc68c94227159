/*
 * Drives the store, coin, character, language, stats and leaderboard menus through a GameHost.
 * Each test starts at the main menu, clicks named items, swipes to change pages and waits so
 * screens can open and counters can finish animating. Results are read back in two ways: on-screen
 * text through TestGame.Shown, and stored ints through Saved. A test that must prove something
 * persists passes one prefs file from TestGame.NewPrefs to a second TestGame.AtMainMenu. The
 * assertions expect a fresh save to hold 500 coins, with the first arena and first ball owned and
 * selected.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The menus of the store, coins, character, language, stats and local leaderboards, each run from
/// the main menu with the typed commands' calls, and the rules they rest on.
/// </summary>
public class ShopAndCoinsTests
{
	/// <summary>
	/// Reads a stored int through the save manager, with 0 and true as the other arguments; the
	/// tests write stats through the same method with false. A key never written reads as 0 in the
	/// assertions, so a 0 stands for "not bought" or "not selected".
	/// </summary>
	static int Saved(string key)
	{
		return GameSaveManager.instance.UpdateIntDataInDevice(key, 0, true);
	}

	/// <summary>
	/// A right-to-left swipe across the middle of the screen moves forward one item page; the tests
	/// swipe from 100 to 500 to move back. The half-second wait lets the page settle before the
	/// next click or read.
	/// </summary>
	static void NextPage(GameHost host)
	{
		host.Swipe(500, 480, 100, 480);
		host.Wait(0.5f);
	}

	/// <summary>
	/// Leaves the host on the store's first tab, which opens on the arena pages. A null prefs runs
	/// on whatever file TestGame.AtMainMenu picks, so such tests check nothing after a restart.
	/// </summary>
	static GameHost OpenStore(string prefs = null)
	{
		GameHost host = TestGame.AtMainMenu(prefs: prefs);
		host.Click("Store");
		host.Wait(1);
		return host;
	}

	[Fact]
	public void StoreBuysAnArenaAndABallWithCoinsAndSendsTooFewCoinsToTheCoinScreen()
	{
		string prefs = TestGame.NewPrefs();
		GameHost host = OpenStore(prefs);
		// A fresh save owns the first arena and ball and has them selected: their pages offer nothing.
		Assert.Equal("Selected", TestGame.Shown(host, "UnlockEnvironmentText0"));
		Assert.Null(host.FindItem("BuyBtn"));
		Assert.Equal("Unlocked", TestGame.Shown(host, "PostText"));
		// Sets the coins before paging. The assertions then expect 500 left after the arena is
		// bought and 0 after the 500-coin ball, so the same total pays for both items.
		InGameCoinManager.instance.UpdateTotalCoinValue(500);
		NextPage(host);
		host.Click("BuyBtn");
		host.Wait(1.5f);
		Assert.Equal("Selected", TestGame.Shown(host, "UnlockEnvironmentText1"));
		Assert.Equal("500", TestGame.Shown(host, "TotalCoinText"));

		// Switches to the ball tab, which opens on its first page, ClassicBall, again owned and
		// selected.
		host.Click("SelectBall");
		host.Wait(1);
		Assert.Contains("  items: ClassicBall, FireBall, IceBall, GoldBall", host.Show());
		Assert.Equal("Selected", TestGame.Shown(host, "UnlockBallText0"));
		Assert.Null(host.FindItem("BuyBtn"));
		NextPage(host);
		Assert.Equal("500", TestGame.Shown(host, "ItemPrice"));
		host.Click("BuyBtn");
		host.Wait(1.5f);
		Assert.Equal("0", TestGame.Shown(host, "TotalCoinText"));
		Assert.Equal("Selected", TestGame.Shown(host, "UnlockBallText1"));
		Assert.Equal("Select", TestGame.Shown(host, "UnlockBallText0"));
		Assert.Equal("Unlock", TestGame.Shown(host, "UnlockBallText2"));
		// All three stores happen at purchase time: ball 1 becomes owned, arena 1 becomes selected
		// and the coins drop to 0.
		Assert.Equal(1, Saved("BallisAvailable1"));
		Assert.Equal(1, Saved("EnvironmentisSelected1"));
		Assert.Equal(0, Saved("TotalAvailableCoin"));
		// Paging back to the first ball leaves the ball just bought selected.
		host.Swipe(100, 480, 500, 480);
		host.Wait(0.5f);
		Assert.Equal("Selected", TestGame.Shown(host, "UnlockBallText1"));
		Assert.Equal(0, Saved("BallisSelected0"));

		// Two pages forward from ball 1 reach ball 2. With no coins, its buy button opens only the
		// coin screen, which replaces the store and buys nothing.
		NextPage(host);
		NextPage(host);
		host.Click("BuyBtn");
		host.Wait(1);
		Assert.Equal(new[] { "CoinPurchase(Clone)" }, TestGame.ScreenNames(host));
		host.Click("BackBG");
		host.Wait(1);
		Assert.Contains("ShopScreen_1(Clone)", TestGame.ScreenNames(host));
		Assert.Equal(0, Saved("BallisAvailable2"));

		// The next start dresses the court in the arena bought, down to its seventh material.
		TestGame.AtMainMenu(prefs: prefs);
		// Restarting with the same prefs rebuilds the court from the saved arena choice. Material
		// 7 carrying arena 1's first texture shows the choice reached the last material set.
		BallandEnvironmentManager bem = BallandEnvironmentManager.instance;
		Assert.Same(bem.TotalEnvironments[1].EnvironmentTexture1, bem.EnvironmentMaterial7.mainTexture);
	}

	[Fact]
	public void EachTabOpensOnTheOfferOfItsFirstPage()
	{
		// Switching tabs resets the page. On the ball tab the third page costs 1000. The arena
		// tab's first page is already owned, so it shows no price, and the add-ups tab's first
		// page shows 500 with a ten-video counter.
		GameHost host = OpenStore();
		host.Click("SelectBall");
		host.Wait(1);
		NextPage(host);
		NextPage(host);
		Assert.Equal("1000", TestGame.Shown(host, "ItemPrice"));
		host.Click("SelectEnvironment");
		host.Wait(1);
		Assert.Null(TestGame.Shown(host, "ItemPrice"));
		host.Click("SelectAddups");
		host.Wait(1);
		Assert.Equal("500", TestGame.Shown(host, "ItemPrice"));
		Assert.Equal("Watch 10", TestGame.Shown(host, "AdsObject6"));
	}

	[Fact]
	public void AnOwnedBallIsSelectedByItsButtonAndTheChoiceIsKept()
	{
		string prefs = TestGame.NewPrefs();
		GameHost host = OpenStore(prefs);
		host.Click("SelectBall");
		host.Wait(1);
		host.Click("BuyBtn");
		host.Wait(0.5f);
		NextPage(host);
		host.Click("BuyBtn");
		host.Wait(1.5f);
		Assert.Equal("Select", TestGame.Shown(host, "UnlockBallText0"));
		host.Swipe(100, 480, 500, 480);
		host.Wait(0.5f);
		// Clicking the item of a ball already owned selects it without a purchase, and the other
		// owned ball drops back to "Select".
		host.Click("ClassicBall");
		Assert.Equal("Selected", TestGame.Shown(host, "UnlockBallText0"));
		Assert.Equal("Select", TestGame.Shown(host, "UnlockBallText1"));

		// Reopening from the same prefs proves the selection, not only the ownership, was saved.
		host = OpenStore(prefs);
		host.Click("SelectBall");
		host.Wait(1);
		Assert.Equal("Selected", TestGame.Shown(host, "UnlockBallText0"));
		Assert.Equal("Select", TestGame.Shown(host, "UnlockBallText1"));
		Assert.Equal("Unlock", TestGame.Shown(host, "UnlockBallText2"));
	}

	[Fact]
	public void UpgradesForCoinsTimeAndLifeRaiseTheirLevelAndPrice()
	{
		GameHost host = TestGame.AtMainMenu();
		// 1500 coins pay for three 500-coin level-one upgrades on the first three add-up pages
		// (coin, time and life) and leave 500. Each page's next level then costs 1000.
		InGameCoinManager.instance.UpdateTotalCoinValue(1500);
		host.Click("Store");
		host.Wait(1);
		host.Click("SelectAddups");
		host.Wait(1);
		Assert.Equal("Upgrade for 500", TestGame.Shown(host, "CoinUpgradeValue"));
		host.Click("BuyBtn");
		NextPage(host);
		host.Click("BuyBtn");
		NextPage(host);
		host.Click("BuyBtn");
		host.Wait(0.2f);

		Assert.Equal(500, InGameCoinManager.instance.TotalCoinsInGame);
		foreach (string kind in new[] { "Coin", "Time", "Life" })
		{
			Assert.Equal("Upgrade for 1000", TestGame.Shown(host, kind + "UpgradeValue"));
			Assert.Equal("Bonus(LV1 + 20% " + kind + ")", TestGame.Shown(host, kind + "UpgradeDetail"));
			Assert.Equal(1, Saved(kind + "Upgrades"));
		}
		Assert.Equal("1000", TestGame.Shown(host, "ItemPrice"));
		Assert.Equal("500", TestGame.Shown(host, "TotalCoinText"));

		// Too few coins for the next level: the coin screen, then back to the same tab. Three more coin
		// upgrades reach the top level, and the page offers nothing more.
		host.Swipe(100, 480, 500, 480);
		host.Swipe(100, 480, 500, 480);
		host.Wait(0.5f);
		host.Click("BuyBtn");
		host.Wait(1);
		Assert.Equal(new[] { "CoinPurchase(Clone)" }, TestGame.ScreenNames(host));
		// The new total is set while the coin screen is open; going back must land on the add-ups
		// tab for the next clicks to hit its buy button.
		InGameCoinManager.instance.UpdateTotalCoinValue(6500);
		host.Click("BackBG");
		host.Wait(1.5f);
		// The three buys spend all 6500 coins and reach level 4. That is the top level: the page
		// then has no buy button and no price, only "Upgraded".
		for (int i = 0; i < 3; i++)
			host.Click("BuyBtn");
		host.Wait(1.5f);
		Assert.Equal(4, Saved("CoinUpgrades"));
		Assert.Equal("0", TestGame.Shown(host, "TotalCoinText"));
		Assert.Null(host.FindItem("BuyBtn"));
		Assert.Null(TestGame.Shown(host, "ItemPrice"));
		Assert.Equal("Upgraded", TestGame.Shown(host, "PostText"));
	}

	[Fact]
	public void WatchedVideosCountDownToAFreeBall()
	{
		GameHost host = OpenStore();
		host.Click("SelectBall");
		host.Wait(1);
		NextPage(host);
		// Ball 1 needs three videos; each watch lowers the shown count. After two the ball is
		// still locked, and the third unlocks and selects it without touching the 500 coins.
		Assert.Equal("Watch 3", TestGame.Shown(host, "AdsObject6"));
		host.Click("WatchVideoBtn");
		host.Wait(0.2f);
		Assert.Equal("Watch 2", TestGame.Shown(host, "AdsObject6"));
		host.Click("WatchVideoBtn");
		host.Wait(0.2f);
		Assert.Equal("Unlock", TestGame.Shown(host, "UnlockBallText1"));
		host.Click("WatchVideoBtn");
		host.Wait(0.2f);
		Assert.Equal("Selected", TestGame.Shown(host, "UnlockBallText1"));
		Assert.Equal("500", TestGame.Shown(host, "TotalCoinText"));
		Assert.Equal(3, GameSaveManager.instance.GetVideoCount(2, "BallSelectionScreen"));
		Assert.Equal(1, Saved("BallisAvailable1"));
	}

	[Fact]
	public void TwoVideosOnAnUpgradePageBuyItsNextLevel()
	{
		GameHost host = OpenStore();
		host.Click("SelectAddups");
		host.Wait(1);
		// On the coin-upgrade page two videos raise the level from 0 to 1 as a purchase would,
		// while the 500 coins stay untouched.
		host.Click("WatchVideoBtn");
		host.Wait(0.2f);
		Assert.Equal(0, MainGameManager.instance.CoinUpgrades.currentUpgrade);
		host.Click("WatchVideoBtn");
		host.Wait(0.2f);
		Assert.Equal(1, MainGameManager.instance.CoinUpgrades.currentUpgrade);
		Assert.Equal("Upgrade for 1000", TestGame.Shown(host, "CoinUpgradeValue"));
		Assert.Equal(500, InGameCoinManager.instance.TotalCoinsInGame);
	}

	[Fact]
	public void CoinPacksAddCoinsOnlyWhenTheStorePays()
	{
		List<string> printed = new List<string>();
		GameHost host = TestGame.AtMainMenu();
		host.Print = printed.Add;
		host.Click("AddCoins");
		host.Wait(1);
		// With purchases unpaid, the pack adds nothing and the coin-award screen never opens.
		host.Click("GetCoin1");
		host.Wait(1.5f);
		Assert.Equal(500, InGameCoinManager.instance.TotalCoinsInGame);
		Assert.DoesNotContain("[screen] AddCoin(Clone)", printed);

		// The paid flag is static on the native layer. Resetting it in finally keeps a failing
		// click from leaving purchases paid for the tests that follow.
		NativeBridge.NativeLayer.PurchasesPaid = true;
		try
		{
			host.Click("GetCoin3");
			host.Wait(0.5f);
		}
		finally
		{
			NativeBridge.NativeLayer.PurchasesPaid = false;
		}
		// The 6000-coin pack is stored at once, 500 + 6000 = 6500. The shown total only reaches
		// 6500 after the award animation, by which time the award screen has closed.
		Assert.Equal("+6000", TestGame.Shown(host, "CoinValue"));
		Assert.Equal(6500, Saved("TotalAvailableCoin"));
		host.Wait(1.5f);
		Assert.Equal("6500", TestGame.Shown(host, "TotalCoinText"));
		Assert.DoesNotContain("AddCoin(Clone)", TestGame.ScreenNames(host));
	}

	[Fact]
	public void TheCoinScreenPaysForAVideoNotForAnUnansweredRatingAndGoesBack()
	{
		GameHost host = TestGame.AtMainMenu();
		host.Click("AddCoins");
		host.Wait(1);
		Assert.Equal("Any coin purchase removes ads", TestGame.Shown(host, "RemoveAddsMessage"));
		host.Click("GetCoinAds");
		host.Wait(0.5f);
		Assert.Equal("+500", TestGame.Shown(host, "CoinValue"));
		host.Wait(1.5f);
		Assert.Equal("1000", TestGame.Shown(host, "TotalCoinText"));

		// A rating the player has not answered pays nothing and leaves the rating flag at 0.
		host.Click("RateAndReview");
		host.Wait(0.5f);
		Assert.Equal(1000, Saved("TotalAvailableCoin"));
		Assert.Equal(0, Saved("RateApp"));

		// Going back returns to the main menu with the video's coins still shown.
		host.Click("BackBG");
		host.Wait(1);
		Assert.Equal("1000", TestGame.Shown(host, "TotalCoinText"));
		Assert.Contains("MainMenu_1(Clone)", TestGame.ScreenNames(host));
	}

	[Fact]
	public void FreeCoinsOnlineOpenTheFreeCoinsScreenWhoseVideoPays()
	{
		GameHost host = OpenStore();
		host.Click("FreeCoins");
		host.Wait(1);
		Assert.Equal(new[] { "FreeCoinsScreen(Clone)" }, TestGame.ScreenNames(host));
		// A second tap while the video runs is not taken.
		host.Click("FreeCoins");
		host.Click("FreeCoins");
		host.Wait(1);
		Assert.Equal("+500", TestGame.Shown(host, "CoinValue"));
		host.Wait(1.5f);
		Assert.Equal("1000", TestGame.Shown(host, "TotalCoinText"));
		host.Click("BackBG");
		host.Wait(1);
		Assert.Contains("ShopScreen_1(Clone)", TestGame.ScreenNames(host));
		Assert.Equal("1000", TestGame.Shown(host, "TotalCoinText"));
	}

	[Fact]
	public void FreeCoinsOfflineRunTheVideoOverTheStore()
	{
		GameHost host = OpenStore();
		// Once no internet connection is required, the free-coin button plays the video straight
		// over the store. No free-coins screen opens, and the coins are both shown and saved.
		GameSaveManager.instance.IsInternetConnectionRequired = false;
		host.Click("FreeCoins");
		host.Wait(0.5f);
		Assert.Contains("ShopScreen_1(Clone)", TestGame.ScreenNames(host));
		Assert.Equal("1000", TestGame.Shown(host, "TotalCoinText"));
		Assert.Equal(1000, Saved("TotalAvailableCoin"));
	}

	[Fact]
	public void TheMainMenuFreeCoinVideoAddsCoinsToTheTotal()
	{
		GameHost host = TestGame.AtMainMenu();
		host.Click("FreeCoinBtn");
		host.Wait(0.2f);
		Assert.Equal("1000", TestGame.Shown(host, "TotalCoinText"));
		Assert.Equal(1000, Saved("TotalAvailableCoin"));
	}

	[Fact]
	public void TheChosenCharacterShowsOnTheMainMenuAndIsKept()
	{
		string prefs = TestGame.NewPrefs();
		GameHost host = TestGame.AtMainMenu(prefs: prefs);
		// A fresh save shows no character name. Picking Character2 sets both the name text and the
		// avatar texture on the main menu's button.
		Assert.Null(TestGame.Shown(host, "CharacterName"));
		host.Click("CharacterSelect");
		host.Wait(1);
		host.Click("Character2");
		host.Wait(1);
		Assert.Equal("Jenny", TestGame.Shown(host, "CharacterName"));
		Assert.Equal("AvatarJenny", host.FindItem("CharacterSelect").GetComponent<GUITexture>().texture.name);

		host = TestGame.AtMainMenu(prefs: prefs);
		Assert.Equal("Jenny", TestGame.Shown(host, "CharacterName"));
		Assert.Equal("AvatarJenny", host.FindItem("CharacterSelect").GetComponent<GUITexture>().texture.name);
	}

	[Fact]
	public void EachLanguageChangesTheTextsIsSavedAndIsRestoredAtTheNextStart()
	{
		string prefs = TestGame.NewPrefs();
		GameHost host = TestGame.AtMainMenu(prefs: prefs);
		// Columns: the button clicked, the name GetLanguage then returns, and the coin screen's
		// text in that language. Persian comes last, so the restart below must restore Persian.
		string[,] languages =
		{
			{ "SpanishBtn", "Spanish", "Descubre más juegos" },
			{ "GermanBtn", "German (Germany)", "Entdecke weitere Spiele" },
			{ "FrenchBtn", "French", "Découvre d'autres jeux" },
			{ "ItalianBtn", "Italian (Italy)", "Scopri altri giochi" },
			{ "DefaultBtn", "English (United States)", "Check out more games" },
			{ "PesianBtn", "Persian (Iran)", "بازی‌های دیگر را ببین" },
		};
		// Each pass reopens the language screen, picks one language and reads the result on the
		// coin screen. This shows the switch reaches screens opened after it.
		for (int i = 0; i < languages.GetLength(0); i++)
		{
			host.Click("LanguageBtn");
			host.Wait(1);
			// Only the buttons the screen's code uses take clicks.
			Assert.Contains("  items: DefaultBtn, FrenchBtn, GermanBtn, ItalianBtn, PesianBtn, SpanishBtn, BackBG", host.Show());
			host.Click(languages[i, 0]);
			Assert.Equal(languages[i, 1], GameSaveManager.instance.GetLanguage());
			host.Click("BackBG");
			host.Wait(1);
			host.Click("AddCoins");
			host.Wait(1);
			Assert.Equal(languages[i, 2], TestGame.Shown(host, "RateToRemoveadd"));
			host.Click("BackBG");
			host.Wait(1);
		}

		host = TestGame.AtMainMenu(prefs: prefs);
		Assert.Equal(LanGuage.Persian, MainGameManager.instance.eLanguage);
		host.Click("AddCoins");
		host.Wait(1);
		Assert.Equal("بازی‌های دیگر را ببین", TestGame.Shown(host, "RateToRemoveadd"));
	}

	[Fact]
	public void StatsPagesShowEachModesSavedFigures()
	{
		string prefs = TestGame.NewPrefs();
		TestGame.AtMainMenu(prefs: prefs);
		GameSaveManager save = GameSaveManager.instance;
		// Figures are written straight into the save and read back after a restart. The stats
		// screen then shows what is stored rather than what a played round left in memory.
		save.UpdateIntDataInDevice("TimeAttackHighScore", 120, false);
		save.UpdateIntDataInDevice("SuddenDeathTotalTimesPlayed", 4, false);
		save.UpdateFloatDataInDevice("ChallengesLongestSession", 95.7f, false);
		save.UpdateIntDataInDevice("HighestCheckPoint", 3, false);

		GameHost host = TestGame.AtMainMenu(prefs: prefs);
		host.Click("Stats");
		host.Wait(1);
		Assert.Equal("120", TestGame.Shown(host, "TimeAttackHighScoreValue"));
		Assert.Equal("0", TestGame.Shown(host, "SuddenDeathHighScoreValue"));
		Assert.Equal("4", TestGame.Shown(host, "SuddenDeathTimesPlayedValue"));
		// 95.7 seconds shows as "95 Sec": the fraction is cut off, not rounded. The Sudden Death
		// high score was never written and shows 0.
		Assert.Equal("95 Sec", TestGame.Shown(host, "ChallengesLongestSessionValue"));
		Assert.Equal("3", TestGame.Shown(host, "ChallengesHigestCheckPointValue"));

		StatsShoScroll pages = GameObject.Find("StatsPages(Clone)").GetComponent<StatsShoScroll>();
		// Three forward swipes reach page 3, where the pages' container rests at local x -2.
		NextPage(host);
		NextPage(host);
		NextPage(host);
		Assert.Equal(3, pages._CurPage);
		Assert.Equal(-2f, pages.transform.localPosition.x, 3);
	}

	[Fact]
	public void AFinishedRoundPostsItsScoreToTheLocalBoard()
	{
		GameHost host = TestGame.AtMainMenu();
		host.Click("TImeAttack");
		host.Wait(1);
		host.Click("PlayBG");
		// Seventy seconds is past the round's time-up offer. Skipping it ends the round with no
		// baskets, so the board stores a score of 0.
		host.Wait(70);
		host.Click("SkipBG");
		host.Wait(1);
		Assert.Contains("GameOverScreen(Clone)", TestGame.ScreenNames(host));
		Assert.Contains("\"Score\":0", MonetizationHelper.ScoreHandler.Instance.GetScoreDataFor("TimeAttack"));
	}

	[Fact]
	public void EachBoardListsItsEntriesBestFirstAndClearEmptiesThem()
	{
		GameHost host = TestGame.AtMainMenu();
		// Each request is "mode_score". The boards expect mode 1 to be Time Attack and mode 2
		// Sudden Death, and list entries from the highest score down: 50, 40, 30 for Time Attack.
		foreach (string score in new[] { "1_30", "1_50", "2_7", "1_40" })
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Score, score);
		host.Click("Scores");
		host.Wait(1);
		host.Click("TimeAttack");
		host.Wait(1);
		Assert.StartsWith("1. 50 ", TestGame.Shown(host, "Row1"));
		Assert.StartsWith("2. 40 ", TestGame.Shown(host, "Row2"));
		Assert.StartsWith("3. 30 ", TestGame.Shown(host, "Row3"));
		Assert.Null(TestGame.Shown(host, "Row4"));
		host.Click("BackBG");
		host.Wait(1);
		host.Click("SuddenDeath");
		host.Wait(1);
		Assert.StartsWith("1. 7 ", TestGame.Shown(host, "Row1"));
		Assert.Null(TestGame.Shown(host, "Row2"));

		host.Click("BackBG");
		host.Wait(1);
		// Clear empties every board. The Time Attack board still opens with its header but has no
		// rows.
		host.Click("ClearBG");
		host.Click("TimeAttack");
		host.Wait(1);
		Assert.Equal("TIME ATTACK", TestGame.Shown(host, "HeaderText"));
		Assert.Null(TestGame.Shown(host, "Row1"));
	}
}
