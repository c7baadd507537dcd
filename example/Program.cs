// The host's start: boots the game as the engine's player would, then plays City level 1 from the
// menu to the finish as a player would, printing what the screen shows.
using System;
using UnityEngine;

public static class Program {
	static GameScene scene;

	public static void Main () {
		Console.WriteLine("== Boot");
		scene = GameScene.Boot();
		Globals globals = scene.globals;
		Console.WriteLine("Purses: City {0}, OffRoad {1}, Big {2}, Heavy {3}", globals.purseCity.text, globals.purseOffRoad.text, globals.purseBig.text, globals.purseHeavy.text);

		Console.WriteLine("== City garage");
		CarSwitcher garage = scene.cityGarage;
		Console.WriteLine("Shown: {0}, car {1}, play button {2}", garage.cars[garage.index].name, globals.currentCar, garage.GetComponent<CarGarageUIKeeper>().playButton.activeSelf ? "shown" : "hidden");

		Console.WriteLine("== City mode");
		scene.mode[0].Invoke();
		GameScene.Run(GameScene.Frame);
		foreach (LevelButton button in scene.buttons[0])
			Console.WriteLine("Level {0}: {1}, stars {2}", button.number.text, button.locker.activeSelf ? "locked" : "unlocked", button.starsCity);
		scene.Choose(0, 1);
		Console.WriteLine("Chosen level: {0}", globals.currentLvlCity);

		Console.WriteLine("== Play");
		scene.play.Invoke();
		GameScene.Run(GameScene.Frame);
		Console.WriteLine(scene.etalon.timeTxt.text);
		LevelManager manager = GameObject.FindGameObjectWithTag("LevelController").GetComponent<LevelManager>();
		LevelController controller = manager.GetComponent<LevelController>();
		// Each pass drives to the manager's current target; the level ends when its controller
		// reports game over.
		while (!controller.isGameOver) {
			Transform target = manager.target;
			Console.WriteLine("Driving to {0}", target.name);
			// Three seconds of play first, so the time shown has counted down before the car
			// arrives.
			GameScene.Run(3f);
			GameScene.DriveTo(target);
			string shown = "";
			// Step one frame at a time until the manager moves to another target, printing the
			// zone and wait text only when it changes and is not empty.
			while (manager.target == target && !controller.isGameOver) {
				GameScene.Run(GameScene.Frame);
				string screen = (scene.zonator.activeSelf ? scene.zoneText.text + "  " : "") + (scene.waitGO.activeSelf ? scene.wait.text : "");
				if (screen != shown && screen != "")
					Console.WriteLine("{0}  {1}", scene.etalon.timeTxt.text, screen);
				shown = screen;
			}
		}

		Console.WriteLine("== Level end");
		Console.WriteLine("Stars shown: {0}", (scene.etalon.star1.activeSelf ? 1 : 0) + (scene.etalon.star2.activeSelf ? 1 : 0) + (scene.etalon.star3.activeSelf ? 1 : 0));
		Console.WriteLine("Purse City: {0}", globals.purseCity.text);
		Console.WriteLine("Unlocked City levels: {0} of {1}", globals.unlockedLvlCity, globals.totalLevelsCity);
		Console.WriteLine("Saved: level 1 stars {0}, City stars {1}, unlocked {2}", PlayerPrefs.GetInt("1StarsCity"), PlayerPrefs.GetInt("StarsCity"), PlayerPrefs.GetInt("UnlockedLvlCity"));
		Console.WriteLine("Next button: {0}", scene.nextLvl.nextButton.activeSelf ? "shown" : "hidden");
	}
}
