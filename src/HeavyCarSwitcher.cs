/*
 * Follows the same clone-and-browse flow as the main car switcher, but over cars4, with the slot
 * saved under "HeavyCarIndex". Start shows the saved car and sets the arrow buttons. NextCar and
 * PrevCar move one slot, put the hidden car back in place, save the slot and refresh the lock UI.
 * Buy charges heavy stars for the shown car only.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CyneVik.GameConstructor;

public class HeavyCarSwitcher : MonoBehaviour {

	public GameObject[] cars;

	public int index;
	private Vector3 carPos;

	public Globals global;
	public CarStatus status;
	public GameObject buttonNext;
	public GameObject buttonPrev;

	void Awake () {
		cars = SingletonPrefab<GameConstructor>.Instance.cars4;
		GameObject[] myCars = new GameObject[cars.Length];
		for (int i = 0; i < cars.Length; i++)
		{
			GameObject cloneCar = Instantiate(cars[i], this.transform);
			cloneCar.SetActive(false);
			myCars[i] = cloneCar;
			// Prices are matched by slot, so prices needs at least as many entries as cars4.
			cloneCar.GetComponent<CarStatus>().carPrice = GetComponent<CarGarageUIKeeper>().prices[i];
			if( i == 0)
			{
				cloneCar.GetComponent<CarStatus>().unlocked = true;
			}
		}
		cars = myCars;
	}

	void Start () {
		// A missing key gives slot 0, which is the car unlocked for free in Awake.
		index = PlayerPrefs.GetInt("HeavyCarIndex");
		cars[index].SetActive(true);
		// Unlike the main switcher, this stores the slot number itself and not the car's carIndex.
		global.currentHeavyCar = index;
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
        cars[index].transform.position = carPos;
		index ++;
		global.currentHeavyCar = index;
		cars[index].SetActive(true);
		carPos = cars[index].transform.position;
		PlayerPrefs.SetInt("HeavyCarIndex",index);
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
		global.currentHeavyCar = index;
		cars[index].SetActive(true);
		carPos = cars[index].transform.position;
		PlayerPrefs.SetInt("HeavyCarIndex",index);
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
	/// Spends heavy stars and shows the result in the heavy purse label; unlocking an already
	/// unlocked car still charges.
	/// </summary>
	public void Buy()
	{
		if(cars[index].GetComponent<CarStatus>().carPrice <= global.starsHeavy)
		{
			cars[index].GetComponent<CarStatus>().unlocked = true;
			cars[index].GetComponent<CarStatus>().CheckStatus();
			// For example, 50 stars and a price of 30 leave 20, while a price of 60 changes
			// nothing. The new total stays in memory until Globals.SaveData writes it.
			global.starsHeavy -= cars[index].GetComponent<CarStatus>().carPrice;
			global.purseHeavy.text = "" + global.starsHeavy;
		}
	}
}
