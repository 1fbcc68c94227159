using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the two scenes as Unity would load them: scene 0 (loading) and scene 1 (the game scene with
/// its managers, court, camera, HUD, and one prefab per screen name).
/// Inspector data are plain values; the game's rules come from its code.
/// </summary>
public static class GameScene
{
	public static eEXTERNAL_Build_Type Build = eEXTERNAL_Build_Type.Free;

	static readonly List<GameObject> built = new List<GameObject>();
	static readonly List<GameObject> prefabs = new List<GameObject>();
	/// <summary>Paged screens (ScrollAndPaging): for each page, the name starts of the children on it.</summary>
	static readonly Dictionary<GameObject, string[][]> pages = new Dictionary<GameObject, string[][]>();

	// Court geometry (world units): balls rest against a low stop near the player, the hoop hangs ahead.
	public const float BallRadius = 0.08f;
	public static readonly Vector3 HoopPosition = new Vector3(0f, 1.2f, 3.2f);
	public static readonly Vector3 CameraPosition = new Vector3(0f, 0.75f, -0.7f);
	public const float CameraPitch = 12f;
	public const float Slope = 6f;

	/// <summary>The balls' surface; BallandEnvironmentManager sets it from the selected ball.</summary>
	static PhysicMaterial BallMaterial;

	public static void Register()
	{
		Engine.RegisterScene(0, BuildLoadingScene);
		Engine.RegisterScene(1, BuildGameScene);
	}

	static void BuildLoadingScene()
	{
		built.Clear();
		prefabs.Clear();
		NewExternalInterface();
		GameObject loading = Obj("Loading");
		loading.AddComponent<LoadingHandler>().PostLevel = 1;
		Finish();
	}

	/// <summary>Fills the empty fields, then marks the prefabs (nothing runs until the build returns).</summary>
	static void Finish()
	{
		SceneFiller.Fill(built, prefabs);
		PlacePages();
		foreach (GameObject p in prefabs)
			Engine.MarkPrefab(p);
	}

	static void NewExternalInterface()
	{
		Obj("ExternalInterfaceHandler").AddComponent<ExternalInterfaceHandler>()._BuildType = Build;
	}

	static void BuildGameScene()
	{
		built.Clear();
		prefabs.Clear();
		NewExternalInterface();

		// Camera
		GameObject cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = CameraPosition;
		cam.transform.rotation = Quaternion.Euler(CameraPitch, 0f, 0f);
		Camera camera = cam.AddComponent<Camera>();
		camera.fieldOfView = 60f;
		cam.AddComponent<CameraShake>();

		// Court, hoop and the balls' prefab
		BallMaterial = new PhysicMaterial { dynamicFriction = 0.4f, staticFriction = 0.4f, bounciness = 0.5f };
		GameObject basket;
		BuildCourt(out basket);

		// Managers on "Handlers"
		GameObject handlers = Obj("Handlers");
		MainGameManager mgm = handlers.AddComponent<MainGameManager>();
		GameSaveManager save = handlers.AddComponent<GameSaveManager>();
		handlers.AddComponent<EventManager>();
		ScoreManager score = handlers.AddComponent<ScoreManager>();
		InGameCoinManager coins = handlers.AddComponent<InGameCoinManager>();
		BallandEnvironmentManager bem = handlers.AddComponent<BallandEnvironmentManager>();
		FreeCoinsAwardManager free = handlers.AddComponent<FreeCoinsAwardManager>();
		// Balls and arenas first: the shop pages built below have one button per ball or arena.
		string[] ballNames = { "ClassicBall", "FireBall", "IceBall", "GoldBall" };
		int[] prices = { 0, 500, 1000, 2000 };
		bem.TotalBallsinGame = new BallHandling[4];
		bem.TotalEnvironments = new EnvironmentHandling[4];
		for (int i = 0; i < 4; i++)
		{
			bem.TotalBallsinGame[i] = new BallHandling { BallName = ballNames[i], BallTypeName = ballNames[i].Replace("Ball", ""), BallValue = prices[i], PageNo = i + 1,
				GlowColor = Color.white, balldynamicfriction = 0.4f, ballstaticfriction = 0.4f, ballbouncines = 0.6f };
			bem.TotalEnvironments[i] = new EnvironmentHandling { EnvironmentName = "Arena" + (i + 1), EnvironmentTypeName = "Arena" + (i + 1), EnvironmentValue = prices[i], textcolor = Color.white };
		}
		bem.BallPhysicsMaterial = BallMaterial;
		handlers.AddComponent<FlagHandler>();
		SoundManager sound = handlers.AddComponent<SoundManager>();
		SecondSoundManager sound2 = handlers.AddComponent<SecondSoundManager>();
		sound.SoundOn = true;
		sound.Maincamera = camera;
		sound2.Maincamera = camera;
		save.IsInternetConnectionRequired = true;

		GameObject particles = Obj("GameManager");
		ParticleManager pm = particles.AddComponent<ParticleManager>();
		BuildParticles(pm);

		GameObject hud = Obj("HUDManager");
		HUDManager hudManager = hud.AddComponent<HUDManager>();
		CharacterSelectionManager chars = hud.AddComponent<CharacterSelectionManager>();
		chars.gamesavemanager = save;
		chars.characterselect = new CharacterSelect[4];
		string[] charNames = { "Mike", "Jenny", "Carlos", "Aiko" };
		for (int i = 0; i < 4; i++)
			chars.characterselect[i] = new CharacterSelect { ItemName = "Character" + (i + 1), CharacterName = charNames[i], CharacterAvatar = new Texture2D { name = "Avatar" + charNames[i] } };

		GameObject input = Obj("InputHandler");
		InputManagers im = input.AddComponent<InputManagers>();
		im.userCamera = cam.transform;
		im.checkball = Mask("NonSelectedBall");
		im.checkHiddenPlane = Mask("HiddenPlane");
		im.ballMinXValue = -0.5f;
		im.ballMaxXValue = 0.5f;
		// Throw strength by swipe length (screen 640x960, hoop at about 320 760): a swipe of 250 pixels
		// from a resting ball toward the hoop drops it through the ring (Direct), about 400 pixels goes in
		// off the board (Normal), 700 flies over.
		im.NormalThrowSpeed1 = -0.14f;
		im.NormalThrowSpeed2 = -0.06f;
		im.NormalThrowSpeed3 = 0.3f;
		im.TimeThrowSpeed1 = 1f;
		im.TimeThrowSpeed2 = 1f;

		// Music player with its equalizer
		GameObject eq = Obj("Equalizer");
		eq.AddComponent<AudioSource>();
		eq.AddComponent<SpectrumAnalyzer>();
		Equalizer equalizer = eq.AddComponent<Equalizer>();
		// Placeholder tracks of silence, three minutes each at 44.1 kHz.
		equalizer._DefaultAudioClip = new List<AudioClip>();
		for (int i = 1; i <= 3; i++)
			equalizer._DefaultAudioClip.Add(AudioClip.Create("Track" + i, 180 * 44100, 2, 44100, false));
		equalizer._EqualizerBars = new EqualizerBar[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject bar = Obj("EqualizerBar" + i, eq);
			equalizer._EqualizerBars[i] = bar.AddComponent<EqualizerBar>();
			equalizer._EqualizerBars[i]._Equalizer = equalizer;
			equalizer._EqualizerBars[i]._EqualizerUnits = new GameObject[4];
			for (int u = 0; u < 4; u++)
			{
				equalizer._EqualizerBars[i]._EqualizerUnits[u] = Obj("Unit" + u, bar);
				equalizer._EqualizerBars[i]._EqualizerUnits[u].AddComponent<MeshRenderer>();
			}
		}
		save.equilisier = equalizer;
		GameObject sheet = Obj("spritesheet", eq);
		sheet.AddComponent<MeshRenderer>();
		save.spritesheet = sheet.AddComponent<Animation>();
		save.spritesheet.uvAnimationTileX = 4;
		save.spritesheet.uvAnimationTileY = 4;
		save.spritesheet.framesPerSecond = 10;

		// Score texts in the court (3D text meshes): a board above the hoop, moved into view while playing
		GameObject scoreTimer = Obj("ScoreTimerText");
		mgm.ScoreTimerText = scoreTimer;
		mgm.TimeLeftText = Text3D("TimeLeftText", scoreTimer, -0.45f, 1.95f);
		hudManager.TimerCount = Text3D("TimerCount", scoreTimer, -0.45f, 1.82f);
		mgm.CountText = Text3D("CountText", scoreTimer, 0f, 1.95f);
		hudManager.ScoreCount = Text3D("ScoreCount", scoreTimer, 0f, 1.82f);
		mgm.Multiplier = Text3D("Multiplier", scoreTimer, 0.45f, 1.95f);
		hudManager.CenterValue = Text3D("CenterValue", scoreTimer, 0.45f, 1.82f);
		mgm.CenterTopText = Text3D("CenterTopText", scoreTimer, -0.2f, 2.05f);
		hudManager.CenterText1 = Text3D("CenterText1", scoreTimer, 0.2f, 2.05f);

		// Screen prefabs and the screen managers
		Dictionary<string, GameObject> screens = BuildScreens(bem, chars);
		GameObject[] all = new List<GameObject>(screens.Values).ToArray();
		GameObject main = Obj("ScreenManager");
		ScreenManager mainManager = main.AddComponent<ScreenManager>();
		mainManager._ScreenPrefabs = all;
		mainManager.defaultScreen = "LoadingScreen";
		GameObject popups = ManagerPrefab("PopupsSubScreenManager", all, "Popups");
		GameObject popup = ManagerPrefab("PopupScreenManager", all, "");
		GameObject freeBall = ManagerPrefab("GetFreeBallScreenManager", all, "");
		GameObject shopSub = ManagerPrefab("ShopSubScreenManager", all, "");
		GameObject statsSub = ManagerPrefab("StatsSubScreenManager", all, "StatsPages");
		Set(screens["ShopScreen_1"].GetComponent<ShopScreenGUIItemsManager>(), "ShopSubScreenManager", shopSub);
		Set(screens["ShopScreen"].GetComponent<ShopScreenGUIItemsManager>(), "ShopSubScreenManager", shopSub);
		screens["StatsScreen"].GetComponent<StatsScreenGUIItemsManager>().subscreenmanager = statsSub;
		foreach (string name in new[] { "MainMenu_1", "MainMenu(ForAndroid)" })
		{
			GameObject inner = Obj("PopUpScreenManager", screens[name]);
			inner.AddComponent<ScreenManager>()._ScreenPrefabs = all;
			screens[name].GetComponent<MainScreenGUIItemsManager>().PopUpScreenManager = inner;
		}
		GameObject table = Prefab("ScoreTable");
		table.AddComponent<MonetizationHelper.CScoreTableViewDelegate>();
		screens["LeaderBoard"].GetComponent<LeaderBoardScreenGUIItemsManager>()._TablePrefab = table;

		// Inspector data
		mgm._MainScreenManager = mainManager;
		mgm.screenmanager = mainManager;
		mgm.hudmanager = hudManager;
		mgm.EqualizerObject = eq;
		mgm.PopupBoard = Obj("PopupBoard").AddComponent<MeshRenderer>();
		mgm.TimeManager = Prefab("TimeManager");
		mgm.TimeManager.AddComponent<TimeManaging>();
		mgm.IsCashPlay = false;
		mgm.isInappPurchaseRequired = true;
		mgm.BallTotalCountValue = new[] { 0, 3, 5, 8 };
		mgm.selectedStateColor = Color.yellow;
		mgm.currentselectionIteminStore = "EnvionmentSelectionScreen";
		mgm.MaxGamePlayIndex = 3;
		// As a skip or time-out sets it: the first offer of a round is at the base price, doubled after each purchase.
		mgm.getmorecoinvalueindex = 1;
		Set(mgm, "Msg", new[] { "Great game!", "Well played!", "Awesome shooting!" });
		mgm.CoinUpgrades = Upgrades();
		mgm.TimeUpgrades = Upgrades();
		mgm.LifeUpgrades = Upgrades();

		score.popupsubscreen = popups;
		score.BasketRing = basket;
		score.baskethandling = basket.GetComponent<BasketHandling>();
		score.particlemanager = pm;
		score.gamesavemanager = save;
		score.ScoreType = new[]
		{
			new ScoringType { TypeofScoring = "Normal", scoremode = ScoreMode.Normal, NormalScore = 1, Multiplier = 1 },
			new ScoringType { TypeofScoring = "Direct", scoremode = ScoreMode.Direct, NormalScore = 3, Multiplier = 1 },
			new ScoringType { TypeofScoring = "WallSide", scoremode = ScoreMode.WallSide, NormalScore = 2, Multiplier = 1 },
		};
		score.combosType = new[]
		{
			new CombosType { TypeofCombo = "Combo3", combosindex = 3, countvalue = 5, basketspeed = 0.1f, bonusmultipier = 1, bonusscore = 5 },
			new CombosType { TypeofCombo = "Combo6", combosindex = 6, countvalue = 5, basketspeed = 0.2f, bonusmultipier = 1, bonusscore = 10 },
			new CombosType { TypeofCombo = "Combo10", combosindex = 10, countvalue = 5, basketspeed = 0.3f, bonusmultipier = 2, bonusscore = 20 },
		};

		int[] packs = { 1000, 2500, 6000, 12500, 18000, 40000 };
		coins.Coinhandling = Array.ConvertAll(packs, n => new CoinHandler { PurchasedCoinCount = n });


		free.PopupScreenManager = popup;
		free.GetFreeBallScreenManager = freeBall;
		string[] events = { "FacebookShare", "TwitterShare", "WatchAVideo", "GooglePlusShare" };
		free.totalinternetsharingevents = Array.ConvertAll(events, n => new InternetSharingEvents
			{ EventName = n, typesoffreeawards = (TypesOfFreeAwards)Enum.Parse(typeof(TypesOfFreeAwards), n), EventTexture = new Texture2D(), IsAvailable = true });

		foreach (string name in new[] { "GetMoreTimesScreen", "GetMoreScreen" })
			screens[name].GetComponent<GetMoreTimeGUIItemsManager>().getmoretimevalue = new[]
			{
				new GetMoreTimeValue { ItemName = "GetNow1", AddTimeValue = 10, AddLifeValue = 2 },
				new GetMoreTimeValue { ItemName = "GetNow2", AddTimeValue = 20, AddLifeValue = 5 },
				new GetMoreTimeValue { ItemName = "WatchVideo", AddTimeValue = 10, AddLifeValue = 3 },
			};
		foreach (string name in new[] { "ShopScreen_1", "ShopScreen" })
		{
			ShopScreenGUIItemsManager shop = screens[name].GetComponent<ShopScreenGUIItemsManager>();
			Set(shop, "EnviromentCount", new[] { 0, 3, 5, 8 });
			Set(shop, "UpgradeCount", new[] { 10, 10, 10 });
			// The offer panel, which the code shows and hides through AdsObject: the buy and video
			// buttons, the price and the "free" label are among its objects, the others are labels.
			string[] offer = { "BuyBtn", "AdsObject1", "ItemPrice", "WatchVideoBtn", "VideoCountText", "AdsObject5", "AdsObject6", "AdsObject7", "AdsObject8", "AdsObject9", "AdsObject10" };
			GameObject[] panel = new GameObject[offer.Length];
			for (int i = 0; i < offer.Length; i++)
			{
				Transform item = screens[name].transform.Find(offer[i]);
				panel[i] = item != null ? item.gameObject : Obj(offer[i], screens[name]);
				if (item == null)
					panel[i].AddComponent<GUIText>();
			}
			Set(shop, "AdsObject", panel);
			Set(shop, "ItemPrice", panel[2].GetComponent<GUIText>());
			shop.VideoCountText = panel[4].GetComponent<GUIText>();
		}
		// The Premium build hides the remove-ads message by hiding _RemoveAdsMsg, the object that
		// carries it.
		CoinPurchaseGUIItemsManager coinScreen = screens["CoinPurchase"].GetComponent<CoinPurchaseGUIItemsManager>();
		coinScreen.RemoveAddsMessage = Obj("RemoveAddsMessage", screens["CoinPurchase"]).AddComponent<GUIText>();
		coinScreen._RemoveAdsMsg = coinScreen.RemoveAddsMessage.gameObject;

		Finish();
	}

	static TextMesh Text3D(string name, GameObject parent, float x, float y)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = new Vector3(x, y, 3.6f);
		return go.AddComponent<TextMesh>();
	}

	static UpgradesManager Upgrades()
	{
		UpgradesManager u = new UpgradesManager();
		u.totalUpgrade = new UpgradeLevel[4];
		for (int i = 0; i < 4; i++)
			u.totalUpgrade[i] = new UpgradeLevel { UpgradeCost = 500 * (1 << i), UpgradePercentage = 10 * (i + 1), CoinUpgrade = 10 * (i + 1) };
		return u;
	}

	/// <summary>
	/// The court: a floor rising away from the player (balls roll back to a low stop), side walls, a
	/// back wall, the moving basket (ring, "ScoreObject" trigger, backboard, "Target"), the ball providers,
	/// the hidden plane the flick is measured on and the side bar whose colour blinks.
	/// </summary>
	static GameObject BuildCourt(out GameObject basket)
	{
		// Children keep their world pose when parented (as SetParent does), so the court is tilted and
		// the basket scaled only once their children are in place.
		GameObject court = Obj("Court");
		Box("Floor", court, new Vector3(0f, -0.1f, 3f), new Vector3(1.4f, 0.2f, 9f), "GroundPart", false);
		Box("Basketcourt", court, new Vector3(0f, 0.03f, 3f), new Vector3(1.4f, 0.06f, 9f), "Basketcourt", true);
		// The stop is a ramp rising toward the player at 30°, so a ball let go where it was picked up
		// (lifted toward the camera) rolls back onto the court instead of off its front.
		Box("BallStop", court, new Vector3(0f, 0.084f, 0.015f), new Vector3(1.4f, 0.1f, 0.6f), "Untagged", false)
			.transform.rotation = Quaternion.Euler(30f, 0f, 0f);
		// Side walls 0.45 from the middle: the camera sees every ball resting at the stop, and the basket
		// turns at x = ±0.38 inside them.
		Box("LeftWall", court, new Vector3(-0.5f, 1f, 3f), new Vector3(0.1f, 2.4f, 9f), "WallSide", false);
		Box("RightWall", court, new Vector3(0.5f, 1f, 3f), new Vector3(0.1f, 2.4f, 9f), "WallSide", false);
		Box("BackWall", court, new Vector3(0f, 1f, 5f), new Vector3(1.6f, 2.4f, 0.1f), "Back", false);
		court.transform.rotation = Quaternion.Euler(-Slope, 0f, 0f);

		// The basket object is scaled (1.5, 1.5, 1.3) by the scripts; children are placed in its local units.
		basket = Obj("Basket");
		basket.transform.position = HoopPosition;
		BasketHandling bh = basket.AddComponent<BasketHandling>();
		bh.speedtomove = new[] { 0f, 0.1f, 0.2f, 0.3f };
		bh.Scorevalues = new[] { 10, 20, 30, 40 };
		// Ring 0.42 wide for a ball 0.16 wide (about a real hoop's ratio), so a swipe of 250 pixels toward
		// the hoop from a ball resting at the stop drops it in.
		const float ring = 0.14f;
		for (int i = 0; i < 16; i++)
		{
			float a = i * Mathf.Deg2Rad * 22.5f;
			GameObject seg = Obj("Ring" + i, basket);
			seg.transform.localPosition = new Vector3(ring * Mathf.Cos(a), 0f, ring * Mathf.Sin(a));
			seg.tag = "BasketRing";
			seg.AddComponent<SphereCollider>().radius = 0.01f;
		}
		Box("ScoreObject", basket, new Vector3(0f, -0.07f, 0f), new Vector3(0.12f, 0.02f, 0.12f), "ScoreObject", true);
		// The board starts just above the ring, so no ball can come to rest between ring and board.
		Box("BackBoard", basket, new Vector3(0f, 0.27f, ring + 0.06f), new Vector3(0.6f, 0.4f, 0.02f), "BackBoard", false);
		Obj("Target", basket).transform.localPosition = Vector3.zero;
		basket.transform.localScale = new Vector3(1.5f, 1.5f, 1.3f);

		GameObject plane = Box("ArcadeHiddenPlane", null, Vector3.zero, new Vector3(20f, 0.01f, 20f), "HiddenPlane", true);
		plane.layer = LayerMask.NameToLayer("HiddenPlane");
		plane.GetComponent<Collider>().enabled = false;

		GameObject sideBar = Obj("SideBar");
		sideBar.AddComponent<MeshRenderer>();
		sideBar.AddComponent<ChangeEnvironmentColor>().normalvalue = 0f;

		GameObject ball = Prefab("BasketBall");
		ball.tag = "Ball";
		ball.layer = LayerMask.NameToLayer("NonSelectedBall");
		SphereCollider ballCollider = ball.AddComponent<SphereCollider>();
		ballCollider.radius = BallRadius;
		ballCollider.material = BallMaterial;
		ball.AddComponent<Rigidbody>().mass = 0.6f;
		ball.AddComponent<MeshRenderer>();
		ball.AddComponent<TrailRenderer>();
		ball.AddComponent<FlickItemHandler>().PositionForFlick = new Vector3(0f, 0.4f, 0f);
		float[] xs = { -0.3f, 0f, 0.3f };
		for (int i = 0; i < xs.Length; i++)
		{
			FlickItemProvider p = Obj("FlickItemProvider" + (i + 1)).AddComponent<FlickItemProvider>();
			p.FlickItem = ball;
			p.FlickItemPosition = new Vector3(xs[i], 0.8f, 0.9f);
			p.delaytime = 0.2f * i;
		}
		return ball;
	}

	static void BuildParticles(ParticleManager pm)
	{
		pm.GlowPartilce = Particle("GlowParticle", PartcleObJectDestroy.ParticleTypes.ShurikenParticle);
		pm.GoalEffect = Particle("GoalEffect", PartcleObJectDestroy.ParticleTypes.ShurikenParticle);
		pm.ScoreParticle = Particle("ScoreParticle", PartcleObJectDestroy.ParticleTypes.ShurikenParticle);
		pm.ScoreParticle2 = Particle("ScoreText", PartcleObJectDestroy.ParticleTypes.ScoringParticle);
		pm.MultiplierParticle = Particle("MultiplierText", PartcleObJectDestroy.ParticleTypes.MultiplierParticle);
		pm.CombosHitParticle = Particle("CombosText", PartcleObJectDestroy.ParticleTypes.CombosParticle);
		pm.TimeorLifeLeftParticle = Particle("TimeOrLifeLeft", PartcleObJectDestroy.ParticleTypes.TimeorLifeLeft);
		pm.ScoreCount = Obj("ScoreCountAnchor", pm.gameObject).transform;
		pm.TimeCount = Obj("TimeCountAnchor", pm.gameObject).transform;
		pm.MultiplierCount = Obj("MultiplierCountAnchor", pm.gameObject).transform;
	}

	static GameObject Particle(string name, PartcleObJectDestroy.ParticleTypes type)
	{
		GameObject go = Prefab(name);
		go.AddComponent<GUIText>();
		go.AddComponent<MeshRenderer>();
		PartcleObJectDestroy p = go.AddComponent<PartcleObJectDestroy>();
		p.particletypes = type;
		p.delaytime = 0.5f;
		p.scoreobj = p.comboobj = p.multiplierobj = p.TimeLifeLeft = go;
		return go;
	}

	/// <summary>One prefab per screen name: the screen class and a child button for each item its handler compares.</summary>
	static Dictionary<string, GameObject> BuildScreens(BallandEnvironmentManager bem, CharacterSelectionManager chars)
	{
		Dictionary<string, GameObject> screens = new Dictionary<string, GameObject>();
		Assembly game = typeof(MainGameManager).Assembly;
		foreach (ScreenTable.Entry e in ScreenTable.Parse())
		{
			foreach (string name in e.Names)
			{
				GameObject root = Prefab(name);
				List<string> items = new List<string>(e.Items);
				// The ball and arena pages have one button per ball or arena, named after it.
				if (name == "BallSelectionScreen")
					foreach (BallHandling b in bem.TotalBallsinGame)
						items.Add(b.BallName);
				if (name == "EnvionmentSelectionScreen")
					foreach (EnvironmentHandling env in bem.TotalEnvironments)
						items.Add(env.EnvironmentName);
				if (e.Class == "AvatarSelectionGUIItemsManager")
					foreach (CharacterSelect c in chars.characterselect)
						items.Add(c.ItemName);
				foreach (string item in items)
					Button(item, root, e.Toggles.Contains(item));
				if (name.StartsWith("ShopScreen"))
					foreach (string t in new[] { "ShopBallText", "ShopEnvironmentText", "AddUpsText", "TotalCoinText" })
						Obj(t, root).AddComponent<GUIText>();
				MonoBehaviour screen = (MonoBehaviour)root.AddComponent(game.GetType(e.Class, true));
				SceneFiller.Aliases[screen] = e.FieldToItem;
				ShoScroll page = screen as ShoScroll;
				if (page != null && name == "BallSelectionScreen")
					page.UnlockBallButton = Array.ConvertAll(bem.TotalBallsinGame, b => root.transform.Find(b.BallName).gameObject);
				if (page != null && name == "EnvionmentSelectionScreen")
					page.UnlockEnvironmentButton = Array.ConvertAll(bem.TotalEnvironments, env => root.transform.Find(env.EnvironmentName).gameObject);
				screens[name] = root;
				string[][] layout = PageLayout(name, bem);
				if (layout != null)
					pages[root] = layout;
			}
		}
		return screens;
	}

	/// <summary>The pages of a paged screen: one ball, arena, upgrade or game mode a page.</summary>
	static string[][] PageLayout(string screen, BallandEnvironmentManager bem)
	{
		if (screen == "AddupsSelectionScreen")
			return new[] { new[] { "Coin" }, new[] { "Time" }, new[] { "Life" } };
		if (screen == "StatsPages")
			return new[] { new[] { "TimeAttack" }, new[] { "SuddenDeath" }, new[] { "Challenges" } };
		bool balls = screen == "BallSelectionScreen";
		if (!balls && screen != "EnvionmentSelectionScreen")
			return null;
		int n = balls ? bem.TotalBallsinGame.Length : bem.TotalEnvironments.Length;
		string[][] layout = new string[n][];
		for (int i = 0; i < n; i++)
			layout[i] = balls
				? new[] { bem.TotalBallsinGame[i].BallName, "UnlockBallText" + i, "BallValue" + i, "BallBGTexture" + i, "BallGoldBar" + i }
				: new[] { bem.TotalEnvironments[i].EnvironmentName, "UnlockEnvironmentText" + i, "EnvironmentValue" + i, "EnvironmentBGTexture" + i, "EnvGoldBar" + i };
		return layout;
	}

	/// <summary>
	/// Places the children of each paged screen one screen width apart (page p at x = p - 0.5, as
	/// ScrollAndPaging counts pages), with the entry animation ending where they are placed.
	/// </summary>
	static void PlacePages()
	{
		foreach (KeyValuePair<GameObject, string[][]> paged in pages)
		{
			Transform root = paged.Key.transform;
			for (int i = 0; i < root.childCount; i++)
			{
				Transform child = root.GetChild(i);
				int page = Array.FindIndex(paged.Value, names => Array.Exists(names, n => child.name.StartsWith(n)));
				if (page < 0)
					continue;
				child.localPosition = new Vector3(page + 0.5f, child.localPosition.y, child.localPosition.z);
				MenuItemEntryAnim anim = child.GetComponent<MenuItemEntryAnim>();
				if (anim != null)
					anim._EndPos = child.localPosition;
			}
		}
		pages.Clear();
	}

	static GameObject ManagerPrefab(string name, GameObject[] screens, string defaultScreen)
	{
		GameObject go = Prefab(name);
		ScreenManager sm = go.AddComponent<ScreenManager>();
		sm._ScreenPrefabs = screens;
		sm.defaultScreen = defaultScreen;
		return go;
	}

	/// <summary>A GUI button: GUITexture plus GUIItemButton (or GUIToggleButton), with its entry animation.</summary>
	public static GameObject Button(string name, GameObject parent, bool toggle)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<GUITexture>();
		if (toggle)
			go.AddComponent<GUIToggleButton>();
		else
			go.AddComponent<GUIItemButton>();
		go.AddComponent<MenuItemEntryAnim>();
		return go;
	}

	static GameObject Box(string name, GameObject parent, Vector3 localPos, Vector3 size, string tag, bool trigger)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = localPos;
		go.tag = tag;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	static LayerMask Mask(string layer)
	{
		LayerMask m = new LayerMask();
		m.value = 1 << LayerMask.NameToLayer(layer);
		return m;
	}

	public static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform);
		else
			built.Add(go);
		return go;
	}

	static GameObject Prefab(string name)
	{
		GameObject go = Obj(name);
		prefabs.Add(go);
		return go;
	}

	/// <summary>Sets a field by name, public or [SerializeField] private.</summary>
	public static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}
}
