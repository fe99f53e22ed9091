// The scenes and prefabs the game loads, built in code (the engine's scene files are not
// written): the objects, the data the scenes hold and the references the game looks up. Art is
// left blank; the stand-in fills unset engine parts with blank placeholders.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Each scene name and resource path is paired with a builder delegate. The lambdas and method
	/// groups are only stored here and are not called, so no object exists until something loads
	/// that name.
	/// </summary>
	public static void Register()
	{
		EngineHost.RegisterScene("LogoScene", () => Obj("Logo").AddComponent<LogoScene>());
		EngineHost.RegisterScene("GloabalScene", Global);
		EngineHost.RegisterScene("StartScene", StartScene);
		EngineHost.RegisterScene("LoadingScene", () => Obj("Loading").AddComponent<LoadingScene>());
		EngineHost.RegisterScene("MenuScene", Menu);
		// The names run "S1" to "S5", and all five share the one Court builder, so every court
		// scene gets the same hoop, colliders and controller prefabs.
		for (int i = 1; i <= 5; i++) EngineHost.RegisterScene("S" + i, Court);
		// The generic argument picks the shooter component: ShootTest for the player and ShootAI
		// for the competitor. Everything else about the two prefabs is built the same way.
		EngineHost.RegisterResource("Prefabs/Player", () => Shooter<ShootTest>("Player"));
		EngineHost.RegisterResource("Prefabs/Competitor", () => Shooter<ShootAI>("Competitor"));
	}

	// ---------------- helpers ----------------

	static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		// Passing false for worldPositionStays keeps the child's local position, rotation and
		// scale, so a new object sits at its parent's origin.
		if (parent != null) go.transform.SetParent(parent, false);
		// Objects built with active false stay hidden until game code shows them. Host.Find skips
		// them unless inactive objects are asked for.
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, Transform parent, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	/// <summary>A menu panel: an Animator with no controller, toggled by its PanelManager.</summary>
	static Animator Panel(string name, Transform parent)
	{
		// Panels are created inactive, so every menu panel starts hidden.
		return Add<Animator>(name, parent, false);
	}

	static Text Label(string name, Transform parent, bool active = true)
	{
		return Add<Text>(name, parent, active);
	}

	static T With<T>(Animator panel) where T : Component
	{
		// The component goes on the panel's own GameObject, next to its Animator, so code that
		// holds the Animator and code that holds the component reach the same object.
		return panel.gameObject.AddComponent<T>();
	}

	static BoxCollider Box(string name, string tag, Vector3 pos, Vector3 size, bool trigger)
	{
		// A null parent makes the box a root object, so the position set below is in world space.
		BoxCollider box = Add<BoxCollider>(name, null);
		box.tag = tag;
		box.transform.position = pos;
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static ShootPoint Point(float angle, float z)
	{
		return new ShootPoint { angle = angle, z = z };
	}

	// ---------------- global data ----------------

	static void Global()
	{
		GlobalSceneCore core = Obj("GlobalScene").AddComponent<GlobalSceneCore>();
		GameObject global = Obj("Global");
		// The core reaches all global data through this reference to the "Global" object, which
		// holds every manager component added below.
		core._globalData = global;

		GlobalData data = global.AddComponent<GlobalData>();
		// Each fee and time table has five entries, the same count as the court scenes S1 to S5.
		// For example, ClassicMatchPanel.SetIndex(0) sets sceneID 1 and reads the classic entry
		// fee for index 0.
		data._classicEntryFee = new[] { 50, 100, 200, 500, 1000 };
		data._classicGameTime = new[] { 30, 30, 40, 40, 50 };
		data._touramentEntryFee = new[] { 100, 200, 400, 800, 1600 };
		data._touramentGameTime = new[] { 20, 20, 25, 25, 30 };
		global.AddComponent<GameManager>();
		global.AddComponent<GameSceneManager>();
		global.AddComponent<EnergyAssistant>();
		global.AddComponent<MainMenuManager>();
		global.AddComponent<TaskManager>();
		global.AddComponent<LevelManager>();
		global.AddComponent<GameSDKManager>();
		// AudioSource and GameSoundController go on the same child, because the chain goes back
		// through .gameObject before the second AddComponent.
		Obj("Sound", global.transform).AddComponent<AudioSource>().gameObject.AddComponent<GameSoundController>();
		Obj("Music", global.transform).AddComponent<AudioSource>().gameObject.AddComponent<GameBMGController>();

		// Every level object is named "Level", so Host.Find needs the "#k" form to tell them
		// apart. For example, "Level#3" matches the third "Level" in walk order.
		Transform levels = Obj("Levels", global.transform).transform;
		// The arguments are mode, target type, target count, coin bonus, time limit and ball
		// limit. In each row exactly one of the two limits is set: this one has no time limit and
		// 5 balls, and the next has 30 seconds and no balls.
		Level(levels, SingleType.ARCADE, LevelTargetType.ScoreAtLeast, 6, 100, 0, 5);
		Level(levels, SingleType.TIME_ATTACK, LevelTargetType.GoalsAtLeast, 3, 120, 30, 0);
		Level(levels, SingleType.NOT_MISS, LevelTargetType.ClearGoalsAtLeast, 2, 150, 0, 3);
		Level(levels, SingleType.FREE_THROW, LevelTargetType.ScoreExactly, 9, 150, 0, 5);
		Level(levels, SingleType.THREE_POINT, LevelTargetType.HoopGoals, 1, 200, 40, 0);
		Level(levels, SingleType.ARCADE, LevelTargetType.MaxCombos, 2, 200, 0, 5);
		Level(levels, SingleType.TIME_ATTACK, LevelTargetType.Bonus, 1, 250, 30, 0);
		Level(levels, SingleType.ARCADE, LevelTargetType.FailedShots, 2, 250, 0, 5);

		Transform tasks = Obj("Tasks", global.transform).transform;
		// The arguments after the target count are the reward type, the reward amount and the skip
		// cost. For example, this first task pays 50 coins and costs 20 to skip.
		Task(tasks, SingleType.ARCADE, TaskTargetType.ScoreAtLeast, 6, TaskBonusType.Coin, 50, 20);
		Task(tasks, SingleType.TIME_ATTACK, TaskTargetType.GoalsAtLeast, 2, TaskBonusType.Cash, 5, 30);
		Task(tasks, SingleType.CHALLENGE, TaskTargetType.ScoreAtLeast, 10, TaskBonusType.Coin, 60, 30);
		Task(tasks, SingleType.NOT_MISS, TaskTargetType.ClearCombos, 2, TaskBonusType.Coin, 80, 40);
		Task(tasks, SingleType.FREE_THROW, TaskTargetType.ScoreExactly, 6, TaskBonusType.Coin, 70, 40);
		Task(tasks, SingleType.THREE_POINT, TaskTargetType.FailedShots, 3, TaskBonusType.Cash, 8, 50);

		Transform balls = Obj("Balls", global.transform).transform;
		// The id is built from the name, so "Classic" becomes "ball_Classic". All three balls get
		// speed and grip 100 and differ only in currency and price.
		Ball(balls, "Classic", MoneyType.Coin, 0);
		Ball(balls, "Fire", MoneyType.Coin, 500);
		Ball(balls, "Gold", MoneyType.Cash, 20);

		Transform purchases = Obj("Purchases", global.transform).transform;
		// Each row gives the product id, currency, price and the oldCount and nowCount pair. Here
		// the pair is 1000 and 1200.
		Purchase(purchases, "coin_small", MoneyType.Coin, 0.99f, 1000, 1200);
		Purchase(purchases, "coin_big", MoneyType.Coin, 4.99f, 5000, 6500);
		Purchase(purchases, "cash_small", MoneyType.Cash, 0.99f, 10, 12);
		Purchase(purchases, "cash_big", MoneyType.Cash, 4.99f, 50, 65);

		Transform energies = Obj("Energies", global.transform).transform;
		Energy(energies, "energy_small", MoneyType.Coin, 200, 5, 5);
		Energy(energies, "energy_big", MoneyType.Cash, 5, 10, 12);
	}

	static void Level(Transform parent, SingleType mode, LevelTargetType target, int count, int bonus, int time, int balls)
	{
		// Every level's bonus is paid in coins, whatever the row passes.
		Add<Level>("Level", parent).profile = new LevelProfile
		{
			singleType = mode, targetType = target, target = count, bonusCount = bonus,
			bonusType = LevelBonusType.Coin, limitTime = time, limitBall = balls,
		};
	}

	static void Task(Transform parent, SingleType mode, TaskTargetType target, int count, TaskBonusType bonusType, int bonus, int skipCost)
	{
		Add<Task>("Task", parent).profile = new TaskProfile
		{
			singleType = mode, targetType = target, target = count, bonusType = bonusType,
			bonusCount = bonus, skipCost = skipCost,
		};
	}

	static void Ball(Transform parent, string name, MoneyType cost, int price)
	{
		Add<Ball>("Ball", parent).profile = new BallProfile
		{
			ballID = "ball_" + name, name = name, speed = 100, grip = 100, costType = cost, price = price,
		};
	}

	static void Purchase(Transform parent, string id, MoneyType type, float price, int oldCount, int nowCount)
	{
		Add<Purchase>("Purchase", parent).profile = new PurchaseProfile
		{
			purchaseID = id, type = type, price = price, oldCount = oldCount, nowCount = nowCount,
		};
	}

	static void Energy(Transform parent, string id, MoneyType cost, float price, int oldCount, int nowCount)
	{
		Add<Energy>("Energy", parent).profile = new EnergyProfile
		{
			propID = id, costType = cost, price = price, oldCount = oldCount, nowCount = nowCount,
		};
	}

	// ---------------- start ----------------

	static void StartScene()
	{
		StartSceneCore core = Obj("Start").AddComponent<StartSceneCore>();
		// The start menu's PanelManager is a root object with no panels under it.
		core.panelManager = Add<PanelManager>("StartMenu", null);
	}

	// ---------------- menu ----------------

	static void Menu()
	{
		MenuSceneCore core = Obj("MenuScene").AddComponent<MenuSceneCore>();
		GameObject canvas = Obj("Canvas");
		// The canvas is tagged "Canvas", as the court canvas is too.
		canvas.tag = "Canvas";
		Transform c = canvas.transform;
		PanelManager menu = Add<PanelManager>("MenuManager", c);
		core._menuManager = menu;

		// Both dialog prefabs are built once and shared. The confirm dialog is used by the
		// missions panel, and the text dialog by missions, the classic pages and the bracket.
		GameObject confirmPrefab = EngineHost.MakePrefab(Obj("ConfirmDialog").AddComponent<ConfirmDialog>().gameObject);
		GameObject textPrefab = EngineHost.MakePrefab(Obj("TextDialog").AddComponent<TextDialogPanel>().gameObject);

		// main menu: journey, money bar, reward center entry and the social dialogs
		Animator main = Panel("MainMenu", c);
		core._mainMenu = main;
		With<MainMenuCore>(main);
		Add<MoneyBarCore>("MoneyBar", main.transform);
		JourneyPanel journey = Add<JourneyPanel>("Journey", main.transform);
		// JourneyPanel.Start instantiates pages under this child, one page for each 29 levels.
		// With the eight levels above, page 1 passes the test 0 < 8, page 2 fails it with 29 < 8,
		// so one page is made and initialised with 8 levels.
		journey._content = Obj("Pages", journey.transform).transform;
		journey._pagePrefab = LevelPagePrefab();
		journey._detailPanelPrefab = LevelDetailPrefab();
		Animator rewardCenter = Panel("RewardCenter", c);
		RewardCenterPanel rewardPanel = With<RewardCenterPanel>(rewardCenter);
		rewardPanel._coinReward = 100;
		rewardPanel._cashReward = 2;
		rewardPanel._coinCDText = Label("CoinCDText", rewardCenter.transform);
		rewardPanel._cashCDText = Label("CashCDText", rewardCenter.transform);
		// The LevelScene component reaches the menu's PanelManager and the reward center panel
		// only through these two references.
		LevelScene levelScene = Add<LevelScene>("LevelScene", main.transform);
		levelScene.panelMgr = menu;
		levelScene.rewardCenter = rewardCenter;
		RewardCore reward = Add<RewardCore>("Reward", main.transform);
		reward.rewardEntry = Obj("RewardEntry", reward.transform);
		// Both cooldowns come from CD, which sets 300 and gives each its object name, CoinCD or
		// CashCD.
		reward.coinCD = CD("CoinCD", reward.transform);
		reward.cashCD = CD("CashCD", reward.transform);
		reward.coinVideoMaxTimes = 3;
		reward.cashVideoMaxTimes = 3;
		// The social dialogs start inactive. Host.Tap with a method name still reaches them,
		// because it retries with inactive objects included.
		Add<RateDialog>("RateDialog", main.transform, false);
		Add<GoogleDialog>("GoogleDialog", main.transform, false);
		FacebookRankLayer rank = Add<FacebookRankLayer>("FacebookRank", main.transform, false);
		rank.content = Obj("Content", rank.transform);
		rank.itemPrefab = EngineHost.MakePrefab(Obj("RankItem").AddComponent<FacebookRankItem>().gameObject);
		// The Facebook dialog holds the rank layer's GameObject rather than its component.
		Add<FacebookDialog>("FacebookDialog", main.transform, false).facebookRankingLayer = rank.gameObject;

		// missions
		Animator missions = Panel("Missions", c);
		core._missionsMenu = missions;
		TaskPanel tasks = With<TaskPanel>(missions);
		tasks._taskItemPrefab = EngineHost.MakePrefab(Obj("TaskItem").AddComponent<TaskItem>().gameObject);
		tasks._confirmDialog = confirmPrefab;
		tasks._textDialog = textPrefab;

		// single player: each mode in free play
		With<SinglePlayerPanel>(Panel("SinglePlayer", c));

		// classic courts
		Animator classic = Panel("ClassicSelect", c);
		core._classicSelectMenu = classic;
		// The classic page manager gets its PageView child, a page prefab and the shared text
		// dialog.
		ClassicScenePageManager pages = With<ClassicScenePageManager>(classic);
		pages.pageView = Add<PageView>("PageView", classic.transform);
		pages.defPage = EngineHost.MakePrefab(Obj("ClassicPage").AddComponent<ClassicScenePage>().gameObject);
		pages.dialogPrefab = textPrefab;
		With<ClassicMatchPanel>(Panel("Classic_Match", c));

		// championship: search, then the bracket
		Animator championship = Panel("Championship", c);
		core._championshipsMenu = championship;
		PanelManager csPanels = Add<PanelManager>("CSPanels", championship.transform);
		// after its PanelManager, which first opens its blank initial panel
		CSPanelManager cs = csPanels.gameObject.AddComponent<CSPanelManager>();
		cs._panelManager = csPanels;
		// The search and bracket panels are inactive siblings of CSPanels under the championship
		// panel. CSMatchStart gets the same PanelManager and bracket panel, so it can switch to
		// the bracket.
		cs._searchPanel = Panel("CSSearch", championship.transform);
		cs._matchPanel = Panel("CSBracket", championship.transform);
		CSMatchStart search = With<CSMatchStart>(cs._searchPanel);
		search._panelManager = csPanels;
		search._matchPanel = cs._matchPanel;
		CSMathLayer bracket = With<CSMathLayer>(cs._matchPanel);
		// The bracket has seven panels: four quarter-finals named Quarter1 to Quarter4, two
		// semi-finals named Semi1 and Semi2, and one final.
		bracket._panels1 = new CSMathPanel[4];
		for (int i = 0; i < 4; i++) bracket._panels1[i] = Add<CSMathPanel>("Quarter" + (i + 1), bracket.transform);
		bracket._panels2 = new CSMathPanel[2];
		for (int i = 0; i < 2; i++) bracket._panels2[i] = Add<CSMathPanel>("Semi" + (i + 1), bracket.transform);
		bracket._panels3 = Add<CSMathPanel>("Final", bracket.transform);
		bracket._dialogPrefab = textPrefab;

		Shop(c);
	}

	static CDManager CD(string name, Transform parent)
	{
		CDManager cd = Add<CDManager>(name, parent);
		// Every CD instance gets the same value, 300, in _CD.
		cd._CD = 300;
		cd._name = name;
		return cd;
	}

	static GameObject LevelPagePrefab()
	{
		LevelPage page = Obj("LevelPage").AddComponent<LevelPage>();
		// The page prefab has 29 buttons, named Level1 to Level29, which matches
		// JourneyPanel.LevelsPerPage.
		page._buttons = new LevelButton[29];
		for (int i = 0; i < 29; i++) page._buttons[i] = Add<LevelButton>("Level" + (i + 1), page.transform);
		return EngineHost.MakePrefab(page.gameObject);
	}

	static GameObject LevelDetailPrefab()
	{
		return EngineHost.MakePrefab(Obj("LevelDetail").AddComponent<LevelDetailPanel>().gameObject);
	}

	static void Shop(Transform canvas)
	{
		Animator shopMenu = Panel("Shop", canvas);
		ShopPanel shop = With<ShopPanel>(shopMenu);
		// The shop has its own PanelManager for its five sub-panels. All five are made inactive by
		// Panel.
		shop._menuManager = Add<PanelManager>("ShopPanelManager", shopMenu.transform);
		shop._mainMenu = Panel("Panel_Main", shopMenu.transform);
		shop._coinPanel = Panel("Panel_Gold", shopMenu.transform);
		shop._cashPanel = Panel("Panel_Cash", shopMenu.transform);
		shop._ballPanel = Panel("Panel_Ball", shopMenu.transform);
		shop._energyPanel = Panel("Panel_Energy", shopMenu.transform);
		shop._coinPrefab = EngineHost.MakePrefab(Obj("CoinFx").AddComponent<Image>().gameObject);
		shop._cashPrefab = EngineHost.MakePrefab(Obj("CashFx").AddComponent<Image>().gameObject);
		With<ShopTitle>(shop._mainMenu);
		// One purchase item prefab serves both the coin store and the cash store.
		GameObject purchaseItem = EngineHost.MakePrefab(Obj("PurchaseItem").AddComponent<PurchaseItem>().gameObject);
		With<CoinStore>(shop._coinPanel)._itemPrefab = purchaseItem;
		With<CashStore>(shop._cashPanel)._itemPrefab = purchaseItem;
		BallStore balls = With<BallStore>(shop._ballPanel);
		balls._itemPrefab = EngineHost.MakePrefab(Obj("BallItem").AddComponent<BallItem>().gameObject);
		// The ball store's _animEnd is an empty BallShelf child placed under the ball panel.
		balls._animEnd = Obj("BallShelf", shop._ballPanel.transform).transform;
		With<EnergyStore>(shop._energyPanel)._itemPrefab = EngineHost.MakePrefab(Obj("EnergyItem").AddComponent<EnergyItem>().gameObject);
	}

	// ---------------- game courts ----------------

	/// <summary>
	/// A straight shot scores clean: the shooter stands under the ring at (0,0,0), the ring is
	/// 1.5 up, trigger1 just above it and trigger2 below.
	/// </summary>
	static void Court()
	{
		Camera cam = Add<Camera>("Main Camera", null);
		cam.tag = "MainCamera";
		// The camera sits 2 up and 6 back from the hoop's base at the origin, facing the same side
		// as the shooter.
		cam.transform.position = new Vector3(0, 2, -6);
		MainCameraCore camCore = cam.gameObject.AddComponent<MainCameraCore>();
		// Both curves run linearly from 0 to 1 over 0 to 1.
		camCore._curve = AnimationCurve.Linear(0, 0, 1, 1);
		camCore._movePath = AnimationCurve.Linear(0, 0, 1, 1);
		camCore._moveSpeed = 2;

		HoopCore hoop = Obj("Hoop").AddComponent<HoopCore>();
		// PlayerPos is a child at the hoop's local origin, which is where the court comment places
		// the shooter.
		hoop._playerTargetPos = Obj("PlayerPos", hoop.transform).transform;
		// the matches' bonus: the three score tiers (single modes set their own)
		hoop._probs = new[] { 33, 33, 34, 0, 0 };
		Add<NetCore>("Net", null);
		// trigger1 spans y 1.50 to 1.60, and trigger2 spans y 1.30 to 1.40. A ball dropping
		// straight through the ring crosses trigger1 first and then trigger2.
		Box("trigger1", "Untagged", new Vector3(0, 1.55f, 0), new Vector3(0.3f, 0.1f, 0.3f), true);
		Box("trigger2", "Untagged", new Vector3(0, 1.35f, 0), new Vector3(0.3f, 0.1f, 0.3f), true);
		Vector3 ring = new Vector3(0.05f, 0.05f, 0.05f);
		// Four small solid boxes, tagged "ring", sit 0.3 out along each axis. Between their inner
		// faces the gap is 0.55 (0.3 - 0.025 on each side). The ball's diameter is 0.26 (radius
		// 0.13 in Shooter), so a centred ball passes without touching.
		Box("ring", "ring", new Vector3(0.3f, 1.5f, 0), ring, false);
		Box("ring", "ring", new Vector3(-0.3f, 1.5f, 0), ring, false);
		Box("ring", "ring", new Vector3(0, 1.5f, 0.3f), ring, false);
		Box("ring", "ring", new Vector3(0, 1.5f, -0.3f), ring, false);
		// The board sits at z 0.35, just behind the back ring box at z 0.3. It is 1.8 wide and is
		// tagged "Board".
		Box("Board", "Board", new Vector3(0, 1.9f, 0.35f), new Vector3(1.8f, 1.05f, 0.05f), false);
		// The floor's top face is at y -1.2, because a 0.2 thick box is centred at -1.3.
		Box("Floor", "Floor", new Vector3(0, -1.3f, 0), new Vector3(40, 0.2f, 40), false);
		// the stands behind the hoop, which the aiming ray meets above the floor
		Box("Stands", "Untagged", new Vector3(0, 5, 12), new Vector3(40, 14, 0.2f), false);
		// The side stands stand at x ±15. Like the back wall at z 12, they span y -2 to 12.
		Box("Stands", "Untagged", new Vector3(15, 5, 0), new Vector3(0.2f, 14, 40), false);
		Box("Stands", "Untagged", new Vector3(-15, 5, 0), new Vector3(0.2f, 14, 40), false);

		GameObject canvas = Obj("Canvas");
		canvas.tag = "Canvas";
		// ControllerCreator holds one controller prefab for each play style: single modes, classic
		// match, tournament and the guide.
		ControllerCreator creator = Obj("ControllerCreator").AddComponent<ControllerCreator>();
		creator._singleController = SinglePrefab();
		creator._classicController = MultiPrefab<ClassicModelController>("ClassicController");
		creator._touramentController = MultiPrefab<ChampionshipsController>("TournamentController");
		creator._newGuideController = GuidePrefab();
	}

	static GameObject Shooter<T>(string name) where T : ShootBase
	{
		GameObject ball = Obj("Ball");
		ball.tag = "BasketBall";
		// The ball is tagged "BasketBall", put on layer 8 and given radius 0.13. The same object
		// handed to MakePrefab is stored as _ballPrefab.
		ball.layer = 8;
		ball.AddComponent<SphereCollider>().radius = 0.13f;
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<MeshRenderer>();
		ball.AddComponent<AudioSource>();
		ball.AddComponent<BallCore>();
		EngineHost.MakePrefab(ball);

		T shooter = Obj(name).AddComponent<T>();
		shooter._ballPrefab = ball;
		shooter._ringTrans = Obj("ring", shooter.transform).transform;
		// The ring marker sits 1.5 up, the same height as the court's ring boxes when the shooter
		// stands at the origin.
		shooter._ringTrans.localPosition = new Vector3(0, 1.5f, 0);
		// Only the player's ShootTest gets the camera look target and offset. The ShootAI
		// competitor skips this block.
		ShootTest player = shooter as ShootTest;
		if (player != null)
		{
			player._cameraDefaultLook = shooter._ringTrans;
			player._cameraDeltaPos = new Vector3(0, 0.6f, -1.6f);
		}
		return shooter.gameObject;
	}

	static GamePlayer Player(Text name, Text score, EnergyBar bar)
	{
		// Each GamePlayer gets a fresh five-entry hoopBonus array, the same length as the hoop's
		// _probs table.
		return new GamePlayer { nameText = name, scoreText = score, energyBar = bar, hoopBonus = new int[5] };
	}

	static GameObject SinglePrefab()
	{
		GameObject root = Obj("SingleController");
		ModelSelectController select = root.AddComponent<ModelSelectController>();
		Transform ui = root.transform;
		PanelManager menu = Add<PanelManager>("SingleMenuManager", ui);
		Animator hud = Panel("HUD", ui);
		SingleMainMenu main = With<SingleMainMenu>(hud);
		// The time, ball and target panels start hidden inside the HUD. The Time, Balls and Target
		// labels live under them.
		main._timePanel = Obj("TimePanel", hud.transform, false);
		main._ballPanel = Obj("BallPanel", hud.transform, false);
		main._targetPanel = Obj("TargetPanel", hud.transform, false);
		main._playerName = Label("PlayerName", hud.transform);
		Text time = Label("Time", main._timePanel.transform);
		Text balls = Label("Balls", main._ballPanel.transform);
		Text target = Label("Target", main._targetPanel.transform);
		Text score = Label("Score", hud.transform);
		EnergyBar bar = Add<EnergyBar>("EnergyBar", hud.transform);
		Text countDown = Label("CountDown", hud.transform, false);
		PlusScoreText plus = Add<PlusScoreText>("PlusScore", hud.transform, false);
		LevelTargetPanel levelTarget = Add<LevelTargetPanel>("LevelTarget", hud.transform, false);
		GameObject bonusActive = Obj("BonusActive", hud.transform, false);
		GameObject bonusGet = Obj("BonusGet", hud.transform, false);
		Animator gameOver = Panel("GameOver", ui);
		Animator display = Panel("MissionDisplay", ui);
		With<MissionDisplay>(display);
		Animator succeed = Panel("MissionSucceed", ui);
		With<MissionSucceed>(succeed).rateDialog = Add<RateDialog>("RateDialog", ui, false).gameObject;
		Animator failed = Panel("MissionFailed", ui);
		With<MissionFailed>(failed)._panelManager = menu;
		Animator pause = Panel("PauseMenu", ui);
		With<PausePanel>(pause);
		GameObject detail = LevelDetailPrefab();

		// The lambda wires one mode controller into the shared single-player UI. Every mode gets
		// its own GamePlayer, but they all share the same name, score and energy bar widgets, the
		// same HUD and the result panels. Only the extra panel is built per mode.
		System.Func<SingleModelController, string, int, int, int, SingleModelController> mode = (c, name, ballCount, gameTime, extra) =>
		{
			c.gameObject.name = name;
			c.transform.SetParent(ui, false);
			// The controller is parented under the UI first and then deactivated, so every mode
			// starts hidden inside the prefab.
			c.gameObject.SetActive(false);
			c._player = Player(main._playerName, score, bar);
			c._countDownText = countDown;
			c._plusScoreText = plus;
			c._menuManager = menu;
			c._mainMenu = hud;
			// The extra panel is named after the mode, so Arcade gets "ArcadeExtra". Its
			// ExtraMenu._extra is what VideoRelive passes to Relive, for example 3 for Arcade.
			c._extraMenu = Panel(name + "Extra", ui);
			With<ExtraMenu>(c._extraMenu)._extra = extra;
			c._gameOverMenu = gameOver;
			c._missionDisplay = display;
			c._missionSucceed = succeed;
			c._missionFailed = failed;
			c._pauseMenu = pause;
			c._timeText = time;
			c._ballText = balls;
			c._ballCount = ballCount;
			c._gameTime = gameTime;
			c._levelStartPanelPrefab = detail;
			c._levelTargetPanel = levelTarget;
			c._bonusActiveTip = bonusActive;
			c._bonusGetTip = bonusGet;
			return c;
		};

		// The lambda returns the base SingleModelController, so this cast gets back the concrete
		// type. The unnamed GameObject is renamed "Challenge" inside the lambda.
		ChallengeController challenge = (ChallengeController)mode(new GameObject().AddComponent<ChallengeController>(), "Challenge", 0, 30, 0);
		// There are ten challenge scores, from 6 to 33 in steps of 3.
		challenge._challengeLevelScores = new[] { 6, 9, 12, 15, 18, 21, 24, 27, 30, 33 };
		challenge._challengeMenu = Panel("ChallengeMenu", ui);
		challenge._targetText = target;
		select._challengeController = challenge.gameObject;
		// As with the levels, each mode sets either a ball count or a game time and leaves the
		// other at 0. Arcade has 5 balls and 0 seconds, and TimeAttack has 0 balls and 30 seconds.
		select._arcadeController = mode(new GameObject().AddComponent<ArcadeController>(), "Arcade", 5, 0, 3).gameObject;
		select._timeattackController = mode(new GameObject().AddComponent<TimeAttackController>(), "TimeAttack", 0, 30, 15).gameObject;
		select._notmissController = mode(new GameObject().AddComponent<NotMissController>(), "NotMiss", 3, 0, 1).gameObject;
		FreeThrowController free = (FreeThrowController)mode(new GameObject().AddComponent<FreeThrowController>(), "FreeThrow", 5, 0, 3);
		free._fixPoint = Point(0, 4);
		select._freethrowController = free.gameObject;
		ThreePointController three = (ThreePointController)mode(new GameObject().AddComponent<ThreePointController>(), "ThreePoint", 0, 60, 15);
		// The five three-point spots all use 6.5 for z, with angles from -60 to 60 in steps of 30.
		three._shootPoints = new[] { Point(-60, 6.5f), Point(-30, 6.5f), Point(0, 6.5f), Point(30, 6.5f), Point(60, 6.5f) };
		three.ballPanel = Obj("ThreePointBalls", hud.transform, false);
		three.ballText = Label("ThreeBalls", three.ballPanel.transform);
		select._3PointController = three.gameObject;
		// The whole tree, including the six inactive mode controllers and every shared panel,
		// becomes one prefab.
		return EngineHost.MakePrefab(root);
	}

	static GameObject MultiPrefab<T>(string name) where T : MultiModelController
	{
		T c = Obj(name).AddComponent<T>();
		Transform ui = c.transform;
		c._menuManager = Add<PanelManager>("MatchMenuManager", ui);
		c._mainMenu = Panel("MatchHUD", ui);
		Transform hud = c._mainMenu.transform;
		// Unlike the single modes, the player and the competitor each get their own name, score
		// and energy widgets in the match HUD.
		c._player = Player(Label("PlayerName", hud), Label("PlayerScore", hud), Add<EnergyBar>("PlayerEnergy", hud));
		c._competitor = Player(Label("CompetitorName", hud), Label("CompetitorScore", hud), Add<EnergyBar>("CompetitorEnergy", hud));
		c._timeText = Label("Time", hud);
		c._countDownText = Label("CountDown", hud, false);
		c._playerPlusScore = Add<PlusScoreText>("PlayerPlus", hud, false);
		c._competitorPlusScore = Add<PlusScoreText>("CompetitorPlus", hud, false);
		c._bonusActiveTip = Obj("BonusActive", hud, false);
		c._bonusGetTip = Obj("BonusGet", hud, false);
		c._waitingPanel = Panel("Waiting", ui);
		c._scorePanel = Panel("ScorePanel", ui);
		// The match modes use five shoot points, 0 at 4, then ±30 at 5 and ±45 at 6.
		c._shootPoints = new[] { Point(0, 4), Point(30, 5), Point(-30, 5), Point(45, 6), Point(-45, 6) };
		With<PausePanel>(Panel("PauseMenu", ui));

		ClassicModelController classic = c as ClassicModelController;
		if (classic != null)
		{
			// Only the classic match puts a ScorePanel on the score panel and adds the ClassicOver
			// panel.
			With<ScorePanel>(classic._scorePanel);
			classic._overMenu = Panel("ClassicOver", ui);
			With<ClassicOverPanel>(classic._overMenu);
		}
		ChampionshipsController cs = c as ChampionshipsController;
		if (cs != null)
		{
			cs._roundPanel = Panel("RoundPanel", ui);
			cs._roundText = Label("Round", cs._roundPanel.transform);
			cs._overPanel = Panel("SetOver", ui);
			// The game-over layer gets a reference back to the tournament controller that owns it.
			With<CSGameOverLayer>(cs._overPanel)._controller = cs;
		}
		return EngineHost.MakePrefab(c.gameObject);
	}

	static GameObject GuidePrefab()
	{
		NewGuideController g = Obj("GuideController").AddComponent<NewGuideController>();
		Transform ui = g.transform;
		g._panelManager = Add<PanelManager>("GuideMenuManager", ui);
		g._mainMenu = Panel("GuideHUD", ui);
		g._tipPanel = Panel("TipPanel", ui);
		g._guideText = Label("GuideText", g._tipPanel.transform);
		g._tipText = Label("TipText", g._tipPanel.transform, false);
		// The tip text is set while the label is still inactive, so it is ready whenever the label
		// is shown.
		g._tipText.text = "Tap to continue";
		g._finger = Add<Image>("Finger", g._tipPanel.transform, false);
		g._rewardDialog = Panel("RewardDialog", ui);
		g._coinText = Label("Coins", g._rewardDialog.transform);
		g._cashText = Label("Cash", g._rewardDialog.transform);
		g._ballPanel = Obj("BallPanel", ui, false);
		g._ballImages = new Image[3];
		// There are three ball images, Ball1 to Ball3, under the hidden ball panel.
		for (int i = 0; i < 3; i++) g._ballImages[i] = Add<Image>("Ball" + (i + 1), g._ballPanel.transform);
		g._player = Player(Label("PlayerName", ui), Label("Score", ui), Add<EnergyBar>("EnergyBar", ui));
		g._plusScoreText = Add<PlusScoreText>("PlusScore", ui, false);
		g._fixPoint = Point(0, 4);
		// The guide builds its own confirm dialog prefab instead of reusing the one made in Menu.
		g._confirmDialog = EngineHost.MakePrefab(Obj("ConfirmDialog").AddComponent<ConfirmDialog>().gameObject);
		g._coinBonus = 200;
		g._cashBonus = 5;
		g._bonusActiveTip = Obj("BonusActive", ui, false);
		g._bonusGetTip = Obj("BonusGet", ui, false);
		return EngineHost.MakePrefab(g.gameObject);
	}
}
