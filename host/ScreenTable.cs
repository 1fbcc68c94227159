/*
 * Screens holds one line per screen in the form "names : class : items". Parse turns each line
 * into an Entry listing the screen's alternative prefab names, its class, its clickable item
 * names, which of those items are toggles, and which screen fields are bound to which item.
 * ArrayLengths is read by name when SceneFiller sizes an empty array field.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The screens the scripts load by name: prefab name(s), the screen's class and the item names its
/// click handler compares. An item token "Name=FieldA,FieldB" also binds those fields of the screen
/// to the item, and "=FieldA,FieldB" leaves them empty on that screen; "~Name" makes the item a
/// GUIToggleButton.
/// </summary>
public static class ScreenTable
{
	/// <summary>
	/// For example, "GameplayScreen : GameplayScreenGUIItemsManager : PauseBG=pausebutton" gives
	/// Names [GameplayScreen], Items [PauseBG] and maps field pausebutton to PauseBG. A line is
	/// split on ':', so no part may contain a colon; names such as "Are You Sure" keep their spaces
	/// because only items are split on spaces.
	/// </summary>
	public static readonly string[] Screens =
	{
		"LoadingScreen : LoadingScreenGUIItemsManager :",
		"MainMenu_1 | MainMenu(ForAndroid) : MainScreenGUIItemsManager : TImeAttack SuddenDeath Challenge AddCoins=AddCoin,AddCoinTexture RemoveAds=_RemoveAdsObjBtn,Removeadstexture CharacterSelect=CharacterSelectItemButton,CharacterSelectTexture"
			+ " MusicOff MusicOn SFXOff SFXOn Scores Stats Store Games++ Achievement=AchievementButton CreditsButton MusicSelection=MusicSelectionButton"
			+ " LanguageBtn FreeCoinBtn SettingBtn=SettingButton ~SFXBtn ~MusicBtn",
		"SelectionScreen : SelectionScreenGUIItemsManager : PlayBG=PlayButton SelectBall SelectEnvironment BackBG",
		"CountDown3 : Countdown3GUIItemsManager :",
		"CountDown2 : Countdown2GUIItemsManager :",
		"CountDown1 : Countdown1GUIItemsManager :",
		"CountDownGO : CountdownGOGUIItemsManager :",
		"GameplayScreen : GameplayScreenGUIItemsManager : PauseBG=pausebutton",
		"PauseScreen : PauseScreenGUIItemsManager : ResumeButtonBG=ResumeBUtton RetryButtonBG=RetryButton MenuButtonBG MusicOff MusicOn SFXOff SFXOn NextButton(Game) PreviousButton(Game) PlayPauseButton",
		"TimeorLifeUpScreen : TimeorLifeScreenGUIItemsManager :",
		"GetMoreTimesScreen | GetMoreScreen : GetMoreTimeGUIItemsManager : GetNow1 GetNow2 WatchVideo=VideoBtn GetNow3=ExtraFreeButton AddCoins=AddCoin,_AddCoinBtn SkipBG=_SkipBtn",
		"GameOverScreen | GameOverScreen2 : GameOverScreenGUIItemsManager : RetryButtonBG=RetryBUtton MenuButtonBG=MenuButton StoreBG WatchVideoBtn=watchVideoBtn BuyBtn=BuyNowBtn",
		"ChallengeModeDetails : ChallengeDetailsGUIItemsManager : ChallengeDetailBG",
		"CheckPointScreen : CheckPointGUIItemsManager : YesButton NoButton AddCoins=AddCoin BackBG",
		"CoinPurchase : CoinPurchaseGUIItemsManager : GetCoin1 GetCoin2 GetCoin3 GetCoin4 GetCoin5 GetCoin6 GetCoinAds RateAndReview FreeBG=_FreeBtn BackBG",
		"CoinPurchaseforSystem : CoinPurchageForSystem : BackBG",
		"ShopScreen_1 | ShopScreen : ShopScreenGUIItemsManager : BackBG FreeCoins=_FreeBtn SelectBall SelectEnvironment SelectAddups WatchVideoBtn BuyBtn AddCoin=Addcoin,_AddCoinBtn PlayBG=PlayButton",
		"BallSelectionScreen : ShoScroll : =CoinUpgradeButton,TimeUpgradeButton,LifeUpgradeButton",
		"EnvionmentSelectionScreen : ShoScroll : =CoinUpgradeButton,TimeUpgradeButton,LifeUpgradeButton",
		"AddupsSelectionScreen : ShoScroll : CoinUpgrade=CoinUpgradeButton,UpGradeBtn1 TimeUpgrade=TimeUpgradeButton,UpgradeBtn2 LifeUpgrade=LifeUpgradeButton,UpGradeBtn3",
		"StatsScreen : StatsScreenGUIItemsManager : BackBG",
		"StatsPages : StatsShoScroll :",
		"CreditsPage : CreditsGUIItemsManager : BackBG",
		"AvatarSelectionScreen : AvatarSelectionGUIItemsManager : BackBG",
		"LanguageSelection : LanguageSelection : DefaultBtn=_CurrentSelected FrenchBtn GermanBtn ItalianBtn=ItelianBtn PesianBtn=PersianBtn SpanishBtn BackBG",
		"MusicSelectionOption : SongSelectionScreenGUIItemsManager :",
		"LeaderBoardSelection : SelectLeaderBoardScreenGUIItemsManager : TimeAttack SuddenDeath Challenges ClearBG BackBG",
		"LeaderBoard : LeaderBoardScreenGUIItemsManager : BackBG",
		"Are You Sure : AlertGUIItemsManager : Yes No",
		"Popups : PopupsScreenGUIItemsManager :",
		"AddCoin : AddCoins :",
		"FreeCoinsScreen : FreeCoinsScreen : FreeCoins BackBG",
		"GetFreeBall : GetFreeBall : FreeButton SelectButton BackBG",
		"AddLifeOrTIme : AddLifeOrTIme :",
		"ProcessingScreen : ProcessingScreen :",
		"MicStatusPoUp : MicStatusPoUp : BackBG",
	};

	/// <summary>Lengths of the component and object arrays the screens index (element i is named field+i).</summary>
	public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>
	{
		{ "PopupsTexture", 2 },
		{ "_FundValues", 6 },
		{ "UnlockBallButton", 4 }, { "UnlockEnvironmentButton", 4 }, { "UnlockEnvironmentText", 4 }, { "EnvironmentValue", 4 }, { "EnvironmentBGTexture", 4 }, { "EnvGoldBar", 4 },
		{ "UnlockBallText", 4 }, { "BallValue", 4 }, { "BallBGTexture", 4 }, { "BallGoldBar", 4 },
		{ "CoinEnergyFill", 4 }, { "TimeEnergyFill", 4 }, { "LifeEnergyFill", 4 },
	};

	/// <summary>
	/// This is one parsed Screens line; Items, Toggles and FieldToItem start empty so that screens
	/// with no items still give usable collections.
	/// </summary>
	public class Entry
	{
		/// <summary>
		/// These are the alternatives listed with '|', trimmed, such as "MainMenu_1" and
		/// "MainMenu(ForAndroid)".
		/// </summary>
		public string[] Names;
		public string Class;
		public List<string> Items = new List<string>();
		/// <summary>
		/// Every toggle is also in Items, taken from tokens that began with "~".
		/// </summary>
		public HashSet<string> Toggles = new HashSet<string>();
		/// <summary>
		/// A field listed after an empty item name maps to "", which SceneFiller reads as "leave
		/// this field unassigned".
		/// </summary>
		public Dictionary<string, string> FieldToItem = new Dictionary<string, string>();
	}

	public static List<Entry> Parse()
	{
		List<Entry> list = new List<Entry>();
		foreach (string line in Screens)
		{
			// Every line needs two colons, even with no items: "LoadingScreen :
			// LoadingScreenGUIItemsManager :" gives an empty third part and no tokens.
			string[] parts = line.Split(':');
			Entry e = new Entry();
			e.Names = Array.ConvertAll(parts[0].Split('|'), s => s.Trim());
			e.Class = parts[1].Trim();
			string items = parts[2].Trim();
			// Empty entries are dropped, so double spaces left by string concatenation add no
			// blank items.
			foreach (string token in items.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			{
				string t = token;
				// The "~" is stripped before splitting on '=', so "~SFXBtn" yields item SFXBtn
				// marked as a toggle.
				bool toggle = t.StartsWith("~");
				if (toggle)
					t = t.Substring(1);
				string[] kv = t.Split('=');
				// A token like "=CoinUpgradeButton,TimeUpgradeButton" adds no item and only binds
				// those fields to "".
				if (kv[0] != "")
					e.Items.Add(kv[0]);
				if (toggle)
					e.Toggles.Add(kv[0]);
				// Every field in the comma list maps to the same item:
				// "AddCoins=AddCoin,_AddCoinBtn" binds both fields to AddCoins. A field named
				// twice on a line keeps its last item.
				if (kv.Length > 1)
					foreach (string f in kv[1].Split(','))
						e.FieldToItem[f] = kv[0];
			}
			list.Add(e);
		}
		return list;
	}
}
