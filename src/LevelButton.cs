/*
 * Drives one level-select button: it reads the saved star count for its level, decides whether the
 * level is locked, chosen or only available, and shows that through its locker, body and star
 * objects. Start takes the level from the button's place among its siblings. GetValues then loads
 * the data and calls SetValues to draw the button. Switch reacts to the toggle and records the
 * chosen level in the shared Globals. The isCity, isOffRoad, isBig and isHeavy flags pick which
 * category's saved stars and Globals fields are used.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {
	public int level;
	public int starsCity;
	public int starsOffRoad;
	public int starsBig;
	public int starsHeavy;
	public Globals global;
	public Text number;
	public GameObject starContainer;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	public Toggle toggle;
	public GameObject locker;
	public GameObject bodyNormal;
	public GameObject bodyChosen;
	public AudioSource source;
	public AudioClip clip;
	public bool isCity;
	public bool isOffRoad;
	public bool isBig;
	public bool isHeavy;
	public RectTransform scroll;

	// Use this for initialization
	void Start () {
		// When this check passes, every category's unlocked count is raised to 1000 before
		// GetValues runs, so any button up to level 1000 draws as unlocked.
		if (CyneVik.Utils.Godmode.AmIGod ()) {
			global.unlockedLvlBig = 1000;
			global.unlockedLvlCity = 1000;
			global.unlockedLvlHeavy = 1000;
			global.unlockedLvlOffRoad = 1000;
		}
		// Sibling index is zero-based, so the first child button is level 1 and the fifth is level
		// 5; reordering the buttons in the hierarchy renumbers them.
		level = transform.GetSiblingIndex () + 1;
		number.text = "" + level;
		GetValues ();
	}

	/// <summary>
	/// Reads the stars from PlayerPrefs under the level number followed by the category, e.g.
	/// "5StarsCity" for level 5; a missing key reads as 0. The toggle is switched on when this is
	/// the category's last played level, or when nothing has been played yet (value 0) and this is
	/// level 1. It ends by calling SetValues, so calling it alone refreshes the whole button.
	/// </summary>
	public void GetValues () {
		if (isCity) {
			starsCity = PlayerPrefs.GetInt ("" + level + "StarsCity");
			if (global.lastPlayLvlCity == level) {
				toggle.isOn = true;
			}
			if (global.lastPlayLvlCity == 0 && level == 1) {
				toggle.isOn = true;
			}
		}

		if (isOffRoad) {
			starsOffRoad = PlayerPrefs.GetInt ("" + level + "StarsOffRoad");
			if (global.lastPlayLvlOffRoad == level) {
				toggle.isOn = true;
			}
			if (global.lastPlayLvlOffRoad == 0 && level == 1) {
				toggle.isOn = true;
			}
		}

		if (isBig) {
			starsBig = PlayerPrefs.GetInt ("" + level + "StarsBig");
			if (global.lastPlayLvlBig == level) {
				toggle.isOn = true;
			}
			if (global.lastPlayLvlBig == 0 && level == 1) {
				toggle.isOn = true;
			}
		}

		if (isHeavy) {
			starsHeavy = PlayerPrefs.GetInt ("" + level + "StarsHeavy");
			if (global.lastPlayLvlHeavy == level) {
				toggle.isOn = true;
			}
			if (global.lastPlayLvlHeavy == 0 && level == 1) {
				toggle.isOn = true;
			}
		}
		SetValues ();
	}

	/// <summary>
	/// Draws the button once for each category flag that is set. A level above the unlocked count
	/// shows the locker, hides the stars and disables the toggle so it can't be picked. Otherwise
	/// the toggle is enabled and the stars are shown, and the chosen body is used for the last
	/// played level.
	/// </summary>
	public void SetValues () {
		if (isCity) {
			if (global.unlockedLvlCity < level) {
				locker.SetActive (true);
				bodyNormal.SetActive (true);
				bodyChosen.SetActive (false);
				starContainer.SetActive (false);
				toggle.enabled = false;
			} else if (global.unlockedLvlCity >= level) {
				toggle.enabled = true;
				if (global.lastPlayLvlCity == level) {
					locker.SetActive (false);
					bodyChosen.SetActive (true);
					starContainer.SetActive (true);
					// Moves the scroll content to the negative of this button's x so the chosen
					// level comes into view while y is kept; e.g. a button at x 600 puts the
					// scroll at x -600.
					scroll.localPosition = new Vector3 (transform.localPosition.x * -1f, scroll.localPosition.y, 0);
				} else {
					locker.SetActive (false);
					bodyNormal.SetActive (true);
					starContainer.SetActive (true);
				}
			}

			// Lights the first N stars for N from 0 to 3; any other stored value matches no case
			// and leaves the stars as they were.
			switch (starsCity) {
				case 0: 
					star1.SetActive (false);
					star2.SetActive (false);
					star3.SetActive (false);
					break;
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
		if (isOffRoad) {
			if (global.unlockedLvlOffRoad < level) {
				locker.SetActive (true);
				bodyNormal.SetActive (true);
				bodyChosen.SetActive (false);
				starContainer.SetActive (false);
				toggle.enabled = false;
			} else if (global.unlockedLvlOffRoad >= level) {
				toggle.enabled = true;
				if (global.lastPlayLvlOffRoad == level) {
					locker.SetActive (false);
					bodyChosen.SetActive (true);
					starContainer.SetActive (true);
					scroll.localPosition = new Vector3 (transform.localPosition.x * -1f, scroll.localPosition.y, 0);
				} else {
					locker.SetActive (false);
					bodyNormal.SetActive (true);
					starContainer.SetActive (true);
				}
			}

			switch (starsOffRoad) {
				case 0: 
					star1.SetActive (false);
					star2.SetActive (false);
					star3.SetActive (false);
					break;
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
		if (isBig) {
			if (global.unlockedLvlBig < level) {
				locker.SetActive (true);
				bodyNormal.SetActive (true);
				bodyChosen.SetActive (false);
				starContainer.SetActive (false);
				toggle.enabled = false;
			} else if (global.unlockedLvlBig >= level) {
				toggle.enabled = true;
				if (global.lastPlayLvlBig == level) {
					locker.SetActive (false);
					bodyChosen.SetActive (true);
					starContainer.SetActive (true);
					scroll.localPosition = new Vector3 (transform.localPosition.x * -1f, scroll.localPosition.y, 0);
				} else {
					locker.SetActive (false);
					bodyNormal.SetActive (true);
					starContainer.SetActive (true);
				}
			}

			switch (starsBig) {
				case 0: 
					star1.SetActive (false);
					star2.SetActive (false);
					star3.SetActive (false);
					break;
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
		if (isHeavy) {
			if (global.unlockedLvlHeavy < level) {
				locker.SetActive (true);
				bodyNormal.SetActive (true);
				bodyChosen.SetActive (false);
				starContainer.SetActive (false);
				toggle.enabled = false;
			} else if (global.unlockedLvlHeavy >= level) {
				toggle.enabled = true;
				if (global.lastPlayLvlHeavy == level) {
					locker.SetActive (false);
					bodyChosen.SetActive (true);
					starContainer.SetActive (true);
					scroll.localPosition = new Vector3 (transform.localPosition.x * -1f, scroll.localPosition.y, 0);
				} else {
					locker.SetActive (false);
					bodyNormal.SetActive (true);
					starContainer.SetActive (true);
				}
			}

			switch (starsHeavy) {
				case 0: 
					star1.SetActive (false);
					star2.SetActive (false);
					star3.SetActive (false);
					break;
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

	/// <summary>
	/// Handles a change of the toggle, and locked levels are ignored. Turning it on shows the
	/// chosen body, stores the level as the category's selection through Globals, and plays the
	/// click unless the source is already playing; turning it off restores the normal body. Every
	/// branch returns, so only the first category flag that is set gets handled.
	/// </summary>
	public void Switch () {
		if (isCity) {
			if (global.unlockedLvlCity < level) {
				return;
			} else if (toggle.isOn) {
				bodyChosen.SetActive (true);	
				global.SetLvlCity (level);
				if (!source.isPlaying) {
					source.PlayOneShot (clip);
				}
				return;
			} else if (!toggle.isOn) {
				bodyNormal.SetActive (true);
				bodyChosen.SetActive (false);
				return;
			}
		}

		if (isOffRoad) {
			if (global.unlockedLvlOffRoad < level) {
				return;
			} else if (toggle.isOn) {
				bodyChosen.SetActive (true);	
				global.SetLvlOffRoad (level);
				if (!source.isPlaying) {
					source.PlayOneShot (clip);
				}
				return;
			} else if (!toggle.isOn) {
				bodyNormal.SetActive (true);
				bodyChosen.SetActive (false);
				return;
			}
		}

		if (isBig) {
			if (global.unlockedLvlBig < level) {
				return;
			} else if (toggle.isOn) {
				bodyChosen.SetActive (true);	
				global.SetLvlBig (level);
				if (!source.isPlaying) {
					source.PlayOneShot (clip);
				}
				return;
			} else if (!toggle.isOn) {
				bodyNormal.SetActive (true);
				bodyChosen.SetActive (false);
				return;
			}
		}

		if (isHeavy) {
			if (global.unlockedLvlHeavy < level) {
				return;
			} else if (toggle.isOn) {
				bodyChosen.SetActive (true);	
				global.SetLvlHeavy (level);
				if (!source.isPlaying) {
					source.PlayOneShot (clip);
				}
				return;
			} else if (!toggle.isOn) {
				bodyNormal.SetActive (true);
				bodyChosen.SetActive (false);
				return;
			}
		}
	}
}
