// The rules, branches and error paths that the jobs rest on.
using UnityEngine;
using CyneVik.Ads;
using Xunit;

/// <summary>
/// Each test boots the scene from a wiped save through Play, so saved keys from one test never
/// reach the next, and a test that boots twice starts over within itself.
/// </summary>
public class RuleTests {
	/// <summary>
	/// Every show method here reports success, but IsReadyNetwork reports false, so a cancel from
	/// the manager can come only from its readiness check.
	/// </summary>
	class UnreadyNetwork : MonoBehaviour, AdNetworkInterface {
		public bool ShowRewarded(AdManager.MyCallbackDeligate _finishedCallback=null, AdManager.MyCallbackDeligate _canceledCallback=null) { return true; }
		public bool ShowFull(AdManager.MyCallbackDeligate _finishedCallback=null, AdManager.MyCallbackDeligate _canceledCallback=null) { return true; }
		public bool ShowBanner() { return true; }
		public void HideBanner() { }
		public string GetName() { return "Unready"; }
		public bool IsReadyNetwork() { return false; }
	}

	static void Crash () {
		// A new object is hit on each call, so two calls in a row are two different obstacles.
		GameScene.Hit(new GameObject("Wall").transform);
	}

	[Fact]
	public void StarsAreLostAtHalfTimeAndOnTheFirstCrashOnly () {
		// The level starts with three stars: the first crash takes one, waiting past half time
		// takes a second, and the later crash takes none, so one star is saved.
		Play.Level(0, 1);
		Crash();
		Play.Run(1.1f);
		Crash();
		Play.Run(42);
		Play.Finish();
		Assert.Equal(1, PlayerPrefs.GetInt("1StarsCity"));
		Assert.Equal(1, PlayerPrefs.GetInt("StarsCity"));
	}

	[Fact]
	public void OnlyABetterResultIsSavedAndThePurseGrowsByTheDifference () {
		// The save holds one star, and a clean finish earns three, so three is saved and the city
		// purse grows by the difference of two, from 1 to 3.
		GameScene scene = Play.Level(0, 1, "1StarsCity", 1, "StarsCity", 1);
		Play.Finish();
		Assert.Equal(3, PlayerPrefs.GetInt("1StarsCity"));
		Assert.Equal(3, PlayerPrefs.GetInt("StarsCity"));

		// With three saved, a crash earns only two; nothing is saved, the purse stays at "3", and
		// the result panel shows two stars.
		scene = Play.Level(0, 1, "1StarsCity", 3, "StarsCity", 3);
		Crash();
		Play.Finish();
		Assert.Equal(3, PlayerPrefs.GetInt("1StarsCity"));
		Assert.Equal("3", scene.globals.purseCity.text);
		Assert.True(scene.etalon.star2.activeSelf);
		Assert.False(scene.etalon.star3.activeSelf);
	}

	[Fact]
	public void OnlyTheHighestUnlockedLevelUnlocksTheNextAndNotPastTheTotal () {
		// Level 1 is below the highest unlocked level, which is 2, so finishing it leaves the
		// unlock count at 2.
		Play.Level(0, 1, "UnlockedLvlCity", 2);
		Play.Finish();
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLvlCity"));

		// Finishing level 2 also leaves the count at 2, while that level's three stars are still
		// saved.
		Play.Level(0, 2, "UnlockedLvlCity", 2);
		Play.Finish();
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLvlCity"));
		Assert.Equal(3, PlayerPrefs.GetInt("2StarsCity"));
	}

	[Theory]
	[InlineData(1, "level1001", "1StarsOffRoad")]
	[InlineData(2, "level2001", "1StarsBig")]
	[InlineData(3, "level3001", "1StarsHeavy")]
	public void EachModeSavesItsOwnStarsAndOffsetsItsEvent (int mode, string levelEvent, string starsKey) {
		Play.Level(mode, 1);
		// Console output is captured only while Finish runs, so the event text comes from
		// finishing the level.
		Assert.Contains("Event sent: " + levelEvent + "\n", Play.Output(Play.Finish));
		Assert.Equal(3, PlayerPrefs.GetInt(starsKey));
		// The city key stays at 0, so each mode's stars go only to its own key.
		Assert.Equal(0, PlayerPrefs.GetInt("1StarsCity"));
	}

	[Fact]
	public void CisternLevelsSpawnTheCisternTruckWhichParksByItsOwnLimits () {
		GameScene scene = Play.Level(3, 2, "UnlockedLvlHeavy", 2);
		GameObject cistern = GameScene.Player;
		Assert.Equal("Cistern", cistern.name);
		Assert.Equal("CisternTruck(Clone)", cistern.transform.parent.name);
		// The first drive clears the current target; the target read next is the zone the checks
		// run against.
		GameScene.DriveTo(Play.Manager.target);
		Transform zone = Play.Manager.target;
		GameScene.DriveTo(zone);
		// Moving the parent truck moves the cistern too. A 0.6 side offset is rejected here, but a
		// 0.9 forward offset is accepted, which is the other way round from the car limits in the
		// zone test below.
		cistern.transform.parent.position = zone.position + new Vector3(0.6f, 0, 0);
		Play.Run(GameScene.Frame);
		Assert.False(scene.waitGO.activeSelf);
		cistern.transform.parent.position = zone.position + new Vector3(0, 0, 0.9f);
		Play.Run(GameScene.Frame);
		Assert.True(scene.waitGO.activeSelf);
		Assert.Equal("WAIT: 4", scene.wait.text);

		// Resume gives control back even though it was taken away while paused; the level end
		// takes it away again.
		scene.pause.Invoke();
		cistern.transform.parent.GetComponent<RCC_CarControllerV3>().canControl = false;
		scene.resume.Invoke();
		Assert.True(cistern.transform.parent.GetComponent<RCC_CarControllerV3>().canControl);
		Play.Run(4.1f);
		Assert.True(Play.Controller.isGameOver);
		Assert.False(cistern.transform.parent.GetComponent<RCC_CarControllerV3>().canControl);
		Assert.Equal(3, PlayerPrefs.GetInt("2StarsHeavy"));
	}

	[Fact]
	public void HeavyLevelsWithoutACisternSpawnTheTruck () {
		Play.Level(3, 1);
		Assert.Equal("Truck(Clone)", GameScene.Player.name);
	}

	[Fact]
	public void UnPauseFromAnotherSourceTurnsTheNavigatorOffExceptInFreeRide () {
		GameScene scene = Play.Level(0, 1);
		// UnPause called with a source other than the pause menu restores time but turns the
		// navigator off in a level.
		scene.pause.Invoke();
		scene.globals.UnPause(1);
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameScene.Player.GetComponent<Navigator>().enabled);

		// In free ride, the same call gives control back and turns the navigator back on.
		scene = Play.Boot();
		scene.mode[0].Invoke();
		scene.freeRideMode.Invoke();
		GameScene.Player.GetComponent<RCC_CarControllerV3>().canControl = false;
		scene.globals.UnPause(1);
		Assert.True(GameScene.Player.GetComponent<RCC_CarControllerV3>().canControl);
		Assert.True(GameScene.Player.GetComponent<Navigator>().enabled);
	}

	[Fact]
	public void RunningOutOfTimeEndsTheLevelWithoutSaving () {
		GameScene scene = Play.Level(0, 1);
		GameScene.DriveTo(Play.Manager.target);
		GameScene.DriveTo(Play.Manager.target);
		// The car is moving, so the stop sign shows instead of the wait countdown, and the level
		// clock keeps running.
		GameScene.Player.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1);
		Play.Run(1);
		Assert.True(scene.stopGO.activeSelf);
		// After 84 more seconds the time limit has passed, so the level ends with that message,
		// the zone and navigator are off, and neither stars nor an unlock are saved.
		Assert.Contains("Time Is Over!", Play.Output(() => Play.Run(84)));
		Assert.Equal("Show", scene.etalon.gameOver.trigger);
		Assert.False(scene.stopGO.activeSelf);
		Assert.False(scene.zonator.activeSelf);
		Assert.False(GameScene.Player.GetComponent<Navigator>().enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("1StarsCity"));
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockedLvlCity"));
	}

	[Fact]
	public void ALockedLevelIgnoresItsToggle () {
		GameScene scene = Play.Boot();
		scene.mode[0].Invoke();
		Play.Run(GameScene.Frame);
		// The city level 2 button is locked on a fresh save; setting its toggle still leaves level
		// 1 chosen.
		LevelButton locked = scene.buttons[0][1];
		Assert.True(locked.locker.activeSelf);
		Assert.False(locked.toggle.enabled);
		locked.toggle.isOn = true;
		Assert.Equal(1, scene.globals.currentLvlCity);
		Assert.False(locked.bodyChosen.activeSelf);
	}

	[Fact]
	public void TheZoneCountsOnlyWhenLinedUpAndStill () {
		GameScene scene = Play.Level(0, 1);
		GameScene.DriveTo(Play.Manager.target);
		Transform zone = Play.Manager.target;
		GameScene.DriveTo(zone);
		Transform car = GameScene.Player.transform;
		// An offset of 0.9 sideways and 0.4 forward still counts, but 1.1 sideways or 0.6 forward
		// does not.
		car.position = zone.position + new Vector3(0.9f, 0, 0.4f);
		Play.Run(GameScene.Frame);
		Assert.True(scene.waitGO.activeSelf);
		car.position = zone.position + new Vector3(1.1f, 0, 0);
		Play.Run(GameScene.Frame);
		Assert.False(scene.waitGO.activeSelf);
		car.position = zone.position + new Vector3(0, 0, 0.6f);
		Play.Run(GameScene.Frame);
		Assert.False(scene.waitGO.activeSelf);
		car.position = zone.position;
		// A 6 degree turn is rejected, while 180 degrees shows the turn hint instead.
		car.rotation = Quaternion.Euler(0, 6, 0);
		Play.Run(GameScene.Frame);
		Assert.False(scene.waitGO.activeSelf);
		car.rotation = Quaternion.Euler(0, 180, 0);
		Play.Run(GameScene.Frame);
		Assert.True(scene.turn.activeSelf);

		car.rotation = zone.rotation;
		// Holding the car lined up and still for 3.1 seconds plays two one-shot sounds on the
		// zone.
		Play.Run(3.1f);
		Assert.Equal(2, zone.GetComponent<AudioSource>().oneShots);
		car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1);
		Play.Run(GameScene.Frame);
		Assert.True(scene.stopGO.activeSelf);
		Assert.False(scene.waitGO.activeSelf);
		// After the car stops again, the countdown has restarted, so it reads 4 after 1.1 seconds.
		car.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Play.Run(1.1f);
		Assert.Equal("WAIT: 4", scene.wait.text);

		// Leaving the trigger hides the zone indicator.
		GameScene.Player.SendMessage("OnTriggerExit", zone.GetComponent<Collider>());
		Play.Run(GameScene.Frame);
		Assert.False(scene.zonator.activeSelf);
	}

	[Fact]
	public void CrashesAreCountedOnceAHitAndTheThirdEndsTheLevel () {
		GameScene scene = Play.Level(0, 1);
		Transform wall = new GameObject("Wall").transform;
		Transform cone = new GameObject("Cone").transform;
		cone.tag = "RoadCone";
		// Two hits in the same frame count as one crash; after 1.1 seconds a cone counts, but a
		// cone hit at once does not.
		GameScene.Hit(wall);
		GameScene.Hit(wall);
		Assert.Equal(1, Play.Controller.crashs);
		Play.Run(1.1f);
		GameScene.Hit(cone);
		Play.Run(1.1f);
		GameScene.Hit(cone);
		Assert.Equal(2, Play.Controller.crashs);
		Assert.Equal(2, Play.Controller.stars);

		// The third crash ends the level; a hit after game over adds nothing, so the count stays
		// 3.
		Assert.Contains("No More Lives!", Play.Output(() => GameScene.Hit(wall)));
		Assert.True(Play.Controller.isGameOver);
		Assert.True(scene.etalon.crashCross3.activeSelf);
		Assert.Equal("Show", scene.etalon.gameOver.trigger);
		Play.Run(1.1f);
		GameScene.Hit(new GameObject("Wall").transform);
		Assert.Equal(3, Play.Controller.crashs);
	}

	[Fact]
	public void GarageArrowsStopAtBothEndsAndBuyUnlocksWithEnoughStars () {
		GameScene scene = Play.Boot("StarsCity", 10, "StarsOffRoad", 10, "StarsBig", 10);
		CarSwitcher garage = scene.cityGarage;
		// Prev at index 0 stays at 0, and Next stops at the last car, index 1, hiding that arrow.
		garage.PrevCar();
		Assert.Equal(0, garage.index);
		Assert.False(garage.buttonPrev.activeSelf);
		garage.NextCar();
		garage.NextCar();
		Assert.Equal(1, garage.index);
		Assert.False(garage.buttonNext.activeSelf);
		Assert.True(garage.buttonPrev.activeSelf);
		Assert.True(garage.GetComponent<CarGarageUIKeeper>().locker.activeSelf);

		// Ten stars are enough to unlock the city car, saved as CarUnlocked2; the stored city star
		// count still reads 10 afterwards.
		garage.Buy();
		Assert.True(garage.cars[1].GetComponent<CarStatus>().unlocked);
		Assert.Equal(10, scene.globals.starsCity);
		Assert.True(garage.cars[1].activeSelf);
		Assert.True(garage.GetComponent<CarGarageUIKeeper>().playButton.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("CarUnlocked2"));
		scene.offRoadGarage.Buy();
		scene.bigGarage.Buy();
		Assert.True(scene.offRoadGarage.cars[1].activeSelf && scene.bigGarage.cars[1].activeSelf);
		Assert.False(scene.bigGarage.buttonNext.activeSelf);

		// A saved index pointing at an unlocked car shows Play straight after boot.
		scene = Play.Boot("CarIndex", 1, "CarUnlocked2", 1);
		Assert.True(scene.cityGarage.GetComponent<CarGarageUIKeeper>().playButton.activeSelf);
	}

	[Fact]
	public void HeavyBuySpendsHeavyStarsIntoTheHeavyPurse () {
		GameScene scene = Play.Boot("StarsHeavy", 15, "StarsCity", 20, "HeavyCarIndex", 1);
		// The heavy purse drops from 15 to 5, while the city and off-road counts stay as they
		// were.
		scene.heavyGarage.Buy();
		Assert.True(scene.heavyGarage.cars[1].GetComponent<CarStatus>().unlocked);
		Assert.Equal(1, PlayerPrefs.GetInt("CarUnlocked18"));
		Assert.Equal(5, scene.globals.starsHeavy);
		Assert.Equal("5", scene.globals.purseHeavy.text);
		Assert.Equal(20, scene.globals.starsCity);
		Assert.Equal("0", scene.globals.purseOffRoad.text);

		// A second Buy leaves the heavy stars at 5.
		scene.heavyGarage.Buy();
		Assert.Equal(5, scene.globals.starsHeavy);
	}

	[Fact]
	public void CityRestartShowsNoAdOnTheFirstLevelsButInFreeRide () {
		GameScene scene = Play.Level(0, 1);
		// Restarting city level 1 shows no rewarded ad and spawns the same level again.
		Assert.DoesNotContain("rewarded", Play.Output(scene.restart.Invoke));
		Play.Run(GameScene.Frame);
		Assert.Equal("CityLevel1(Clone)", GameScene.Player.transform.parent.name);

		scene.back.Invoke();
		scene.freeRideMode.Invoke();
		// Free ride and off-road levels show a rewarded ad on restart.
		Assert.Contains("Ad shown: rewarded", Play.Output(scene.restart.Invoke));

		scene = Play.Level(1, 1);
		Assert.Contains("Ad shown: rewarded", Play.Output(scene.restart.Invoke));
	}

	[Fact]
	public void AdManagerWithNoReadyNetworkCancels () {
		GameScene scene = Play.Boot();
		// A manager with no networks declines, calls the cancel callback and still sets itself as
		// the instance.
		AdManager empty = new GameObject("Ads").AddComponent<AdManager>();
		bool canceled = false;
		Assert.False(empty.ShowFull(null, () => canceled = true));
		Assert.True(canceled);
		Assert.Same(empty, AdManager.Instance);

		empty.gameObject.AddComponent<UnreadyNetwork>();
		canceled = false;
		Assert.False(empty.ShowRewarded(null, () => canceled = true));
		Assert.True(canceled);
	}
}
