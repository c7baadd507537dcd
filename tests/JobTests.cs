// One test a job of ../shared/DESIGN.md, each through the game scene as the host joins it.
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

/// <summary>
/// Each test builds its scene with Play.Boot, whose arguments are saved-value names each followed
/// by a number, or with Play.Level, and then checks the scene objects and PlayerPrefs.
/// </summary>
public class JobTests {
	[Fact]
	public void BootLoadsTheGameScene () {
		GameScene scene = Play.Boot();
		// GameObject.Find skips objects that are not active in the hierarchy, so a null shows only
		// that Boot is inactive or destroyed, not which.
		Assert.Null(GameObject.Find("Boot"));
		Assert.NotNull(GameObject.Find("Globals"));
		Assert.Equal("0", scene.globals.purseCity.text);
	}

	[Fact]
	public void SavedProgressLoadsResetsAndGodmodeFillsThePurses () {
		GameScene scene = Play.Boot("UnlockedLvlOffRoad", 2, "LastPlayLvlBig", 2, "StarsHeavy", 7);
		Globals g = scene.globals;
		// Keys that were not given read 0 from PlayerPrefs, yet Globals is expected to give their
		// unlock counts as 1.
		Assert.Equal(new int[] { 1, 2, 1, 1 }, new int[] { g.unlockedLvlCity, g.unlockedLvlOffRoad, g.unlockedLvlBig, g.unlockedLvlHeavy });
		Assert.Equal(2, g.lastPlayLvlBig);
		Assert.Equal("7", g.purseHeavy.text);
		Assert.Equal(2, g.totalLevelsCity);

		// With reset set, Init is expected to clear saved stars and unlocks: StarsHeavy goes from
		// 7 to 0 and the OffRoad unlock from 2 to 1.
		g.reset = true;
		g.Init();
		Assert.Equal(0, PlayerPrefs.GetInt("StarsHeavy"));
		Assert.Equal("0", g.purseHeavy.text);
		Assert.Equal(1, g.unlockedLvlOffRoad);

		CyneVik.Utils.Godmode.on = true;
		g.Init();
		Assert.Equal("1000", g.purseCity.text);
		Assert.Equal("1000", g.purseHeavy.text);
	}

	[Fact]
	public void ModeTurnsOnOneStarterAndItsLevelList () {
		GameScene scene = Play.Boot();
		// Index 1 is off road, and only its starter and the levelsHeavy list are expected on.
		scene.mode[1].Invoke();
		Assert.True(scene.globals.isOffRoad);
		Assert.False(scene.globals.isCity || scene.globals.isBig || scene.globals.isHeavy);
		Assert.True(scene.offRoad.enabled);
		Assert.False(scene.city.enabled || scene.big.enabled || scene.heavy.enabled);
		Assert.True(scene.typeSwitch.levelsHeavy.activeSelf);
		Assert.False(scene.typeSwitch.levelsLight.activeSelf || scene.typeSwitch.levelsBus.activeSelf || scene.typeSwitch.levelsTruck.activeSelf);
	}

	[Fact]
	public void LevelListShowsLockStarsAndTheLastPlayedChoice () {
		// City level 2 is unlocked and last played, and level 1 holds 2 stars, which should show
		// as star2 without star3 and with the second toggle on.
		GameScene scene = Play.Boot("UnlockedLvlCity", 2, "LastPlayLvlCity", 2, "1StarsCity", 2);
		scene.mode[0].Invoke();
		Play.Run(GameScene.Frame);
		LevelButton first = scene.buttons[0][0];
		LevelButton second = scene.buttons[0][1];
		Assert.Equal("1", first.number.text);
		Assert.Equal("2", second.number.text);
		Assert.False(second.locker.activeSelf);
		Assert.True(first.star2.activeSelf);
		Assert.False(first.star3.activeSelf);
		Assert.True(second.toggle.isOn);
		Assert.True(second.bodyChosen.activeSelf);
		Assert.Equal(-300, second.scroll.localPosition.x);

		// Choose takes a list index and a level number counted from 1, so (0, 1) is expected to
		// pick buttons[0][0].
		scene.Choose(0, 1);
		Assert.True(first.bodyChosen.activeSelf);
		Assert.False(second.bodyChosen.activeSelf);
		Assert.Equal(1, scene.globals.currentLvlCity);
		Assert.Equal(1, PlayerPrefs.GetInt("LastPlayLvlCity"));
		Assert.Equal(1, first.source.oneShots);
	}

	[Fact]
	public void GarageShowsTheSavedCarSwitchesAndAimsTheCamera () {
		// A CarIndex of 1 shows cars[1] and gives currentCar 2, one more than the index.
		GameScene scene = Play.Boot("CarIndex", 1);
		CarSwitcher garage = scene.cityGarage;
		CarGarageUIKeeper keeper = garage.GetComponent<CarGarageUIKeeper>();
		Assert.True(garage.cars[1].activeSelf);
		Assert.False(garage.cars[0].activeSelf);
		Assert.Equal(2, scene.globals.currentCar);
		Assert.False(garage.buttonNext.activeSelf);
		Assert.True(keeper.locker.activeSelf);
		Assert.False(keeper.playButton.activeSelf);
		Assert.Equal("0 / 10", keeper.price.text);

		// Moving to index 0 is expected to save CarUnlocked1 as 1 and show the play button.
		garage.PrevCar();
		Assert.Equal(1, scene.globals.currentCar);
		Assert.Equal(0, PlayerPrefs.GetInt("CarIndex"));
		Assert.True(keeper.playButton.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("CarUnlocked1"));

		// Index 3 is expected to aim the orbit at bigPos.
		scene.mode[3].Invoke();
		Assert.Same(scene.garageCam.bigPos, scene.orbit.Target);
	}

	[Fact]
	public void StartLevelSpawnsTheModesCarInTheChosenLevel () {
		// Play.Level takes a mode index and a level number, so (1, 1) is expected to clone
		// OffRoadCar1 inside OffRoadLevel1.
		GameScene scene = Play.Level(1, 1);
		GameObject car = GameScene.Player;
		Assert.Equal("OffRoadCar1(Clone)", car.name);
		Assert.Equal("OffRoadLevel1(Clone)", car.transform.parent.name);
		Assert.Same(Play.Controller, car.GetComponent<Navigator>().controller);
		Assert.True(Play.Controller.enabled);
		Assert.True(car.GetComponent<RCC_CarControllerV3>().canControl);
		Assert.Same(car.transform, scene.cam.playerCar);
		Assert.Equal(1, scene.gear.gearDirection);
	}

	[Fact]
	public void FreeRideLoadsTheFreeRideLevel () {
		GameScene scene = Play.Boot();
		scene.mode[0].Invoke();
		Play.Run(GameScene.Frame);
		scene.freeRideMode.Invoke();
		Assert.Equal(999, scene.globals.currentLvlCity);
		Assert.Equal("FreeRideLevel(Clone)", GameScene.Player.transform.parent.name);
		Assert.Equal("CityCar1(Clone)", GameScene.Player.name);
	}

	[Fact]
	public void CountdownLosesAStarAtHalfTimeAndTheWheelTurnsTheIndicatorsOn () {
		GameScene scene = Play.Level(0, 1);
		Play.Run(2);
		// A reading of 82 after 2 s puts the limit near 84 s, so half time falls near 42 s.
		Assert.Equal("TIME: 82", scene.etalon.timeTxt.text);

		scene.wheel.input = -0.95f;
		Play.Run(GameScene.Frame);
		LightsLR indicator = GameObject.Find("IndicatorLightLF").GetComponent<LightsLR>();
		Light light = indicator.GetComponent<Light>();
		Assert.True(indicator.enabled);
		Assert.True(GameScene.Player.GetComponent<AudioSource>().isPlaying);
		Assert.True(light.enabled);
		Play.Run(0.6f);
		// The Light goes off within 0.6 s while the LightsLR stays enabled, so the indicator is
		// expected to blink.
		Assert.False(light.enabled);
		scene.wheel.input = 0;
		Play.Run(GameScene.Frame);
		Assert.False(indicator.enabled);
		Assert.False(GameScene.Player.GetComponent<AudioSource>().isPlaying);

		Play.Run(40);
		// By now 2 + 0.6 + 40 s plus two frames have run, just past half time, so one of the 3
		// stars is gone.
		Assert.Equal(2, Play.Controller.stars);
		Assert.True(scene.etalon.tooSlow.activeSelf);

		Play.Controller.StartLevel();
		Assert.False(scene.etalon.tooSlow.activeSelf);
		Play.Run(43);
		// The count is still 2, not 1, so StartLevel is expected to give the star back, and the 43
		// s run passes half time again.
		Assert.Equal(2, Play.Controller.stars);
		Assert.True(scene.etalon.tooSlow.activeSelf);
	}

	[Fact]
	public void ParkingInAZoneCountsDownBeepsAndMovesOn () {
		GameScene scene = Play.Level(0, 1);
		Transform check = Play.Manager.target;
		GameScene.DriveTo(check);
		Transform zone = Play.Manager.target;
		Assert.Equal("Zone2", zone.name);
		Assert.False(check.GetComponent<CheckPoints>().enabled);
		Assert.True(zone.GetComponent<CheckPoints>().enabled);

		GameScene.DriveTo(zone);
		Play.Run(1.1f);
		// At 1.1 s after parking the wait reads 4, so it lasts about 5 s; two beeps come by 3.1 s
		// and three by 5.1 s.
		Assert.Equal("ZONE 1 / 1", scene.zoneText.text);
		Assert.Equal("WAIT: 4", scene.wait.text);
		Assert.Equal(0, zone.GetComponent<AudioSource>().oneShots);
		Play.Run(2);
		Assert.Equal(2, zone.GetComponent<AudioSource>().oneShots);
		Play.Run(2);
		Assert.True(Play.Controller.isGameOver);
		// Three beeps, then the checkpoint's own sound.
		Assert.Equal(4, zone.GetComponent<AudioSource>().oneShots);
		Assert.False(scene.zonator.activeSelf);
	}

	[Fact]
	public void ACrashCostsAStarAndBlinksTheHazardLights () {
		GameScene scene = Play.Level(0, 1);
		// A bare new GameObject named Wall is enough to count as a crash here.
		GameScene.Hit(new GameObject("Wall").transform);
		Assert.Equal(2, Play.Controller.stars);
		Assert.Equal(1, Play.Controller.crashs);
		Assert.True(scene.etalon.carCrashed.activeSelf);
		Assert.True(scene.etalon.crashCross1.activeSelf);
		Assert.False(scene.etalon.crashCross2.activeSelf);
		Play.Run(GameScene.Frame);
		string[] sides = { "LB", "RB", "LF", "RF" };
		Assert.All(sides, side => Assert.True(GameObject.Find("IndicatorLight" + side).GetComponent<LightsLR>().enabled));
		Play.Run(3);
		Assert.All(sides, side => Assert.False(GameObject.Find("IndicatorLight" + side).GetComponent<LightsLR>().enabled));
	}

	[Fact]
	public void FinishingSavesStarsUnlocksTheNextLevelAndStopsTheCar () {
		GameScene scene = Play.Level(0, 1);
		// Play.Output returns the console text written while Play.Finish ran, so the event and ad
		// lines are matched as text.
		string output = Play.Output(Play.Finish);
		Assert.Contains("YOU DID IT!", output);
		// The \n requires the line to end right after level1, so an event named level10 would not
		// match.
		Assert.Contains("Event sent: level1\n", output);
		Assert.Contains("Ad shown: full-screen", output);
		Assert.Equal("Show", scene.etalon.finish.trigger);
		Assert.Equal("Hide", scene.etalon.inGame.trigger);
		Assert.True(scene.etalon.star3.activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("1StarsCity"));
		Assert.Equal(3, PlayerPrefs.GetInt("StarsCity"));
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLvlCity"));
		Assert.Equal("3", scene.globals.purseCity.text);
		RCC_CarControllerV3 rcc = GameScene.Player.GetComponent<RCC_CarControllerV3>();
		Assert.False(rcc.canControl);
		Assert.True(rcc.repairNow);
		Assert.Equal(0, rcc.currentGear);
		Assert.False(Play.Controller.enabled);
	}

	[Fact]
	public void AfterALevelNextPlaysTheFollowingLevelAndBackLeaves () {
		GameScene scene = Play.Level(0, 1);
		Play.Finish();
		Assert.True(scene.nextLvl.nextButton.activeSelf);
		scene.next.Invoke();
		// Destroy only takes effect at the end of a frame in these stubs, so the LevelController
		// count is checked after one.
		Play.Run(GameScene.Frame);
		Assert.Equal(2, scene.globals.currentLvlCity);
		Assert.Equal(2, PlayerPrefs.GetInt("LastPlayLvlCity"));
		Assert.Equal("CityLevel2(Clone)", GameScene.Player.transform.parent.name);
		Assert.Single(GameObject.FindGameObjectsWithTag("LevelController"));
		Assert.False(scene.nextLvl.nextButton.activeSelf);

		scene.back.Invoke();
		Play.Run(GameScene.Frame);
		Assert.Null(GameScene.Player);
		Assert.Empty(GameObject.FindGameObjectsWithTag("LevelController"));
		Assert.False(scene.levels.activeSelf);
	}

	[Fact]
	public void PauseStopsTimeAndResumeGivesTheCarBack () {
		GameScene scene = Play.Level(0, 1);
		scene.pause.Invoke();
		float timer = Play.Controller.levelTimer;
		Play.Run(1);
		// While paused, a second of frames leaves levelTimer unchanged; after resume, the same
		// second lowers it.
		Assert.Equal(timer, Play.Controller.levelTimer);
		RCC_CarControllerV3 rcc = GameScene.Player.GetComponent<RCC_CarControllerV3>();
		rcc.canControl = false;
		// canControl is cleared first so that the check shows resume itself gives control back.
		scene.resume.Invoke();
		Assert.True(rcc.canControl);
		Play.Run(1);
		Assert.True(Play.Controller.levelTimer < timer);
	}

	[Fact]
	public void ControlsApplyTheSavedChoiceAndSaveANewOne () {
		GameScene scene = Play.Boot("Controls", 1);
		Assert.False(RCC_Settings.instance.useSteeringWheelForSteering);
		Assert.True(scene.controls.arrows.isOn);
		Assert.False(scene.controls.wheel.isOn);
		// Setting isOn raises onValueChanged only when the value changes, as a click would.
		scene.controls.arrows.isOn = false;
		scene.controls.wheel.isOn = true;
		Assert.True(RCC_Settings.instance.useSteeringWheelForSteering);
		Assert.Equal(0, PlayerPrefs.GetInt("Controls"));
	}

	[Fact]
	public void CameraFlipsBetweenTopViewAndTheCarsOwn () {
		GameScene scene = Play.Level(3, 1);
		RCC_CameraConfig config = GameScene.Player.GetComponent<RCC_CameraConfig>();
		Assert.Equal(config.height, scene.cam.TPSHeight);
		scene.changeCam.Invoke();
		Assert.Equal(20, scene.cam.TPSHeight);
		Assert.Equal(1, scene.cam.TPSDistance);
		scene.changeCam.Invoke();
		Assert.Equal(config.distance, scene.cam.TPSDistance);
	}

	[Fact]
	public void LowFrameRateLowersTheResolutionAndRecentresTheWheel () {
		GameScene scene = Play.Level(0, 1);
		for (int i = 0; i < 80; i++)
			UnityEngine.PlayerLoop.RunFrame(0.05f);
		// Each of the 80 frames lasts 0.05 s, which is 50 ms, and 1 / 0.05 = 20 fps; Replace keeps
		// the check true where the decimal separator is a comma.
		Assert.Equal("50.0 ms (20 fps)", scene.fps.txt.text.Replace(',', '.'));
		Assert.Equal(0.5f, scene.postProcessing.renderScale);
		Assert.Equal(50, scene.wheel.steeringWheelCenter.x);
		Assert.Equal(50, scene.wheel.steeringWheelCenter.y);
	}

	[Fact]
	public void AdsShowThroughTheNetworkOnTheManager () {
		GameScene scene = Play.Boot();
		bool finished = false;
		// The finish callback is expected to have run by the time Output returns.
		string output = Play.Output(() => Assert.True(scene.ads.ShowRewarded(() => finished = true, null)));
		Assert.True(finished);
		Assert.Contains("Ad shown: rewarded", output);
	}

	[Fact]
	public void EffectsRunInTheScene () {
		Play.Boot();
		GameScene scene = Play.Level(0, 1);
		Play.Run(1);
		Assert.Null(GameObject.Find("Dust"));
		Assert.Null(GameObject.Find("Puff"));
		// The stub Material throws for a name that was never set, so this also requires the water
		// to have set _MainTex.
		Assert.True(scene.water.mat.GetTextureOffset("_MainTex").y > 0.5f);
		Assert.Equal(0, scene.water.mat.GetTextureOffset("_MainTex").x);

		LensFlares flares = GameObject.Find("HeadLight").GetComponent<LensFlares>();
		float distance = Vector3.Distance(flares.transform.position, GameObject.Find("Camera").transform.position);
		// Brightness is expected to be 7.5 over the distance to Camera, to 3 decimals, so at 3
		// units it is 2.5.
		Assert.Equal(7.5f / distance, flares.lf.brightness, 3);
		flares.lght.enabled = false;
		Play.Run(GameScene.Frame);
		Assert.False(flares.lf.enabled);

		Play.Run(1);
		Assert.False(scene.sparks.gameObject.activeSelf);
		// GetSparks is expected to show the sparks at the given point, and they hide again within
		// 1.6 s.
		IOSparks.GetSparks(new Vector3(1, 2, 3), Vector3.up);
		Assert.True(scene.sparks.gameObject.activeSelf);
		Assert.Equal(new Vector3(1, 2, 3), scene.sparks.transform.position);
		Play.Run(1.6f);
		Assert.False(scene.sparks.gameObject.activeSelf);

		RCC_CarControllerV3 rcc = GameScene.Player.GetComponent<RCC_CarControllerV3>();
		scene.gear.gearDirection = 0;
		Play.Run(GameScene.Frame);
		Assert.Equal(0.4f, rcc.clutchInertia);

		// The stub Toggle fires only on a change, so this relies on the logo toggle starting off.
		scene.logo.toggle.isOn = true;
		Assert.True(scene.logo.t2.activeSelf);
		Assert.False(scene.logo.t1.activeSelf || scene.logo.t3.activeSelf || scene.logo.t4.activeSelf);
		Assert.Equal(1, scene.logo.source.oneShots);
	}
}
