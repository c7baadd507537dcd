/*
 * Builds the car garage by cloning each cars1 prefab, hidden, under this object. Prices are taken
 * by position from the sibling keeper, and the first car is always unlocked. Init, run from Start,
 * shows the car in the slot saved under "CarIndex". NextCar and PrevCar move one slot, put the old
 * car back in place, save the new slot and refresh its lock UI through CheckStatus. The prev and
 * next buttons are hidden at either end of the list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CyneVik.GameConstructor;

public class CarSwitcher : MonoBehaviour {

	public GameObject[] cars;

	public int index;
	private Vector3 carPos;

	public Globals global;
	public CarStatus status;
	public GameObject buttonNext;
	public GameObject buttonPrev;
	public AudioSource source;
	public AudioClip clip;

	public int prevIndex;

	// Use this for initialization
	void Awake () {
		cars = SingletonPrefab<GameConstructor>.Instance.cars1;
		GameObject[] myCars = new GameObject[cars.Length];
		for (int i = 0; i < cars.Length; i++)
		{
			GameObject cloneCar = Instantiate(cars[i], this.transform);
			cloneCar.SetActive(false);
			myCars[i] = cloneCar;
			// prices is indexed by the same slot, so it needs at least as many entries as cars1.
			cloneCar.GetComponent<CarStatus>().carPrice = GetComponent<CarGarageUIKeeper>().prices[i];
			if( i == 0)
			{
				cloneCar.GetComponent<CarStatus>().unlocked = true;
			}
		}
		// From here on, cars holds the scene clones and not the prefabs.
		cars = myCars;
	}
	void Start () {
		Init ();
	}

	public void Init()
	{
		if(cars.Length == 0)
		{
			return;
		}
		// A missing key gives slot 0, which is the car unlocked for free in Awake.
		index = PlayerPrefs.GetInt("CarIndex");
		Debug.Log(index);
		cars[index].SetActive(true);
		// currentCar gets the car's own carIndex and not the slot number, so the two values can
		// differ.
		global.currentCar = cars[index].GetComponent<CarStatus>().carIndex;
		// carPos remembers where the shown car started, so it can be put back there when it is
		// hidden.
		carPos = cars[index].transform.position;

		if (index == 0)
		{
			buttonPrev.SetActive(false);
		}
		else
		{
			buttonPrev.SetActive(true);
		}
		if(index == cars.Length - 1)
		{
			buttonNext.SetActive(false);
		}
		else
		{
			buttonNext.SetActive(true);
		}
	}

	public void NextCar()
	{
		if(index == cars.Length - 1)
		{
			return;
		}
		cars[index].SetActive(false);
        // The leaving car goes back to its starting spot, so it is in place the next time it is
        // shown.
        cars[index].transform.position = carPos;
		index ++;
		global.currentCar = cars[index].GetComponent<CarStatus>().carIndex;
		cars[index].SetActive(true);
		carPos = cars[index].transform.position;
		PlayerPrefs.SetInt("CarIndex",index);
		cars[index].GetComponent<CarStatus>().CheckStatus();
		if (index == 0)
		{
			buttonPrev.SetActive(false);
		}
		else
		{
			buttonPrev.SetActive(true);
		}
		if(index == cars.Length - 1)
		{
			buttonNext.SetActive(false);
		}
		else
		{
			buttonNext.SetActive(true);
		}
	}

	public void PrevCar()
	{
		if(index == 0)
		{
			return;
		}
		cars[index].SetActive(false);
		cars[index].transform.position = carPos;
		index --;
		global.currentCar = cars[index].GetComponent<CarStatus>().carIndex;
		cars[index].SetActive(true);
		carPos = cars[index].transform.position;
		PlayerPrefs.SetInt("CarIndex",index);
		cars[index].GetComponent<CarStatus>().CheckStatus();
		if (index == 0)
		{
			buttonPrev.SetActive(false);
		}
		else
		{
			buttonPrev.SetActive(true);
		}
		if(index == cars.Length - 1)
		{
			buttonNext.SetActive(false);
		}
		else
		{
			buttonNext.SetActive(true);
		}
	}

	/// <summary>
	/// Unlocks every locked car priced within starsCity, not just the shown one; stars are not
	/// deducted, and index ends at the last car unlocked, which is then shown and saved as owned.
	/// </summary>
	public void Buy()
	{
		int carIndex = 0;
		foreach (var item in cars)
		{
			if (!cars[carIndex].GetComponent<CarStatus>().unlocked && cars[carIndex].GetComponent<CarStatus>().carPrice <= global.starsCity)
			{
				prevIndex = index;
				cars[carIndex].GetComponent<CarStatus>().unlocked = true;
				global.currentCar = cars[carIndex].GetComponent<CarStatus>().carIndex;
				cars[prevIndex].SetActive(false);
				index = carIndex;
				PlayerPrefs.SetInt("CarIndex",carIndex);
			}
			carIndex ++;
		}
		// Init shows the slot left by the loop and resets the arrow buttons, and CheckStatus then
		// updates the lock UI for that car.
		Init ();
		cars[index].GetComponent<CarStatus>().CheckStatus();
	}
}
