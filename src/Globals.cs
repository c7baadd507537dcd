/*
 * Holds progress for the City, OffRoad, Big and Heavy modes. Unlocked levels, last played levels
 * and stars are loaded from PlayerPrefs in Init, and SaveData writes stars and unlocks back and
 * refreshes the four purse labels. The Is* methods set one mode flag at a time, and NextLvl
 * advances the mode whose flag is set. SetLvl* and NextLvl save the last played level at once,
 * while stars and unlocks are saved only by SaveData. UnPause resumes play and reaches the
 * player's components through its parent when the heavy level is a cistern.
 */
using UnityEngine;
using UnityEngine.UI;

public class Globals : MonoBehaviour {
	public int unlockedLvlCity;
	public int unlockedLvlOffRoad;
	public int unlockedLvlBig;
	public int unlockedLvlHeavy;
	public int lastPlayLvlCity;
	public int lastPlayLvlOffRoad;
	public int lastPlayLvlBig;
	public int lastPlayLvlHeavy;
	public int currentLvlCity;
	public int currentLvlOffRoad;
	public int currentLvlBig;
	public int currentLvlHeavy;
	public int totalLevelsCity;
	public int totalLevelsOffRoad;
	public int totalLevelsBig;
	public int totalLevelsHeavy;
	public int unlockedCars;
	public int currentCar;
	public int currentOffRoadCar;
	public int currentBigCar;
	public int currentHeavyCar;
	public int lastPlayCar;
	public int starsCity;
	public int starsOffRoad;
	public int starsBig;
	public int starsHeavy;
	
	public string lvlToStr;
	public Text purseCity;
	public Text purseOffRoad;
	public Text purseBig;
	public Text purseHeavy;
	public bool reset;
	public Transform levels;

	public bool isCity;
	public bool isOffRoad;
	public bool isBig;
	public bool isHeavy;

	public GameObject freerideLevel;

	public void IsCity()
	{
		isCity = true;
		isOffRoad = false;
		isBig = false;
		isHeavy = false;
	}

	public void IsOffRoad()
	{
		isCity = false;
		isOffRoad = true;
		isBig = false;
		isHeavy = false;
	}

	public void IsBig()
	{
		isCity = false;
		isOffRoad = false;
		isBig = true;
		isHeavy = false;
	}

	public void IsHeavy()
	{
		isCity = false;
		isOffRoad = false;
		isBig = false;
		isHeavy = true;
	}

	void Start () {
		Init();
	}
	
	public void Init () {
		// Only the City total is counted here, from the children of levels; the other totals keep
		// their inspector values.
		totalLevelsCity = levels.transform.childCount;

		unlockedLvlCity = PlayerPrefs.GetInt("UnlockedLvlCity");
		unlockedLvlOffRoad = PlayerPrefs.GetInt("UnlockedLvlOffRoad");
		unlockedLvlBig = PlayerPrefs.GetInt("UnlockedLvlBig");
		unlockedLvlHeavy = PlayerPrefs.GetInt("UnlockedLvlHeavy");
		lastPlayLvlCity = PlayerPrefs.GetInt("LastPlayLvlCity");
		lastPlayLvlOffRoad = PlayerPrefs.GetInt("LastPlayLvlOffRoad");
		lastPlayLvlBig = PlayerPrefs.GetInt("LastPlayLvlBig");
		lastPlayLvlHeavy = PlayerPrefs.GetInt("LastPlayLvlHeavy");

		// A missing key reads as 0, so each mode always starts with at least level 1 unlocked.
		if(unlockedLvlCity == 0)
		{
			unlockedLvlCity += 1;
		}
		if(unlockedLvlOffRoad == 0)
		{
			unlockedLvlOffRoad += 1;
		}
		if(unlockedLvlBig == 0)
		{
			unlockedLvlBig += 1;
		}
		if(unlockedLvlHeavy == 0)
		{
			unlockedLvlHeavy += 1;
		}

		starsCity = PlayerPrefs.GetInt("StarsCity");
		starsOffRoad = PlayerPrefs.GetInt("StarsOffRoad");
		starsBig = PlayerPrefs.GetInt("StarsBig");
		starsHeavy = PlayerPrefs.GetInt("StarsHeavy");

		if (CyneVik.Utils.Godmode.AmIGod())
		{
			// Stars set here stay in memory only, unless SaveData later writes them.
			starsCity = 1000;
			starsOffRoad = 1000;
			starsHeavy = 1000;
			starsBig = 1000;
		}

		purseCity.text = "" + starsCity;
		purseOffRoad.text = "" + starsOffRoad;
		purseBig.text = "" + starsBig;
		purseHeavy.text = "" + starsHeavy;

		// reset wipes all prefs and then loads again; clearing the flag first stops the nested
		// Init from wiping a second time.
		if (reset)
		{
			reset = false;
			PlayerPrefs.DeleteAll();
			Init();
		}
	}

	public void SetLvlCity(int lvl)
	{
		currentLvlCity = lvl;
		lastPlayLvlCity = lvl;
		PlayerPrefs.SetInt("LastPlayLvlCity",currentLvlCity);
		// lvlToStr keeps the chosen level as text, so level 3 becomes "3".
		lvlToStr = "" + currentLvlCity;
	}

	public void SetLvlOffRoad(int lvl)
	{
		currentLvlOffRoad = lvl;
		lastPlayLvlOffRoad = lvl;
		PlayerPrefs.SetInt("LastPlayLvlOffRoad",currentLvlOffRoad);
		lvlToStr = "" + currentLvlOffRoad;
	}

	public void SetLvlBig(int lvl)
	{
		currentLvlBig = lvl;
		lastPlayLvlBig = lvl;
		PlayerPrefs.SetInt("LastPlayLvlBig",currentLvlBig);
		lvlToStr = "" + currentLvlBig;
	}

	public void SetLvlHeavy(int lvl)
	{
		currentLvlHeavy = lvl;
		lastPlayLvlHeavy = lvl;
		PlayerPrefs.SetInt("LastPlayLvlHeavy",currentLvlHeavy);
		lvlToStr = "" + currentLvlHeavy;
	}

	public void NextLvl()
	{

		// Each set flag advances its own mode; the Is* setters leave only one flag set.
		if(isCity)
		{
			currentLvlCity ++;
			lastPlayLvlCity += 1;
			PlayerPrefs.SetInt("LastPlayLvlCity",currentLvlCity);
			lvlToStr = "" + currentLvlCity;
		}
		if (isOffRoad)
		{
			currentLvlOffRoad ++;
			lastPlayLvlOffRoad += 1;
			PlayerPrefs.SetInt("LastPlayLvlOffRoad",currentLvlOffRoad);
			lvlToStr = "" + currentLvlOffRoad;
		}
		if(isBig)
		{
			currentLvlBig ++;
			lastPlayLvlBig += 1;
			PlayerPrefs.SetInt("LastPlayLvlBig",currentLvlBig);
			lvlToStr = "" + currentLvlBig;
		}
		if(isHeavy)
		{
			currentLvlHeavy ++;
			lastPlayLvlHeavy += 1;
			PlayerPrefs.SetInt("LastPlayLvlHeavy",currentLvlHeavy);
			lvlToStr = "" + currentLvlHeavy;
		}
	}

	public void SaveData()
	{
		PlayerPrefs.SetInt("StarsCity",starsCity);
		PlayerPrefs.SetInt("StarsOffRoad",starsOffRoad);
		PlayerPrefs.SetInt("StarsBig",starsBig);
		PlayerPrefs.SetInt("StarsHeavy",starsHeavy);

		PlayerPrefs.SetInt("UnlockedLvlCity",unlockedLvlCity);
		PlayerPrefs.SetInt("UnlockedLvlOffRoad",unlockedLvlOffRoad);
		PlayerPrefs.SetInt("UnlockedLvlBig",unlockedLvlBig);
		PlayerPrefs.SetInt("UnlockedLvlHeavy",unlockedLvlHeavy);

		purseCity.text = "" + starsCity;
		purseOffRoad.text = "" + starsOffRoad;
		purseBig.text = "" + starsBig;
		purseHeavy.text = "" + starsHeavy;
	}

	public void Pause() {
		// With timeScale at 0, physics and Time.deltaTime-driven updates stop until UnPause sets
		// it back to 1.
		Time.timeScale = 0;
	}

	public void UnPause(int source) {
		if (source == 0)
		{
			Time.timeScale = 1f;
			// 999 is the free ride value set by FreeRideMode; in that case the Player object
			// itself carries OnEnableCars.
			if (currentLvlHeavy != 999)
			{
				// isCistern is indexed by level minus one, so heavy level 1 reads entry 0. On a
				// cistern level the Player-tagged object's parent holds the component.
				if (isHeavy && GameObject.Find("PREFABED_CARS").GetComponent<TruckTypeSwitch>().isCistern[currentLvlHeavy-1])
				{
					GameObject.FindGameObjectWithTag("Player").transform.parent.GetComponent<OnEnableCars>().UnPause();
				}
				else
				{
					GameObject.FindGameObjectWithTag("Player").GetComponent<OnEnableCars>().UnPause();
				}
			}
			else
			{
				GameObject.FindGameObjectWithTag("Player").GetComponent<OnEnableCars>().UnPause();
			}
		}
		else
		{
			// Any source other than 0 disables the Navigator instead of resuming, except in free
			// ride, where it resumes OnEnableCars.
			Time.timeScale = 1f;
			if (currentLvlHeavy != 999)
			{
				if (isHeavy && GameObject.Find("PREFABED_CARS").GetComponent<TruckTypeSwitch>().isCistern[currentLvlHeavy-1])
				{
					GameObject.FindGameObjectWithTag("Player").transform.parent.GetComponent<Navigator>().enabled = false;
				}
				else
				{
					GameObject.FindGameObjectWithTag("Player").GetComponent<Navigator>().enabled = false;
				}
			}
			else
			{
				GameObject.FindGameObjectWithTag("Player").GetComponent<OnEnableCars>().UnPause();
			}
		}
	}
}
