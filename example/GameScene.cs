// The host's scene files: scene 0 (the boot scene) and scene 1 (the game scene), built in code from
// the game's classes with the fields set as the scene editor would and the buttons' and toggles'
// events wired to the methods the scene would call. Prefabs that the engine keeps as assets sit
// under the inactive object Prefabs. The host's physics helpers move the car and send its messages.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CyneVik.Ads;
using CyneVik.GameConstructor;
using CyneVik.Utils;
using UnityStandardAssets.Utility;

public class GameScene {
	/// <summary>
	/// One frame of the host's loop, in seconds; Run moves time only in whole frames of this
	/// length.
	/// </summary>
	public const float Frame = 0.02f;
	/// <summary>
	/// Mode index m runs 0 to 3 in this order everywhere: level lists, buttons, garages, car names
	/// and the mode events.
	/// </summary>
	static readonly string[] Modes = { "City", "OffRoad", "Big", "Heavy" };

	public static GameScene Current;

	public Globals globals;
	public LevelTypeSwitch typeSwitch;
	public GameObject levels, inGame, prefabs;
	public LevelStartLight city;
	public LevelStartHeavy offRoad;
	public LevelStartBus big;
	public LevelStartTruck heavy;
	public CarSpawner spawner;
	public TruckTypeSwitch truckSwitch;
	/// <summary>
	/// Filled by MakeLevelList as buttons[m][level - 1], two buttons per mode.
	/// </summary>
	public LevelButton[][] buttons = new LevelButton[4][];
	public CarSwitcher cityGarage;
	public BigCarSwitcher offRoadGarage;
	public BusCarSwitcher bigGarage;
	public HeavyCarSwitcher heavyGarage;
	public GarageCamPos garageCam;
	public bl_CameraOrbit orbit;
	public RCC_Camera cam;
	public CamManager camManager;
	public Controls controls;
	public LevelController etalon;
	public GameObject zonator, stopGO, waitGO, turn;
	public Text zoneText, stop, wait;
	public RCC_UISteeringWheelController wheel;
	public RCC_UIController left, right;
	public RCC_UIDashboardButton gear;
	public FPSDisplay fps;
	public IOGFXPostProcessing postProcessing;
	public AdManager ads;
	public FreeRideMode freeRide;
	public HideNextLvl nextLvl;
	public HighLightTexMove water;
	public IOSparks sparks;
	public GameObject dust;
	public LogoToggleChecker logo;
	public UnityEvent[] mode = new UnityEvent[4];
	public UnityEvent play, restart, next, back, pause, resume, quit, freeRideMode, changeCam;

	/// <summary>
	/// One clip shared by every checkpoint, car, button and logo that beeps.
	/// </summary>
	AudioClip beep = new AudioClip();
	Transform canvas;

	public static void Register () {
		SceneManager.Register(0, () => new GameObject("Boot").AddComponent<OnSceneLoad>());
		// Current is set before Build, so it already refers to this scene while the objects are
		// made.
		SceneManager.Register(1, () => { Current = new GameScene(); Current.Build(); });
	}

	/// <summary>
	/// Boots as the engine would: scene 0, whose OnSceneLoad loads scene 1, whose Starts then run.
	/// </summary>
	public static GameScene Boot () {
		Register();
		SceneManager.LoadScene(0);
		Run(3 * Frame);
		return Current;
	}

	public static void Run (float seconds) {
		// The half-frame margin keeps float drift in t from adding a frame: Run(3 * Frame) runs
		// exactly 3 frames, Run(0.6f) runs 30, and anything under 0.01 s runs none.
		for (float t = 0; t < seconds - Frame / 2; t += Frame)
			PlayerLoop.RunFrame(Frame);
	}

	static GameObject Make (string name, Transform parent, string tag = "Untagged") {
		GameObject obj = new GameObject(name);
		obj.tag = tag;
		// With false, the local values stay as they are, so positions set later are relative to
		// the parent.
		obj.transform.SetParent(parent, false);
		return obj;
	}

	static T Add<T> (string name, Transform parent) where T : Component {
		return Make(name, parent).AddComponent<T>();
	}

	static UnityEvent Event (params UnityAction[] calls) {
		UnityEvent e = new UnityEvent();
		foreach (UnityAction call in calls)
			e.AddListener(call);
		return e;
	}

	void Build () {
		// Prefabs, Canvas and InGame must exist before the Make* steps below, which put templates,
		// UI and levels under them.
		prefabs = Make("Prefabs", null);
		// Inactive, so every template under it (levels, garage cars) is inactive in the hierarchy.
		prefabs.SetActive(false);
		canvas = Make("Canvas", null).transform;
		canvas.localScale = new Vector3(0.5f, 0.5f, 1);
		inGame = Make("InGame", null);
		// Off until play turns it on.
		inGame.SetActive(false);

		globals = Add<Globals>("Globals", null);
		globals.purseCity = Add<Text>("PurseCity", canvas);
		globals.purseOffRoad = Add<Text>("PurseOffRoad", canvas);
		globals.purseBig = Add<Text>("PurseBig", canvas);
		globals.purseHeavy = Add<Text>("PurseHeavy", canvas);
		// Two levels each, as MakeLevels builds them; City's count is not set here.
		globals.totalLevelsOffRoad = globals.totalLevelsBig = globals.totalLevelsHeavy = 2;
		globals.freerideLevel = MakeLevel("FreeRideLevel", "Check");

		gear = Add<RCC_UIDashboardButton>("SpeedControllerBwd", canvas);
		left = Add<RCC_UIController>("Left", canvas);
		right = Add<RCC_UIController>("Right", canvas);
		// steeringWheelRect takes a RectTransform with a size, which Make does not give, so the
		// wheel is built by hand.
		GameObject wheelObject = new GameObject("SteeringWheel");
		RectTransform wheelRect = wheelObject.AddComponent<RectTransform>();
		wheelRect.rect = new Rect(0, 0, 200, 200);
		wheelRect.SetParent(canvas, false);
		wheel = wheelObject.AddComponent<RCC_UISteeringWheelController>();
		wheel.steeringWheelRect = wheelRect;
		postProcessing = Add<IOGFXPostProcessing>("PostProcessing", null);
		fps = canvas.gameObject.AddComponent<FPSDisplay>();
		fps.txt = Add<Text>("FPS", canvas);
		fps.iogfx = postProcessing;
		fps.wheel = wheel;
		canvas.gameObject.AddComponent<ChangeResolution>();

		MakeInGameUI();
		MakeCars();
		MakeLevels();
		MakeGarages();
		MakeMenu();
		MakeEffects();
	}

	void MakeInGameUI () {
		Transform ui = inGame.transform;
		etalon = Add<LevelController>("EtalonLevel", ui);
		// etalon is kept disabled; the fields set below hand it the in-game UI.
		etalon.enabled = false;
		etalon.timeTxt = Add<Text>("Time", ui);
		etalon.wheel = wheel;
		etalon.left = left;
		etalon.right = right;
		etalon.crashCross1 = Make("CrashCross1", ui);
		etalon.crashCross2 = Make("CrashCross2", ui);
		etalon.crashCross3 = Make("CrashCross3", ui);
		etalon.crashCross1p = Make("CrashCross1p", ui);
		etalon.crashCross2p = Make("CrashCross2p", ui);
		etalon.crashCross3p = Make("CrashCross3p", ui);
		// The three animated panels sit on the canvas, not under InGame, so they stay active while
		// InGame is off.
		etalon.inGame = Add<Animator>("InGamePanel", canvas);
		etalon.gameOver = Add<Animator>("GameOverPanel", canvas);
		etalon.finish = Add<Animator>("FinishPanel", canvas);
		etalon.star1 = Make("Star1", etalon.finish.transform);
		etalon.star2 = Make("Star2", etalon.finish.transform);
		etalon.star3 = Make("Star3", etalon.finish.transform);
		etalon.global = globals;
		etalon.carCrashed = Make("CarCrashed", ui);
		etalon.tooSlow = Make("TooSlow", ui);

		zonator = Make("Zonator", ui);
		zoneText = Add<Text>("ZoneText", zonator.transform);
		stop = Add<Text>("Stop", ui);
		stopGO = stop.gameObject;
		wait = Add<Text>("Wait", ui);
		waitGO = wait.gameObject;
		turn = Make("Turn", ui);

		GameObject camera = Make("Camera", null, "MainCamera");
		// Off the origin, so the distance from the camera to a car, which the flare test divides
		// by, is not zero.
		camera.transform.position = new Vector3(0, 10, -10);
		cam = camera.AddComponent<RCC_Camera>();
		orbit = camera.AddComponent<bl_CameraOrbit>();
		camManager = Add<CamManager>("CamManager", ui);
		camManager.cam = cam;
		camManager.globals = globals;
	}

	/// <summary>
	/// The spawnable cars sit inactive under PREFABED_CARS. CarSpawner picks cars[carIndex - 1] for
	/// the first three modes, and for Heavy cars[16 + heavy car] or, on cistern levels, cars[17 +
	/// heavy car].
	/// </summary>
	void MakeCars () {
		GameObject prefabed = Make("PREFABED_CARS", null);
		truckSwitch = prefabed.AddComponent<TruckTypeSwitch>();
		truckSwitch.isCistern = new bool[] { false, true };
		spawner = Add<CarSpawner>("Spawner", null);
		spawner.spawnPoint = Make("SpawnPoint", spawner.transform);
		spawner.global = globals;
		spawner.truckSwitch = truckSwitch;
		// Slots 6 to 15 stay null; only 0 to 5 and 16 to 18 are filled.
		spawner.cars = new GameObject[19];
		for (int i = 0; i < 6; i++)
			spawner.cars[i] = MakeCar(Modes[i / 2] + "Car" + (i % 2 + 1), false, prefabed.transform);
		spawner.cars[16] = MakeCar("Truck", false, prefabed.transform);
		// Both slots hold the cistern truck, so 17 + heavy car gives one for heavy car 0 or 1.
		spawner.cars[17] = spawner.cars[18] = MakeCar("CisternTruck", true, prefabed.transform);
	}

	GameObject MakeCar (string name, bool cistern, Transform parent) {
		// A cistern truck's root is not tagged Player; its Cistern child is, so Player finds the
		// cistern, not the truck.
		GameObject car = Make(name, parent, cistern ? "Untagged" : "Player");
		car.SetActive(false);
		RCC_CarControllerV3 rcc = car.AddComponent<RCC_CarControllerV3>();
		car.AddComponent<Rigidbody>();
		Navigator navigator = car.AddComponent<Navigator>();
		navigator.global = globals;
		navigator.rcc = rcc;
		navigator.zonator = zonator;
		navigator.zoneText = zoneText;
		navigator.stopGO = stopGO;
		navigator.waitGO = waitGO;
		navigator.turn = turn;
		navigator.stop = stop;
		navigator.wait = wait;
		navigator.clip = beep;
		car.AddComponent<OnEnableCars>().gear = gear.gameObject;
		ClutchInertiaFixer fixer = car.AddComponent<ClutchInertiaFixer>();
		// Read right after AddComponent, so this is the controller's initial clutchInertia.
		fixer.defaultInertia = rcc.clutchInertia;
		fixer.rcc_ctrl = rcc;
		foreach (string side in new string[] { "LB", "RB", "LF", "RF" }) {
			GameObject indicator = Make("IndicatorLight" + side, car.transform);
			indicator.AddComponent<Light>();
			indicator.AddComponent<LightsLR>();
		}
		LensFlares flares = Add<LensFlares>("HeadLight", car.transform);
		flares.transform.localPosition = new Vector3(0, 0.5f, 2);
		flares.lght = flares.gameObject.AddComponent<Light>();
		flares.lf = flares.gameObject.AddComponent<LensFlare>();
		// The Player-tagged object gets the audio and camera config: the car itself, or the
		// Cistern child on a cistern truck.
		GameObject player = car;
		if (cistern) {
			player = Make("Cistern", car.transform, "Player");
			player.AddComponent<Rigidbody>();
			CisternNavigator cisternNavigator = player.AddComponent<CisternNavigator>();
			cisternNavigator.rcc = rcc;
			cisternNavigator.clip = beep;
		}
		player.AddComponent<AudioSource>();
		player.AddComponent<RCC_CameraConfig>();
		return car;
	}

	/// <summary>
	/// A level: the root tagged LevelController with a disabled LevelController and LevelManager,
	/// and a checkpoint for each tag given, 20 units apart, the first one active.
	/// </summary>
	GameObject MakeLevel (string name, params string[] points) {
		GameObject level = Make(name, prefabs.transform, "LevelController");
		LevelManager manager = level.AddComponent<LevelManager>();
		manager.enabled = false;
		manager.checkPoints = new Transform[points.Length];
		LevelController controller = level.AddComponent<LevelController>();
		controller.enabled = false;
		controller.manager = manager;
		for (int i = 0; i < points.Length; i++) {
			// Named by tag plus 1-based position: MakeLevel("CityLevel1", "Check", "Zone") gives
			// Check1 at (0, 0, 20) and Zone2 at (5, 0, 40).
			GameObject point = Make(points[i] + (i + 1), level.transform, points[i]);
			point.transform.localPosition = new Vector3(5 * i, 0, 20 * (i + 1));
			point.AddComponent<Collider>();
			CheckPoints checkPoint = point.AddComponent<CheckPoints>();
			checkPoint.active = i == 0;
			checkPoint.visuals = Make("Visuals", point.transform);
			checkPoint.source = point.AddComponent<AudioSource>();
			checkPoint.clip = beep;
			manager.checkPoints[i] = point.transform;
		}
		return level;
	}

	void MakeLevels () {
		levels = Make("Levels", null);
		// Inactive until play; each time it turns on, the OnEnableCallback that MakeMenu adds
		// runs.
		levels.SetActive(false);
		city = levels.AddComponent<LevelStartLight>();
		offRoad = levels.AddComponent<LevelStartHeavy>();
		big = levels.AddComponent<LevelStartBus>();
		heavy = levels.AddComponent<LevelStartTruck>();
		city.enabled = offRoad.enabled = big.enabled = heavy.enabled = false;
		city.global = offRoad.global = big.global = heavy.global = globals;
		city.spawner = offRoad.spawner = big.spawner = heavy.spawner = spawner.gameObject;
		city.rcc = offRoad.rcc = big.rcc = heavy.rcc = gear;
		// Level k of a mode is level[k - 1], the same order as the buttons in its list.
		city.level = new GameObject[] { MakeLevel("CityLevel1", "Check", "Zone"), MakeLevel("CityLevel2", "Zone", "Zone") };
		offRoad.level = new GameObject[] { MakeLevel("OffRoadLevel1", "Zone"), MakeLevel("OffRoadLevel2", "Check", "Zone") };
		big.level = new GameObject[] { MakeLevel("BigLevel1", "Zone"), MakeLevel("BigLevel2", "Check", "Zone") };
		heavy.level = new GameObject[] { MakeLevel("HeavyLevel1", "Zone"), MakeLevel("HeavyLevel2", "Check", "Zone") };

		typeSwitch = Add<LevelTypeSwitch>("LevelTypeSwitch", null);
		typeSwitch.global = globals;
		// The switch's slots go by other names: heavyCars and levelsHeavy are the OffRoad mode
		// (list 1), bus is Big and truck is Heavy.
		typeSwitch.lightCars = city;
		typeSwitch.heavyCars = offRoad;
		typeSwitch.bus = big;
		typeSwitch.truck = heavy;
		typeSwitch.levelsLight = MakeLevelList(0);
		typeSwitch.levelsHeavy = MakeLevelList(1);
		typeSwitch.levelsBus = MakeLevelList(2);
		typeSwitch.levelsTruck = MakeLevelList(3);
		// City's list is the starting one.
		globals.levels = typeSwitch.levelsLight.transform;
	}

	GameObject MakeLevelList (int m) {
		GameObject list = new GameObject(Modes[m] + "Levels");
		// The cast for scroll below relies on this RectTransform being the list's transform.
		list.AddComponent<RectTransform>().SetParent(canvas, false);
		list.SetActive(false);
		buttons[m] = new LevelButton[2];
		for (int i = 0; i < 2; i++) {
			LevelButton button = Add<LevelButton>("Level", list.transform);
			// Buttons sit 300 apart; choosing level 2 scrolls the list to -300, as the list test
			// expects.
			button.transform.localPosition = new Vector3(300 * i, 0, 0);
			button.global = globals;
			button.number = Add<Text>("Number", button.transform);
			button.starContainer = Make("Stars", button.transform);
			button.star1 = Make("Star1", button.starContainer.transform);
			button.star2 = Make("Star2", button.starContainer.transform);
			button.star3 = Make("Star3", button.starContainer.transform);
			button.toggle = button.gameObject.AddComponent<Toggle>();
			button.toggle.onValueChanged.AddListener(button.Switch);
			button.locker = Make("Locker", button.transform);
			button.bodyNormal = Make("BodyNormal", button.transform);
			button.bodyChosen = Make("BodyChosen", button.transform);
			button.source = button.gameObject.AddComponent<AudioSource>();
			button.clip = beep;
			// Exactly one mode flag is true, the one for m.
			button.isCity = m == 0;
			button.isOffRoad = m == 1;
			button.isBig = m == 2;
			button.isHeavy = m == 3;
			button.scroll = (RectTransform)list.transform;
			buttons[m][i] = button;
		}
		return list;
	}

	void MakeGarages () {
		GameConstructor constructor = Add<GameConstructor>("GameConstructor", null);
		// firstIndex is the carIndex of the mode's first car; for City, OffRoad and Big, carIndex
		// - 1 is its slot in spawner.cars, so 1, 3 and 5 give slots 0, 2 and 4.
		constructor.cars1 = MakeGarageCars(0, 1);
		constructor.cars2 = MakeGarageCars(1, 3);
		constructor.cars3 = MakeGarageCars(2, 5);
		constructor.cars4 = MakeGarageCars(3, 17);
		cityGarage = MakeGarage<CarSwitcher>(0, globals.purseCity);
		cityGarage.global = globals;
		cityGarage.buttonNext = Make("Next", cityGarage.transform);
		cityGarage.buttonPrev = Make("Prev", cityGarage.transform);
		offRoadGarage = MakeGarage<BigCarSwitcher>(1, globals.purseOffRoad);
		offRoadGarage.global = globals;
		offRoadGarage.buttonNext = Make("Next", offRoadGarage.transform);
		offRoadGarage.buttonPrev = Make("Prev", offRoadGarage.transform);
		bigGarage = MakeGarage<BusCarSwitcher>(2, globals.purseBig);
		bigGarage.global = globals;
		bigGarage.buttonNext = Make("Next", bigGarage.transform);
		bigGarage.buttonPrev = Make("Prev", bigGarage.transform);
		heavyGarage = MakeGarage<HeavyCarSwitcher>(3, globals.purseHeavy);
		heavyGarage.global = globals;
		heavyGarage.buttonNext = Make("Next", heavyGarage.transform);
		heavyGarage.buttonPrev = Make("Prev", heavyGarage.transform);

		garageCam = Add<GarageCamPos>("GarageCamPos", null);
		garageCam.smallPos = Make("SmallPos", garageCam.transform).transform;
		garageCam.bigPos = Make("BigPos", garageCam.transform).transform;
		garageCam.cam = orbit;
	}

	GameObject[] MakeGarageCars (int m, int firstIndex) {
		GameObject[] cars = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			CarStatus status = Add<CarStatus>(Modes[m] + "GarageCar" + (i + 1), prefabs.transform);
			status.carIndex = firstIndex + i;
			cars[i] = status.gameObject;
		}
		return cars;
	}

	T MakeGarage<T> (int m, Text purse) where T : Component {
		GameObject garage = Make(Modes[m] + "Garage", null);
		CarGarageUIKeeper keeper = garage.AddComponent<CarGarageUIKeeper>();
		// Car 1 is free and car 2 costs 10; with an empty purse, car 2 shows "0 / 10".
		keeper.prices = new int[] { 0, 10 };
		keeper.playerScore = purse;
		keeper.price = Add<Text>("Price", Make("PricePanel", garage.transform).transform);
		keeper.screenButton = Make("ScreenButton", garage.transform);
		keeper.locker = Make("Locker", garage.transform);
		keeper.playButton = Make("PlayButton", garage.transform);
		return garage.AddComponent<T>();
	}

	void MakeMenu () {
		controls = Add<Controls>("Controls", null);
		controls.wheel = Add<Toggle>("WheelToggle", canvas);
		controls.arrows = Add<Toggle>("ArrowsToggle", canvas);
		controls.wheel.onValueChanged.AddListener(controls.Toggle);
		controls.arrows.onValueChanged.AddListener(controls.Toggle);
		ads = Add<AdManager>("AdManager", null);
		ads.gameObject.AddComponent<LogAdNetwork>();
		freeRide = Add<FreeRideMode>("FreeRideMode", null);
		freeRide.global = globals;
		nextLvl = Add<HideNextLvl>("HideNextLvl", null);
		nextLvl.globals = globals;
		nextLvl.nextButton = Make("NextButton", canvas);
		// Runs each time Levels turns on, that is, at each play.
		levels.AddComponent<OnEnableCallback>().onEnable = Event(nextLvl.CheckNextLvl, fps.LowRes);

		UnityAction[] setters = { globals.IsCity, globals.IsOffRoad, globals.IsBig, globals.IsHeavy };
		for (int m = 0; m < 4; m++) {
			// 1 is the small garage position, for City; the other modes use 2, the big one.
			int pos = m == 0 ? 1 : 2;
			// pos is declared inside the loop, so each lambda keeps its own value. Listeners run
			// in the order added, so the mode flag is set before SetType runs.
			mode[m] = Event(setters[m], typeSwitch.SetType, () => garageCam.SetPos(pos));
		}
		// Levels turns on before the StartLevel calls, so its OnEnableCallback runs first.
		play = Event(() => inGame.SetActive(true), () => levels.SetActive(true), city.StartLevel, offRoad.StartLevel, big.StartLevel, heavy.StartLevel);
		// play.Invoke binds the event object that play holds at this point, so play must be built
		// first; if the field is replaced later, restart still calls the old event. The same holds
		// for restart in next and back in quit.
		restart = Event(city.Restart, offRoad.Restart, big.Restart, heavy.Restart, play.Invoke);
		next = Event(globals.NextLvl, restart.Invoke);
		back = Event(city.Back, offRoad.Back, big.Back, heavy.Back, () => inGame.SetActive(false));
		pause = Event(globals.Pause);
		resume = Event(() => globals.UnPause(0));
		quit = Event(() => globals.UnPause(1), back.Invoke);
		freeRideMode = Event(freeRide.StartMode, play.Invoke);
		changeCam = Event(camManager.ChangeCam);
	}

	void MakeEffects () {
		water = Add<HighLightTexMove>("Water", null);
		water.mat = new Material();
		water.isWater = true;
		sparks = Add<IOSparks>("Sparks", null);
		sparks.gameObject.AddComponent<Renderer>().material = new Material();
		dust = Add<TimedObjectDestructor>("Dust", null).gameObject;
		Make("Puff", dust.transform);
		logo = Add<LogoToggleChecker>("LogoToggle", canvas);
		// With index 2, turning the toggle on shows Logo2.
		logo.index = 2;
		logo.toggle = logo.gameObject.AddComponent<Toggle>();
		logo.toggle.onValueChanged.AddListener(logo.Toggle);
		logo.t1 = Make("Logo1", logo.transform);
		logo.t2 = Make("Logo2", logo.transform);
		logo.t3 = Make("Logo3", logo.transform);
		logo.t4 = Make("Logo4", logo.transform);
		logo.source = logo.gameObject.AddComponent<AudioSource>();
		logo.clip = beep;
	}

	/// <summary>
	/// The object tagged Player: the car, or a cistern truck's cistern.
	/// </summary>
	public static GameObject Player {
		// Gives null when no object has the tag, as after back.
		get { return GameObject.FindGameObjectWithTag("Player"); }
	}

	/// <summary>
	/// A click on a level in a list: the list's toggle group turns the other toggles off, and a
	/// click on the toggle that is on keeps it on and reports it again.
	/// </summary>
	public void Choose (int m, int level) {
		// level is 1-based.
		LevelButton chosen = buttons[m][level - 1];
		// A disabled toggle ignores the click.
		if (!chosen.toggle.enabled)
			return;
		foreach (LevelButton button in buttons[m]) {
			if (button != chosen)
				button.toggle.isOn = false;
		}
		// Setting isOn to the value it already has raises no event, so a repeat click is reported
		// by hand.
		if (chosen.toggle.isOn)
			chosen.toggle.onValueChanged.Invoke();
		chosen.toggle.isOn = true;
	}

	/// <summary>
	/// The host's physics: the car is moved onto the target, lined up with it and stopped, and the
	/// target's trigger reaches the object tagged Player.
	/// </summary>
	public static void DriveTo (Transform target) {
		GameObject player = Player;
		// The Navigator sits on the car root; a Player without one is a cistern, and its parent is
		// the truck that has to move.
		Transform car = player.GetComponent<Navigator>() != null ? player.transform : player.transform.parent;
		car.position = target.position;
		car.rotation = target.rotation;
		// For a plain car, both entries are the same body and it is zeroed twice.
		foreach (Rigidbody body in new Rigidbody[] { car.GetComponent<Rigidbody>(), player.GetComponent<Rigidbody>() })
			body.velocity = Vector3.zero;
		player.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
	}

	/// <summary>
	/// The host's physics: the car hits the object, which reaches the object tagged Player.
	/// </summary>
	public static void Hit (Transform obstacle) {
		Player.SendMessage("OnCollisionEnter", new Collision { transform = obstacle });
		// The sparks appear where the Player is.
		IOSparks.GetSparks(Player.transform.position, Vector3.up);
	}
}
