// Helpers that play the game scene as a player and the host's physics would.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play {
	/// <summary>
	/// Boots from a wiped save, with the saved keys given as name, value pairs.
	/// </summary>
	public static GameScene Boot (params object[] saved) {
		PlayerPrefs.DeleteAll();
		for (int i = 0; i < saved.Length; i += 2)
			PlayerPrefs.SetInt((string)saved[i], (int)saved[i + 1]);
		Time.timeScale = 1;
		CyneVik.Utils.Godmode.on = false;
		return GameScene.Boot();
	}

	/// <summary>
	/// Boots, picks the mode (0 City to 3 Heavy) and the level, and presses Play.
	/// </summary>
	public static GameScene Level (int mode, int level, params object[] saved) {
		GameScene scene = Boot(saved);
		scene.mode[mode].Invoke();
		Run(GameScene.Frame);
		scene.Choose(mode, level);
		scene.play.Invoke();
		Run(GameScene.Frame);
		return scene;
	}

	public static void Run (float seconds) {
		GameScene.Run(seconds);
	}

	public static LevelController Controller {
		get { return GameObject.FindGameObjectWithTag("LevelController").GetComponent<LevelController>(); }
	}

	public static LevelManager Manager {
		get { return Controller.manager; }
	}

	/// <summary>
	/// Drives into the current target and stands still until it counts.
	/// </summary>
	public static void Park () {
		GameScene.DriveTo(Manager.target);
		Run(5.1f);
	}

	public static void Finish () {
		while (!Controller.isGameOver)
			Park();
	}

	public static string Output (Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
