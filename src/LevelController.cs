/*
 * Runs one level attempt: it counts down the level time, drives the turn-signal lights from
 * steering input, counts crashes, scores stars and ends the run through GameOver. Each level's
 * controller borrows its HUD objects, animators and Globals from the controller on the object
 * named "EtalonLevel", copying them in Start and again in StartLevel. StartLevel finds the
 * indicator lights and turn sound that Update and Crash switch, so it has to run before those are
 * used. LevelManager reports checkpoint progress and calls GameOver(3) at the last checkpoint;
 * GameOver then stops the car and disables this component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using CyneVik.Utils;
using CyneVik.Ads;

public class LevelController : MonoBehaviour {
	
	public GameObject carCrashed;
	public GameObject tooSlow;

	public int currentLvl;
	public int unlockedLvl;
	public int lastPlayedLvl;

	public LevelManager manager;

	/// <summary>
	/// Each run starts at 3. The first crash and reaching half time each take one star, so a
	/// finished run scores 1 to 3; e.g. one crash plus a slow finish gives 1.
	/// </summary>
	public int stars = 3;

	/// <summary>
	/// Length in seconds of the hazard-light phase after a crash; Update restores it to 3 when the
	/// phase ends.
	/// </summary>
	private float crashTimer = 3f;
	public float fullLevelTime = 60f;
	public float levelTimer;

	/// <summary>
	/// Shared by both turn buttons: a button has to be held for this 1 second before its indicator
	/// comes on.
	/// </summary>
	private float turnTimer = 1f;

	/// <summary>
	/// Crashes in the current run. StartLevel resets it to 0 except when it holds -9999, which it
	/// leaves as it is.
	/// </summary>
	public int crashs;
	public bool isGameOver;
	private bool doOnce;

	public Text timeTxt;

	private LightsLR leftLightScriptB;
	private LightsLR rightLightScriptB;
	private LightsLR leftLightScriptF;
	private LightsLR rightLightScriptF;
	private bool crash;

	public RCC_UISteeringWheelController wheel;
	public RCC_UIController left;
	public RCC_UIController right;

	public GameObject crashCross1;
	public GameObject crashCross2;
	public GameObject crashCross3;

	public GameObject crashCross1p;
	public GameObject crashCross2p;
	public GameObject crashCross3p;

	private bool onLL;
	private bool onRL;

	public Animator inGame;
	public Animator gameOver;
	public Animator finish;

	public GameObject star1;
	public GameObject star2;
	public GameObject star3;

	public Globals global;

	/// <summary>
	/// The controller on the "EtalonLevel" object; its inspector references are copied into this
	/// one.
	/// </summary>
	public LevelController etalon;

	public AudioSource turnsSound;

	/// <summary>
	/// Copies the shared references so this controller works before StartLevel, and hides both
	/// warning messages. fullLevelTime comes from the LevelManager, and enabling the manager lets
	/// its Start pick the first checkpoint.
	/// </summary>
	void Start () {
		etalon = GameObject.Find ("EtalonLevel").GetComponent<LevelController> ();
		fullLevelTime = manager.levelTime;
		manager.enabled = true;
		timeTxt = etalon.timeTxt;
		wheel = etalon.wheel;
		left = etalon.left;
		right = etalon.right;
		crashCross1 = etalon.crashCross1;
		crashCross2 = etalon.crashCross2;
		crashCross3 = etalon.crashCross3;
		crashCross1p = etalon.crashCross1p;
		crashCross2p = etalon.crashCross2p;
		crashCross3p = etalon.crashCross3p;
		inGame = etalon.inGame;
		gameOver = etalon.gameOver;
		finish = etalon.finish;
		star1 = etalon.star1;
		star2 = etalon.star2;
		star3 = etalon.star3;
		global = etalon.global;
		carCrashed = etalon.carCrashed;
		carCrashed.SetActive (false);
		tooSlow = etalon.tooSlow;
		tooSlow.SetActive (false);
	}

	/// <summary>
	/// Resets everything a new attempt needs. It copies the references again, finds the indicator
	/// lights by object name and switches them off, and resets the crash and star counts. It also
	/// sets the timer to full time, hides the three crash crosses while showing their counterparts,
	/// and takes the turn sound from the AudioSource on the Player-tagged object.
	/// </summary>
	public void StartLevel () {
		isGameOver = false;
		etalon = GameObject.Find ("EtalonLevel").GetComponent<LevelController> ();
		fullLevelTime = manager.levelTime;
		manager.enabled = true;
		timeTxt = etalon.timeTxt;
		wheel = etalon.wheel;
		left = etalon.left;
		right = etalon.right;
		crashCross1 = etalon.crashCross1;
		crashCross2 = etalon.crashCross2;
		crashCross3 = etalon.crashCross3;
		crashCross1p = etalon.crashCross1p;
		crashCross2p = etalon.crashCross2p;
		crashCross3p = etalon.crashCross3p;
		inGame = etalon.inGame;
		gameOver = etalon.gameOver;
		finish = etalon.finish;
		star1 = etalon.star1;
		star2 = etalon.star2;
		star3 = etalon.star3;
		global = etalon.global;
		carCrashed = etalon.carCrashed;
		carCrashed.SetActive (false);
		tooSlow = etalon.tooSlow;
		tooSlow.SetActive (false);
		PlayerPrefs.SetInt ("LastPlayLvl", global.lastPlayLvlCity);
		inGame.SetTrigger ("Show");
		leftLightScriptB = GameObject.Find ("IndicatorLightLB").GetComponent<LightsLR> ();
		rightLightScriptB = GameObject.Find ("IndicatorLightRB").GetComponent<LightsLR> ();
		leftLightScriptF = GameObject.Find ("IndicatorLightLF").GetComponent<LightsLR> ();
		rightLightScriptF = GameObject.Find ("IndicatorLightRF").GetComponent<LightsLR> ();
		leftLightScriptF.enabled = false;
		leftLightScriptB.enabled = false;
		rightLightScriptF.enabled = false;
		rightLightScriptB.enabled = false;
		crash = false;
		if (crashs != -9999) {
			crashs = 0;
		}
		stars = 3;
		doOnce = false;
		levelTimer = fullLevelTime;
		timeTxt.text = "TIME: " + (int)levelTimer;
		crashCross1.SetActive (false);
		crashCross2.SetActive (false);
		crashCross3.SetActive (false);
		crashCross1p.SetActive (true);
		crashCross2p.SetActive (true);
		crashCross3p.SetActive (true);
		turnsSound = GameObject.FindGameObjectWithTag ("Player").GetComponent<AudioSource> ();
	}

	void Update () {
		// Indicators follow the driver's input only while no crash phase is running.
		if (!crash) {
			// With the wheel, the left signal comes on at input -0.9 or below and goes off as soon
			// as the input rises above -0.9; the right side mirrors this at 0.9. onLL and onRL
			// make Play and Stop fire once per change instead of on every frame.
			if (RCC_Settings.instance.useSteeringWheelForSteering) {
				if (!onLL && wheel.input <= -0.9) {
					onLL = true;
					leftLightScriptB.enabled = true;
					leftLightScriptF.enabled = true;
					turnsSound.Play ();
				} else if (onLL && wheel.input > -0.9) {
					turnsSound.Stop ();
					onLL = false;
					leftLightScriptB.enabled = false;
					leftLightScriptF.enabled = false;
				}

				if (!onRL && wheel.input >= 0.9) {
					onRL = true;
					rightLightScriptB.enabled = true;
					rightLightScriptF.enabled = true;
					turnsSound.Play ();
				} else if (onRL && wheel.input < 0.9) {
					onRL = false;
					rightLightScriptB.enabled = false;
					rightLightScriptF.enabled = false;
					turnsSound.Stop ();
				}
			} else {
				// With buttons, holding left drains turnTimer, and after 1 second of holding (e.g.
				// 60 frames at 1/60 s) the signal comes on. Releasing resets the timer and turns
				// the signal off. When neither button is held the timer is reset too, so short
				// presses don't add up.
				if (!onLL && left.pressing) {
					turnTimer -= Time.deltaTime;
					if (turnTimer <= 0) {
						onLL = true;
						leftLightScriptB.enabled = true;
						leftLightScriptF.enabled = true;
						turnsSound.Play ();
					}
				} else if (onLL && !left.pressing) {
					turnTimer = 1f;
					turnsSound.Stop ();
					onLL = false;
					leftLightScriptB.enabled = false;
					leftLightScriptF.enabled = false;
				} else if (!left.pressing && !right.pressing) {
					turnTimer = 1f;
				}

				if (!onRL && right.pressing) {
					turnTimer -= Time.deltaTime;
					if (turnTimer <= 0) {
						onRL = true;
						rightLightScriptB.enabled = true;
						rightLightScriptF.enabled = true;
						turnsSound.Play ();
					}
				} else if (onRL && !right.pressing) {
					turnTimer = 1f;
					onRL = false;
					rightLightScriptB.enabled = false;
					rightLightScriptF.enabled = false;
					turnsSound.Stop ();
				} else if (!left.pressing && !right.pressing) {
					turnTimer = 1f;
				}
			}
		}

		// After a crash all four lights are forced on every frame, overriding Crash having turned
		// them off, until crashTimer has run its 3 seconds; then they go off and the timer is
		// restored.
		if (crash) {
			crashTimer -= Time.deltaTime;
			leftLightScriptB.enabled = true;
			leftLightScriptF.enabled = true;
			rightLightScriptB.enabled = true;
			rightLightScriptF.enabled = true;
			if (crashTimer <= 0) {
				crash = false;
				crashTimer = 3f;
				leftLightScriptB.enabled = false;
				leftLightScriptF.enabled = false;
				rightLightScriptB.enabled = false;
				rightLightScriptF.enabled = false;
			}
		}

		if (isGameOver) {
			return;
		}

		levelTimer -= Time.deltaTime;
		// The cast truncates toward zero, so 42.7 seconds shows as "TIME: 42".
		timeTxt.text = "TIME: " + (int)levelTimer;
		// At half time, e.g. 42.5 of 85 seconds, one star is lost and the warning shown; doOnce
		// keeps this to a single time per run and StartLevel clears it.
		if (levelTimer <= fullLevelTime / 2 && !doOnce) {
			doOnce = true;
			tooSlow.SetActive (true);
			stars--;
		}
		// Running out of time ends the run with reason 1.
		if (levelTimer <= 0f) {
			GameOver (1);
		}
	}

	public void CarInZone () {
		manager.CarInZone ();
	}

	/// <summary>
	/// Returns at once after GameOver has disabled this component. Each hit starts the 3-second
	/// crash-light phase, but only the first one of a run costs a star and shows the crash message.
	/// The count then marks crosses 1 to 3, and the third crash ends the run with reason 2; e.g.
	/// counts 0, 1 and 2 become 1, 2 and 3 and light cross 1, 2 and 3 in turn.
	/// </summary>
	public void Crash () {
		if (!this.enabled) {
			return;
		}

		crash = true;
		leftLightScriptB.enabled = false;
		leftLightScriptF.enabled = false;
		rightLightScriptB.enabled = false;
		rightLightScriptF.enabled = false;

		if (crashs == 0) {
			carCrashed.SetActive (true);
			stars--;
		}

		crashs++;

		switch (crashs) {
			case 1:
				crashCross1.SetActive (true);
				break;
			case 2:
				crashCross2.SetActive (true);
				break;
			case 3:
				crashCross3.SetActive (true);
				break;
		}

		if (crashs > 2) {
			GameOver (2);
		}
	}

	/// <summary>
	/// Ends the run: reason 1 is time out, 2 is too many crashes and 3 is the last checkpoint
	/// reached. Reasons 1 and 2 swap the HUD for the game-over panel, call Looser on the player's
	/// Navigator and disable it. Reason 3 shows the finish panel and records the result for each
	/// category flag set in Globals. Afterwards the car is stopped, this component is disabled so
	/// the timer and crash handling stop, and a full-screen ad is requested.
	/// </summary>
	public void GameOver (int reason)
	{
		isGameOver = true;
		switch (reason) {
		case 1: {
				Debug.Log ("Time Is Over!");
				inGame.SetTrigger ("Hide");
				gameOver.SetTrigger ("Show");
				// The Navigator sits on the Player's parent when the Heavy category is active and
				// the entry for the current heavy level is a cistern; otherwise it is on the
				// Player itself. The array index is the level minus 1, so level 4 reads entry 3. A
				// currentLvlHeavy of 999 skips the lookup and uses the Player.
				if (global.currentLvlHeavy != 999) {
					if (global.isHeavy && GameObject.Find ("PREFABED_CARS").GetComponent<TruckTypeSwitch> ().isCistern [global.currentLvlHeavy - 1] == true) {
						GameObject.FindGameObjectWithTag ("Player").transform.parent.GetComponent<Navigator> ().Looser();
					} else {
						GameObject.FindGameObjectWithTag ("Player").GetComponent<Navigator> ().Looser();
					}
				} else {
					GameObject.FindGameObjectWithTag ("Player").GetComponent<Navigator> ().Looser();
				}
				if (global.currentLvlHeavy != 999) {
					if (global.isHeavy && GameObject.Find ("PREFABED_CARS").GetComponent<TruckTypeSwitch> ().isCistern [global.currentLvlHeavy - 1] == true) {
						GameObject.FindGameObjectWithTag ("Player").transform.parent.GetComponent<Navigator> ().enabled = false;
					} else {
						GameObject.FindGameObjectWithTag ("Player").GetComponent<Navigator> ().enabled = false;
					}
				} else {
					GameObject.FindGameObjectWithTag ("Player").GetComponent<Navigator> ().enabled = false;
				}
			}
			break;

		case 2: {
				Debug.Log ("No More Lives!");
				inGame.SetTrigger ("Hide");
				gameOver.SetTrigger ("Show");
				if (global.currentLvlHeavy != 999) {
					if (global.isHeavy && GameObject.Find ("PREFABED_CARS").GetComponent<TruckTypeSwitch> ().isCistern [global.currentLvlHeavy - 1] == true) {
						GameObject.FindGameObjectWithTag ("Player").transform.parent.GetComponent<Navigator> ().Looser();
					} else {
						GameObject.FindGameObjectWithTag ("Player").GetComponent<Navigator> ().Looser();
					}
				} else {
					GameObject.FindGameObjectWithTag ("Player").GetComponent<Navigator> ().Looser();
				}
				if (global.currentLvlHeavy != 999) {
					if (global.isHeavy && GameObject.Find ("PREFABED_CARS").GetComponent<TruckTypeSwitch> ().isCistern [global.currentLvlHeavy - 1] == true) {
						GameObject.FindGameObjectWithTag ("Player").transform.parent.GetComponent<Navigator> ().enabled = false;
					} else {
						GameObject.FindGameObjectWithTag ("Player").GetComponent<Navigator> ().enabled = false;
					}
				} else {
					GameObject.FindGameObjectWithTag ("Player").GetComponent<Navigator> ().enabled = false;
				}
			}
			break;

		case 3: {
				Debug.Log ("YOU DID IT!");
				inGame.SetTrigger ("Hide");
				finish.SetTrigger ("Show");
				if (global.isCity) {
					// Only an improvement counts: the category total grows by the gain over the
					// saved best. E.g. saved 1 and now 3 adds 2 and saves 3, while a replay that
					// scores less changes nothing.
					if (PlayerPrefs.GetInt ("" + global.currentLvlCity + "StarsCity") < stars) {
						global.starsCity += stars - PlayerPrefs.GetInt ("" + global.currentLvlCity + "StarsCity");
						PlayerPrefs.SetInt ("" + global.currentLvlCity + "StarsCity", stars);
					}
					// The next level unlocks only when this is the highest unlocked level and not
					// the category's last. E.g. with 20 levels, finishing level 7 while 7 is
					// unlocked raises the count to 8, but replaying level 3 does not.
					if (global.currentLvlCity < global.totalLevelsCity && global.unlockedLvlCity == global.currentLvlCity) {
						global.unlockedLvlCity++;
					}
					global.SaveData ();

					// Event names are offset per category so they stay distinct: City level 5
					// sends "level5", OffRoad adds 1000 ("level1005"), Big adds 2000 and Heavy
					// adds 3000.
					Click4OfferEventTracker.SendEvent ("level" + global.currentLvlCity);

					// Lights the first N finish stars for a score N of 1 to 3.
					switch (stars) {
						case 1:
							star1.SetActive (true);
							star2.SetActive (false);
							star3.SetActive (false);
							break;
						case 2: 
							star1.SetActive (true);
							star2.SetActive (true);
							star3.SetActive (false);
							break;
						case 3: 
							star1.SetActive (true);
							star2.SetActive (true);
							star3.SetActive (true);
							break;
					}
				}
				if (global.isOffRoad) {
					if (PlayerPrefs.GetInt ("" + global.currentLvlOffRoad + "StarsOffRoad") < stars) {
						global.starsOffRoad += stars - PlayerPrefs.GetInt ("" + global.currentLvlOffRoad + "StarsOffRoad");
						PlayerPrefs.SetInt ("" + global.currentLvlOffRoad + "StarsOffRoad", stars);
					}
					if (global.currentLvlOffRoad < global.totalLevelsOffRoad && global.unlockedLvlOffRoad == global.currentLvlOffRoad) {
						global.unlockedLvlOffRoad++;
					}
					global.SaveData ();

					Click4OfferEventTracker.SendEvent ("level" + (1000+global.currentLvlOffRoad));

					switch (stars) {
					case 1:
						star1.SetActive (true);
						star2.SetActive (false);
						star3.SetActive (false);
						break;
					case 2: 
						star1.SetActive (true);
						star2.SetActive (true);
						star3.SetActive (false);
						break;
					case 3: 
						star1.SetActive (true);
						star2.SetActive (true);
						star3.SetActive (true);
						break;
					}
				}
				if (global.isBig) {
					if (PlayerPrefs.GetInt ("" + global.currentLvlBig + "StarsBig") < stars) {
						global.starsBig += stars - PlayerPrefs.GetInt ("" + global.currentLvlBig + "StarsBig");
						PlayerPrefs.SetInt ("" + global.currentLvlBig + "StarsBig", stars);
					}
					if (global.currentLvlBig < global.totalLevelsBig && global.unlockedLvlBig == global.currentLvlBig) {
						global.unlockedLvlBig++;
					}
					global.SaveData ();

					Click4OfferEventTracker.SendEvent ("level" + (2000+global.currentLvlBig));

					switch (stars) {
					case 1:
						star1.SetActive (true);
						star2.SetActive (false);
						star3.SetActive (false);
						break;
					case 2: 
						star1.SetActive (true);
						star2.SetActive (true);
						star3.SetActive (false);
						break;
					case 3: 
						star1.SetActive (true);
						star2.SetActive (true);
						star3.SetActive (true);
						break;
					}
				}
				if (global.isHeavy) {
					if (PlayerPrefs.GetInt ("" + global.currentLvlHeavy + "StarsHeavy") < stars) {
						global.starsHeavy += stars - PlayerPrefs.GetInt ("" + global.currentLvlHeavy + "StarsHeavy");
						PlayerPrefs.SetInt ("" + global.currentLvlHeavy + "StarsHeavy", stars);
					}
					if (global.currentLvlHeavy < global.totalLevelsHeavy && global.unlockedLvlHeavy == global.currentLvlHeavy) {
						global.unlockedLvlHeavy++;
					}
					global.SaveData ();

					Click4OfferEventTracker.SendEvent ("level" + (3000+global.currentLvlHeavy));

					switch (stars) {
					case 1:
						star1.SetActive (true);
						star2.SetActive (false);
						star3.SetActive (false);
						break;
					case 2: 
						star1.SetActive (true);
						star2.SetActive (true);
						star3.SetActive (false);
						break;
					case 3: 
						star1.SetActive (true);
						star2.SetActive (true);
						star3.SetActive (true);
						break;
					}
				}
			}
			break;
		}
		// Freezes the car for every reason, using the same Player-or-parent choice as above. It
		// sets repairNow, cuts the gas, starts the ChangingGear coroutine with 0, sets the
		// backward speed button's gearDirection to 1 and takes control away from the player.
		if (global.currentLvlHeavy != 999) {
			if (global.isHeavy && GameObject.Find ("PREFABED_CARS").GetComponent<TruckTypeSwitch> ().isCistern [global.currentLvlHeavy - 1] == true) {
				GameObject.FindGameObjectWithTag ("Player").transform.parent.GetComponent<RCC_CarControllerV3> ().repairNow = true;
				GameObject.FindGameObjectWithTag ("Player").transform.parent.GetComponent<RCC_CarControllerV3> ().gasInput = 0;
				GameObject.FindGameObjectWithTag ("Player").transform.parent.GetComponent<RCC_CarControllerV3> ().StartCoroutine ("ChangingGear", 0);
				GameObject.Find ("SpeedControllerBwd").GetComponent<RCC_UIDashboardButton> ().gearDirection = 1;
				GameObject.FindGameObjectWithTag ("Player").transform.parent.GetComponent<RCC_CarControllerV3> ().canControl = false;
			} else {
				GameObject.FindGameObjectWithTag ("Player").GetComponent<RCC_CarControllerV3> ().repairNow = true;
				GameObject.FindGameObjectWithTag ("Player").GetComponent<RCC_CarControllerV3> ().gasInput = 0;
				GameObject.FindGameObjectWithTag ("Player").GetComponent<RCC_CarControllerV3> ().StartCoroutine ("ChangingGear", 0);
				GameObject.Find ("SpeedControllerBwd").GetComponent<RCC_UIDashboardButton> ().gearDirection = 1;
				GameObject.FindGameObjectWithTag ("Player").GetComponent<RCC_CarControllerV3> ().canControl = false;
			}
		} else {
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCC_CarControllerV3> ().repairNow = true;
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCC_CarControllerV3> ().gasInput = 0;
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCC_CarControllerV3> ().StartCoroutine ("ChangingGear", 0);
			GameObject.Find ("SpeedControllerBwd").GetComponent<RCC_UIDashboardButton> ().gearDirection = 1;
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCC_CarControllerV3> ().canControl = false;
		}
		// Stops Update and makes Crash return early, so the clock and crash handling end with the
		// run.
		this.enabled = false;

		AdManager.Instance.ShowFull (null, null);
	}
}
